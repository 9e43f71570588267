public partial class GameController
{
    /// <summary>
    /// Scene and mode that the main menu reads to reopen level select; mode 0 is the normal mode.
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
