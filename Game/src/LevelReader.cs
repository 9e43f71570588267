using System.IO;
using System.Xml.Serialization;
using UnityEngine;

internal class LevelReader
{
    /// <summary>
    /// Static lookup by level number, with no reader instance needed.
    /// </summary>
    public static LevelData GetLevelData(int level)
    {
        var path = GetLevelPath(level);
        if (!File.Exists(path))
            return null;
        using (var reader = new StreamReader(path))
            return (LevelData)new XmlSerializer(typeof(LevelData)).Deserialize(reader);
    }

    /// <summary>
    /// Levels ship as Levels/MyLevel{level}.xml beside the game, in the editor's save format; a level
    /// the editor saved (Application.persistentDataPath/MyLevel{level}.xml) is read first.
    /// </summary>
    public static string GetLevelPath(int level)
    {
        var name = "MyLevel" + level + ".xml";
        var saved = Path.Combine(Application.persistentDataPath, name);
        return File.Exists(saved) ? saved : Path.Combine(System.AppContext.BaseDirectory, "Levels", name);
    }
}
