//Ключи для оперирования сохраняемыми данными.
//enum нужен, чтобы было прощк видеть какие ключи есть.
public enum DataKey
{
    LevelFinished = 1,      //Этих ключей может быть много, их можно задавать для каждого уровня свои.
    LevelStars = 2,
    TotalStars = 3,

    /// <summary>
    /// No explicit values here, so these become 4 and 5 and fit right before DeveloperRateUsShowed
    /// = 6.
    /// </summary>
    SurvivalLevelWaves,
    TotalSurvivalLevelWaves,


    // Эти нужны, чтобы показывать игроку уникальные окна только 1 раз.
    DeveloperRateUsShowed = 6,
    DeveloperCommunityJoinShowed = 7,

    NoAd = 8,

    SoundOn = 9,
    LevelFinishedSurvival = 10,

    CrystalsCount = 11,
}
