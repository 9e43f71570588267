/*
 * Edits levels in the editor scene by script, reads back the saved MyLevel1.xml, and checks that
 * the game level builds the same grid. It also checks that the FakeGame, TestKek and TestLevel
 * scenes start without errors.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorTests
{
    // Editor cells of the 7x5 grid: world (x, y) = ((column - 3) * 3.2, (row - 2) * 3.2).
    private const string EditStoneAndPath = "press StoneButton\nclick -6.4 -3.2\npress PathButton1\nclick -9.6 0\nclick -6.4 0\nclick -6.4 0\nclick -3.2 0\npress SaveButton\n";

    /// <summary>
    /// Reads MyLevel1.xml from the session's DataDir with XmlSerializer.
    /// </summary>
    private static LevelData Saved(GameSession s) =>
        (LevelData)new System.Xml.Serialization.XmlSerializer(typeof(LevelData)).Deserialize(new StringReader(File.ReadAllText(Path.Combine(s.DataDir, "MyLevel1.xml"))));

    [Fact]
    public void PathTapsAndDecorationAreSavedWithoutTheRepeatedTap()
    {
        using var s = new GameSession("Editor");
        foreach (string command in EditStoneAndPath.Split('\n'))
            s.Run(command);

        LevelData data = Saved(s);
        Assert.Contains("[log] path: 1", s.Lines);
        // Worked example from the grid formula: x -9.6 gives column 0 and y 0 gives row 2, so (2,
        // 0). The next taps give (2, 1), then a repeat that is dropped, then (2, 2). The stone at
        // (-6.4, -3.2) is row 1, column 1.
        Assert.Equal(new[] { new Vector2Int(2, 0), new Vector2Int(2, 1), new Vector2Int(2, 2) }, data.path.Single());
        Assert.Equal((int)BlockType.Stone, data.block[1, 1]);
        Assert.Equal(1, data.level);
        Assert.Equal(new Vector2Int(7, 5), data.gridSize);
    }

    [Fact]
    public void TheSecondPathCanBeRecordedBeforeTheFirst()
    {
        using var s = new GameSession("Editor");
        s.Run("press PathButton2", "click -9.6 0", "click -6.4 0", "press SaveButton");

        Assert.Equal(new[] { new Vector2Int(2, 0), new Vector2Int(2, 1) }, Saved(s).path.Single());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TapOutsideTheGridUndoesTheLastDecoration()
    {
        using var s = new GameSession("Editor");
        // The tap at x 16 is column 8, outside the 7 columns, so it undoes the last decoration:
        // (3.2, 3.2), which is row 3, column 4. That cell must read 0, while (0, 3.2), row 3,
        // column 3, keeps Overify.
        s.Run("press OverifyButton", "click 0 3.2", "click 3.2 3.2", "click 16 0", "press SaveButton");

        int[,] block = Saved(s).block;
        Assert.Equal((int)BlockType.Overify, block[3, 3]);
        Assert.Equal(0, block[3, 4]);
    }

    [Fact]
    public void SavedLevelIsReadBackAndBuiltInTheGameLevel()
    {
        using var s = new GameSession("Level1", g =>
        {
            // The editor script runs in the setup callback, so the saved level exists when Level1
            // reads it.
            Program.Run(new[] { "Editor" }, new StringReader(EditStoneAndPath));
        });
        s.Run("frames 2");

        // LevelReader is reached by reflection through its static GetLevelData for level 1.
        LevelData read = (LevelData)typeof(LevelData).Assembly.GetType("LevelReader").GetMethod("GetLevelData").Invoke(null, new object[] { 1 });
        Assert.Equal(new[] { new Vector2Int(2, 0), new Vector2Int(2, 1), new Vector2Int(2, 2) }, read.path.Single());
        Assert.Equal((int)BlockType.Stone, read.block[1, 1]);
        EditorGrid grid = LevelBuilder2d.Instance.Grid;
        Assert.False(grid.IsCellEmpty(new Vector2Int(1, 1)));
        Assert.False(grid.IsCellEmpty(new Vector2Int(2, 1)));
        Assert.True(grid.IsCellEmpty(new Vector2Int(0, 0)));
        // The spawner must sit on the first path cell (2, 0), which is world (-9.6, 0).
        Assert.Equal(new Vector3(-9.6f, 0, 0), GameSession.Find<EnemySpawner>().transform.position);
    }

    [Fact]
    public void FakeGameBuildsTheLevelAndNothingElse()
    {
        using var s = new GameSession("FakeGame");
        s.Run("frames 30");

        Assert.NotNull(LevelBuilder2d.Instance.Grid);
        Assert.NotNull(GameSession.Find<EnemySpawner>());
        Assert.Null(GameSession.Find<GameController>());
        Assert.DoesNotContain(s.Lines, l => l.StartsWith("[exception]"));
    }

    [Fact]
    public void TestKekFillsItsList()
    {
        using var s = new GameSession("TestKek");
        s.Run("frames 1");

        List<Text> items = Object.FindObjectsOfType<Text>().ToList();
        Assert.Equal(20, items.Count);
        // The texts are sorted as numbers, so they must be exactly 0 to 19.
        Assert.Equal(Enumerable.Range(0, 20).Select(i => i.ToString()), items.Select(t => t.text).OrderBy(t => int.Parse(t)));
    }

    [Fact]
    public void TestLevelCloseButtonClicksAndLeaves()
    {
        using var s = new GameSession("TestLevel");
        s.Run("press CloseButton");

        Assert.Contains("[sound] click", s.Lines);
        Assert.Contains("[scene] MainMenu", s.Lines);
    }

    [Fact]
    public void TheGameCameraDrawsAFullScreenFadeQuadInItsMaterialColour()
    {
        using var s = new GameSession("Level1");
        Camera.main.GetComponent<ScreenFadeControl>().fadeMaterial.color = new Color(0, 0, 0, 0.5f);
        s.Run("frames 1");

        // A full-screen quad drawn in 0-to-1 screen coordinates, corner by corner.
        Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0), new Vector3(0, 1, 0) }, GL.Vertices);
        Assert.Equal(new Color(0, 0, 0, 0.5f), GL.LastColor);
    }
}
