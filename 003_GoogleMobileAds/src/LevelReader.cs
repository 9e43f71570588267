internal class LevelReader
{
    /// <summary>
    /// Static lookup by level number, with no reader instance needed.
    /// </summary>
    public static LevelData GetLevelData(int level)
    {
        return null;
    }
}
