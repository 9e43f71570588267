public partial class GameController
{
    /// <summary>
    /// Scene and mode of the last level played; the main menu reads them to reopen level select.
    /// </summary>
    public static int s_CurrentScene;

    public static int s_CurrentMode;

    /// <summary>
    /// Bonus gold paid when a wave ends: the level's start gold spread over its waves.
    /// </summary>
    private int GetStartGoldForWave(int wave)
    {
        var waves = _waveBuilder.GetWavesCount();
        return waves > 0 ? Constants.GetStartGold(_builder.GetLevelNumber()) / waves : 0;
    }
}
