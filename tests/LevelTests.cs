/*
 * Plays level 1 through GameSession: each test sets the static level index and game mode, starts
 * the "Level1" scene, then drives it with start-program commands and frame steps. Assertions read
 * UI texts, active scene objects, printed log lines and PlayerPrefs. RunUntil steps frames until a
 * condition holds or a frame cap is reached. The wave-table and star tests call WavesBuilder and
 * LevelsKeeper directly instead of playing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

/// <summary>Play a shipped level (level 1: a 7x5 map, road from cell (2,0) to the exit at (2,6)).</summary>
public class LevelTests
{
    /// <summary>
    /// Takes the zero-based level index (0 is level 1, as the level-number checks show) and a hook
    /// that runs in the fresh data folder before the scene is built. Five frames then let the scene
    /// start.
    /// </summary>
    private static GameSession Level(int selected = 0, Action<GameSession> prepare = null)
    {
        GameController.SelectedLevel = selected;
        GameController.s_CurrentMode = 0;
        return new GameSession("Level1", prepare).Run("frames 5");
    }

    private static bool Open(string name) => Engine.SceneObjects.Any(o => o.name == name && o.activeInHierarchy);

    private static List<EnemyController> Enemies => UnityEngine.Object.FindObjectsOfType<EnemyController>().ToList();

    /// <summary>
    /// The condition is checked before every frame, and eachFrame runs just before each step. Once
    /// the cap is reached, the final assertion fails the test instead of looping on.
    /// </summary>
    private static void RunUntil(Func<bool> done, int maxFrames = 20000, Action eachFrame = null)
    {
        for (int i = 0; i < maxFrames && !done(); i++)
        {
            eachFrame?.Invoke();
            Engine.Frame(Program.FrameTime);
        }
        Assert.True(done());
    }

    [Fact]
    public void StartBuildsTheShippedMapAndShowsGoldLivesAndTheRateScreen()
    {
        using (var session = Level())
        {
            EditorGrid grid = LevelBuilder2d.Instance.Grid;
            // Seven columns of 3.2 units centred on the origin put column 0 at x -9.6 and column 6
            // at x 9.6. The spawner and the exit therefore sit on the first and last road cells.
            Assert.Equal(new Vector3(-9.6f, 0, 0), GameSession.Find<EnemySpawner>().transform.position);
            Assert.Equal(new Vector3(9.6f, 0, 0), GameSession.Find<EndPoint>().transform.position);
            Assert.False(grid.IsCellEmpty(new Vector2Int(3, 3)));
            Assert.True(grid.IsCellEmpty(new Vector2Int(2, 3)));
            Assert.Equal("40", session.Text("GoldText"));
            Assert.Equal(870, Constants.GetStartGold(41));
            Assert.Equal("20", session.Text("LivesText"));
            Assert.True(Open("RateUsScreen"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void WaveOneIsAnnouncedItsEnemiesWalkThePathAndEscapedOnesLowerLivesThenWaveTwoStarts()
    {
        using (var session = Level())
        {
            Assert.Equal("Wave 1", session.Text("WavesText"));
            RunUntil(() => Enemies.Count > 0);
            EnemyController enemy = Enemies[0];
            float startX = enemy.transform.position.x;
            session.Run("frames 90");
            Assert.True(enemy.transform.position.x > startX + 2f);
            // The road is straight along x, so the reported passed distance must match the x
            // travelled to within 0.1.
            Assert.InRange(enemy.GetPassedDistance(), enemy.transform.position.x - startX - 0.1f, enemy.transform.position.x - startX + 0.1f);

            RunUntil(() => session.Text("WavesText") == "Wave 2");
            // Wave 1 sends 5 enemies that deal 1 damage each (see the wave-table cases). If all of
            // them escape, 20 - 5 = 15 lives remain.
            Assert.Equal("15", session.Text("LivesText"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void OnALevelWithTwoRoadsAWaveEndsWhenTheEnemiesOfBothSpawnersAreGone()
    {
        // Builds an editor script: press the path button for that road, then click the seven cell
        // centres of one row, from x -9.6 to 9.6.
        string Road(int number, string y) => "press PathButton" + number + string.Concat(new[] { -9.6, -6.4, -3.2, 0, 3.2, 6.4, 9.6 }.Select(x => "\nclick " + x + " " + y));
        string editor = "frames 1\n" + Road(1, "-3.2") + "\n" + Road(2, "3.2") + "\npress SaveButton\n";
        // The editor runs as the prepare hook in the same data folder, so Level1 then loads the
        // two-road level it saves.
        using (var session = Level(0, _ => Program.Run(new[] { "Editor" }, new StringReader(editor))))
        {
            Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<EnemySpawner>().Length);
            RunUntil(() => session.Text("WavesText") == "Wave 2");
            // Two spawners each send wave 1's five one-damage enemies, so 20 - 10 = 10 lives
            // remain when wave 2 is announced.
            Assert.Equal("10", session.Text("LivesText"));
        }
    }

    [Fact]
    public void WithoutTowersTheGameOverWindowOpensAtZeroLivesWithLevelAndWave()
    {
        using (var session = Level())
        {
            session.Run("press GameController ChangeSpeed");
            RunUntil(() => Open("GameOverWindow"));

            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("1", session.Text("GameOverWindowLevelText"));
            Assert.Equal(session.Text("WavesText").Split(' ')[1], session.Text("GameOverWindowWaveText"));
            Assert.Contains("[log] Lives are less than 0", session.Lines);
            Assert.Contains("[analytics] LEVEL_FAIL value=1 wave " + session.Text("GameOverWindowWaveText") + " lives 0", session.Lines);
        }
    }

    [Fact]
    public void SurvivingTheLastWaveOpensTheWinWindowAndSavesTheProgress()
    {
        using (var session = Level())
        {
            session.Run("press GameController ChangeSpeed");
            // Every living enemy takes maximum damage before each frame. None escape, and all 20
            // lives count toward the stars.
            RunUntil(() => Open("WinWindow"), 20000, () => Enemies.ForEach(e => e.SetDamage(float.MaxValue, 1)));
            session.Run("frames 2");

            Assert.Equal("Wave 20", session.Text("WavesText"));
            // With 20 lives the save gives 3 stars. The key carries the level number, which is
            // selected index 0 plus one.
            Assert.Equal(3, PlayerPrefs.GetInt("LevelStars1"));
            Assert.Equal(3, PlayerPrefs.GetInt("stars"));
            Assert.StartsWith("1", PlayerPrefs.GetString("progress65"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Theory]
    [InlineData("RestartClickedOnPause", 2, "Level1", 2)]
    [InlineData("RestartClickedAfterGameOver", 1, "Level1", 1)]
    [InlineData("MainMenuClicked", 1, "MainMenu", 1)]
    [InlineData("NextLevelClicked", 0, "Level1", 1)]
    [InlineData("NextLevelClicked", 7, null, 7)]
    public void RestartAndNextLevelPlayTheSelectedLevel_MainMenuLoadsTheMenu_TheLastLevelShowsItsScreen(string method, int selected, string scene, int selectedAfter)
    {
        using (var session = Level(selected))
        {
            int before = session.Lines.Count;
            session.Run("press GameController " + method, "frames 2");

            // Counts the scene lines printed after the press. When no scene is expected, it counts
            // lines naming the still-active scene and wants none, so the last level (index 7)
            // reloads nothing and shows its own screen.
            Assert.Equal(scene == null ? 0 : 1, session.Since(before).Count(l => l == "[scene] " + (scene ?? Engine.ActiveScene)));
            Assert.Equal(selectedAfter, GameController.SelectedLevel);
            Assert.Equal(scene == null, Open("LastLevelScreen"));
            // The shown level number is the index plus one: NextLevel from index 0 leaves index 1
            // and shows "2".
            if (scene == "Level1")
                Assert.Equal((selectedAfter + 1).ToString(), session.Text("LevelNumberText"));
        }
    }

    [Fact]
    public void AfterARestartTheMusicPlaysAgainAndTheRateScreenIsNotShownAgain()
    {
        using (var session = Level(1))
        {
            Assert.True(Open("RateUsScreen"));
            int before = session.Lines.Count;
            session.Run("press GameController RestartClickedOnPause", "frames 30");

            Assert.Contains("[sound] track1", session.Since(before));
            Assert.False(Open("RateUsScreen"));
        }
    }

    [Theory]
    [InlineData(1, 5, WaveType.Default, 1)]
    [InlineData(3, 6, WaveType.Fast, 1)]
    [InlineData(5, 6, WaveType.Strong, 1)]
    public void TheWaveTableGivesCountTypeAndDamageAndHealthGrows(int wave, int count, WaveType type, int damage)
    {
        var builder = new WavesBuilder(1);
        Wave previous = default;
        for (int i = 0; i <= wave; i++) // StartGame's AddWave, then one per wave
        {
            previous = builder.Get();
            Assert.Equal(builder.AddWave(), builder.Get().enemiesCount);
        }
        Wave current = builder.Get();
        Assert.Equal((wave, count, type, damage), (current.number, current.enemiesCount, current.type, current.enemyDamage));
        Assert.Equal(count, current.SmallBotCount);
        Assert.True(current.enemyHealth >= previous.enemyHealth && current.enemyPrice >= 8);
        // The wave count follows the static mode: 20 in mode 0 and 100 in mode 1. Mode goes back
        // to 0 because later tests share it.
        GameController.s_CurrentMode = 0;
        Assert.Equal(20, builder.GetWavesCount());
        GameController.s_CurrentMode = 1;
        Assert.Equal(100, builder.GetWavesCount());
        GameController.s_CurrentMode = 0;
    }

    [Theory]
    [InlineData(20, 3)]
    [InlineData(10, 2)]
    [InlineData(9, 1)]
    public void SavedLevelStarsFollowLivesLeftAndKeepTheBest(int lives, int stars)
    {
        using (new GameSession("MainMenu"))
        {
            GameController.SelectedLevel = 1;
            GameController.s_CurrentMode = 0;
            // Stars follow lives left: 20 gives 3, 10 gives 2 and 9 gives 1.
            Assert.Equal(stars, LevelsKeeper.Instance.SaveLevel(lives));
            // A later save with only 1 life must not lower the stored stars or the total.
            LevelsKeeper.Instance.SaveLevel(1);
            Assert.Equal(stars, PlayerPrefs.GetInt("LevelStars2"));
            Assert.Equal(stars, PlayerPrefs.GetInt("stars"));
            // Selected index 1 is level 2. Its key is LevelStars2 and its mark is the second
            // progress character, while the first stays '0'.
            Assert.Equal("01", PlayerPrefs.GetString("progress65").Substring(0, 2));
        }
    }
}
