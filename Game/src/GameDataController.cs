using UnityEngine;

/// <summary>
/// Saved game data outside the level progress: the crystals count.
/// </summary>
public class GameDataController
{
    private static GameDataController s_instance;

    public static GameDataController Instance
    {
        get { return s_instance ?? (s_instance = new GameDataController()); }
    }

    public int GetCrystals()
    {
        return PlayerPrefs.GetInt(DataKey.CrystalsCount.ToString());
    }

    public void SetCrystals(int count)
    {
        PlayerPrefs.SetInt(DataKey.CrystalsCount.ToString(), count);
    }

    public void AddCrystals(int count)
    {
        SetCrystals(GetCrystals() + count);
    }
}
