using UnityEngine;

public class LevelSettings
{
    public int Gold;
    public int Lives;
    public int TowerUpgradeLevelOpened;
    public bool UseOnlyOneSpawnPointAtOnce;
}

/// <summary>
/// The level being played and the saved progress: best stars per level in "LevelStars{n}", their
/// total in "stars", finished levels as '1' at index n - 1 of "progress65", and the endless best wave.
/// </summary>
public class LevelsKeeper
{
    private static LevelsKeeper s_instance;

    public static LevelsKeeper Instance
    {
        get { return s_instance ?? (s_instance = new LevelsKeeper()); }
    }

    public bool wasAttempted;

    private readonly SpawnController _spawnController = new SpawnController();

    /// <summary>
    /// 1-based number of the selected level; GameController.SelectedLevel is 0-based.
    /// </summary>
    public int GetCurrentLevelNumber()
    {
        return GameController.SelectedLevel + 1;
    }

    public bool IsEndlessMode()
    {
        return GameController.s_CurrentMode != 0;
    }

    public LevelSettings GetLevelSettings()
    {
        var level = GetCurrentLevelNumber();
        var upgrades = 0;
        while (upgrades < 32 && Constants.GetLevelNeededForTowerUpgrade(upgrades + 1) <= level)
            upgrades++;
        return new LevelSettings
        {
            Gold = Constants.GetStartGold(level),
            Lives = GetMaxLivesCount(),
            TowerUpgradeLevelOpened = upgrades,
            UseOnlyOneSpawnPointAtOnce = false
        };
    }

    public int GetMaxLivesCount()
    {
        return IsEndlessMode() ? Constants.LIVES_COUNT_ENDLESS : Constants.LIVES_COUNT;
    }

    public SpawnController GetSpawnController()
    {
        return _spawnController;
    }

    public IWavesBuilder GetWaveBuiderForLevel(int level)
    {
        return new WavesBuilder(level);
    }

    public int GetHighestWaveCount()
    {
        return PlayerPrefs.GetInt(DataKey.SurvivalLevelWaves.ToString() + GetCurrentLevelNumber());
    }

    /// <summary>
    /// Keeps the best wave reached in endless mode; stars for it follow
    /// Constants.GetStarsCountForEndlessLevel.
    /// </summary>
    public void SaveEndlessProgress(int wave)
    {
        if (!IsEndlessMode() || wave <= GetHighestWaveCount())
            return;
        PlayerPrefs.SetInt(DataKey.SurvivalLevelWaves.ToString() + GetCurrentLevelNumber(), wave);
        var skulls = 0;
        for (int level = 1; level <= Constants.SURVIVAL_LEVELS_COUNT; level++)
            skulls += Constants.GetStarsCountForEndlessLevel(level, PlayerPrefs.GetInt(DataKey.SurvivalLevelWaves.ToString() + level));
        PlayerPrefs.SetInt("skulls", skulls);
    }

    /// <summary>
    /// Saves a won level and returns its stars: 3 with all lives left, 2 with at least half, else 1.
    /// </summary>
    public int SaveLevel(int lives)
    {
        var max = GetMaxLivesCount();
        var stars = lives >= max ? 3 : lives * 2 >= max ? 2 : 1;
        var level = GetCurrentLevelNumber();
        var key = DataKey.LevelStars.ToString() + level;
        var best = PlayerPrefs.GetInt(key);
        if (stars > best)
        {
            PlayerPrefs.SetInt(key, stars);
            PlayerPrefs.SetInt("stars", PlayerPrefs.GetInt("stars") + stars - best);
        }
        var progress = PlayerPrefs.GetString("progress65").PadRight(65 * 6, '0').ToCharArray();
        progress[level - 1] = '1';
        PlayerPrefs.SetString("progress65", new string(progress));
        wasAttempted = false;
        return stars;
    }

    public int GetLevelStars(int level)
    {
        return PlayerPrefs.GetInt(DataKey.LevelStars.ToString() + level);
    }

    /// <summary>
    /// Selects the next level and returns its settings, or null when the last level was played.
    /// </summary>
    public LevelSettings NextLevelAndGetSettings()
    {
        if (!System.IO.File.Exists(LevelReader.GetLevelPath(GetCurrentLevelNumber() + 1)))
            return null;
        GameController.SelectedLevel++;
        wasAttempted = false;
        return GetLevelSettings();
    }

    public void RestartLevel(int wave)
    {
        wasAttempted = false;
    }

    public void MainMenuClicked(int wave)
    {
        wasAttempted = false;
    }
}

/// <summary>
/// Holds the stage (wave) that spawning is at; the enemies' difficulty grows with it.
/// </summary>
public class SpawnController
{
    public int StageId { get; private set; }

    public void ApplyStageId(int stageId)
    {
        StageId = stageId;
    }
}
