/// <summary>
/// Shared data of the level being played.
/// </summary>
public class DataContainer
{
    private static DataContainer s_instance;

    public static DataContainer GetInstance()
    {
        return s_instance ?? (s_instance = new DataContainer());
    }

    public int GetGridPointsXLength()
    {
        var data = LevelReader.GetLevelData(LevelsKeeper.Instance.GetCurrentLevelNumber());
        return data == null ? 0 : data.gridSize.x;
    }
}
