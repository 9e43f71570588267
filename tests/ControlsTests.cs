/*
 * Runs the game level through a GameSession script of frame steps, button presses, clicks and
 * drags, then checks time scale, crystal counts, HUD texts, printed ad, sound and scene lines, and
 * camera position. Each test opens its own session in a using block, so it is disposed when the
 * test ends. Level sets the selected level to 0 before the session is built, and its setup
 * callback sets the starting crystals and the adsOn preference. To check printed output, the
 * helpers and tests note the Lines count before a command and read Since(count) afterwards, so
 * earlier output is left out.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Speed and pause, the lightning ability, ads, tutorial, HUD panels and camera in the game level.</summary>
public class ControlsTests
{
    /// <summary>The tutorial level (SelectedLevel 0): its restart goes through the tutorial's popup.</summary>
    private static GameSession Level(int crystals = 0, int adsOn = 1)
    {
        // SelectedLevel is static, so this value stays set for any later test in the same process
        // until something assigns it again.
        GameController.SelectedLevel = 0;
        // The callback sets the starting crystal balance and adsOn; adsOn 0 is the no-ads case
        // used by the restart theory.
        return new GameSession("Level1", s =>
        {
            GameDataController.Instance.SetCrystals(crystals);
            PlayerPrefs.SetInt("adsOn", adsOn);
        }).Run("frames 10");
    }

    private static Vector3 CameraPosition => Camera.main.transform.position;

    [Fact]
    public void SpeedButtonTogglesOneAndTwoTimesAndPauseStopsUntilResumeRestoresTheSpeed()
    {
        using (var session = Level())
        {
            session.Run("press SpeedButton");
            Assert.Equal(2f, Time.timeScale);
            // The test expects timeScale 0 while paused and, on resume, the 2x chosen before
            // pausing rather than a reset to 1.
            session.Run("press PauseButton", "frames 2");
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("[open] PausePanel", Show(session));
            session.Run("press ResumeButton");
            Assert.Equal(2f, Time.timeScale);
            session.Run("press SpeedButton");
            Assert.Equal(1f, Time.timeScale);
        }
    }

    private static string[] Show(GameSession session)
    {
        // The count is taken before "show", so Since(count) returns only what that command
        // printed.
        int count = session.Lines.Count;
        session.Run("show");
        return session.Since(count).ToArray();
    }

    private static EnemyController WaitForEnemy(GameSession session)
    {
        // Polls one frame at a time, up to 300 frames, for the first enemy. If none appears it
        // returns null, and callers then fail when they read its transform.
        for (int i = 0; i < 300 && GameSession.Find<EnemyController>() == null; i++)
            session.Run("frames 1");
        return GameSession.Find<EnemyController>();
    }

    [Fact]
    public void DraggingTheLightningOntoTheMapStrikesTheNearestEnemySpendsCrystalsAndReloads()
    {
        using (var session = Level(100))
        {
            EnemyController enemy = WaitForEnemy(session);
            Vector3 at = enemy.transform.position;
            float health = GameSession.Field<float>(enemy, "_health");
            int price = GameSession.Field<int>(enemy, "_price");
            // The drag starts 4 units below the enemy and ends on its position, so the lightning
            // is dropped onto the enemy.
            session.Run($"drag LightningButton {at.x} {at.y - 4} {at.x} {at.y}");

            // The strike may kill. !enemy is true once the enemy is destroyed, because Object's ==
            // treats a destroyed object as null; an enemy that is only deactivated also counts as
            // killed.
            bool killed = !enemy || !enemy.gameObject.activeInHierarchy;
            Assert.True(killed || GameSession.Field<float>(enemy, "_health") < health);
            // Starting from 100 crystals, the balance must be 75 without a kill. A kill adds 20
            // plus the enemy's _price, e.g. 75 + 20 + 10 = 105 for a price of 10.
            Assert.Equal(75 + (killed ? 20 + price : 0), GameDataController.Instance.GetCrystals());
            Assert.Equal("40", session.Text("LightningTimerText"));
        }
    }

    [Fact]
    public void LightningIsRefusedWithoutCrystalsAndWhileReloading()
    {
        using (var session = Level(20))
        {
            Vector3 at = WaitForEnemy(session).transform.position;
            // With only 20 crystals the drag is refused: the balance stays at 20 and no reload
            // countdown is shown.
            session.Run($"drag LightningButton {at.x} {at.y}");
            Assert.Equal(20, GameDataController.Instance.GetCrystals());
            Assert.Equal("", session.Text("LightningTimerText"));

            // Brings the balance to 100, enough for one strike.
            GameSession.Find<SpecialAbilitiesController>().AddCrystals(80);
            session.Run($"drag LightningButton {at.x} {at.y}");
            int left = GameDataController.Instance.GetCrystals();
            Assert.Equal("40", session.Text("LightningTimerText"));
            at = WaitForEnemy(session).transform.position;
            // A second drag while the timer runs must cost nothing, so the balance stays at the
            // amount left after the first strike.
            session.Run($"drag LightningButton {at.x} {at.y}");
            Assert.Equal(left, GameDataController.Instance.GetCrystals());

            // The test relies on 1200 frames being enough for the reload to finish, after which
            // the timer text is cleared.
            session.Run("frames 1200");
            Assert.Equal("", session.Text("LightningTimerText"));
        }
    }

    [Fact]
    public void ADroppedCrystalBobsWhereItFellAndATapCollectsIt()
    {
        using (var session = Level())
        {
            var abilities = GameSession.Find<SpecialAbilitiesController>();
            // A drop only happens by chance, so the call is repeated up to 100 times at (6.4, 6.4)
            // until a DropItemController exists.
            for (int i = 0; i < 100 && GameSession.Find<DropItemController>() == null; i++)
                abilities.TryDropChanceAndDropItem(new Vector3(6.4f, 6.4f, 0));
            Transform crystal = GameSession.Find<DropItemController>().transform;
            var heights = new List<float>();
            for (int i = 0; i < 150; i++)
            {
                session.Run("frames 1");
                heights.Add(crystal.position.y);
            }
            // The crystal must rise above 6.5 and fall below 6.3, so it moves at least 0.1 each
            // side of 6.4, yet stay between 5.4 and 7.4, within 1 unit of where it fell.
            Assert.True(heights.Max() > 6.5f && heights.Min() < 6.3f && heights.Max() < 7.4f && heights.Min() > 5.4f);
            int crystals = GameDataController.Instance.GetCrystals();
            session.Run("click 6.4 6.4");

            // Collecting one crystal adds exactly LIGHTNING_ABILITY_PRICE to both the stored
            // balance and the CrystalsText label.
            Assert.Equal(crystals + Constants.LIGHTNING_ABILITY_PRICE, GameDataController.Instance.GetCrystals());
            Assert.Equal((crystals + Constants.LIGHTNING_ABILITY_PRICE).ToString(), session.Text("CrystalsText"));
            Assert.Null(GameSession.Find<DropItemController>());
        }
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(0, false)]
    public void RestartAfterGameOverShowsTheRewardedAdUnlessNoAdsWasBoughtThenRestarts(int adsOn, bool adShown)
    {
        using (var session = Level(adsOn: adsOn))
        {
            // The game-over window is opened directly, so no level has to be lost first.
            GameSession.Find<InterfaceController>().ShowGameOverWindow(1);
            int count = session.Lines.Count;
            session.Run("press RestartAfterGameOverButton", "frames 12");

            // The rewarded ad must appear only when adsOn is 1, but the scene reload line is
            // required in both cases.
            Assert.Equal(adShown, session.Since(count).Any(l => l.StartsWith("[ad] shown rewarded")));
            Assert.Contains(session.Since(count), l => l.StartsWith("[scene]"));
        }
    }

    [Fact]
    public void InterstitialClosesAndTellsItsDelegateWhichRestarts()
    {
        using (var session = Level())
        {
            int count = session.Lines.Count;
            // The GameController is passed as the object told when the interstitial closes; the
            // test then expects a scene reload within 12 frames.
            GameSession.Find<AdMobHelper>().ShowInterstitial(GameSession.Find<GameController>());
            session.Run("frames 12");

            Assert.Contains("[ad] shown interstitial EndGameScreen", session.Since(count));
            Assert.Contains(session.Since(count), l => l.StartsWith("[scene]"));
        }
    }

    [Fact]
    public void TutorialPanelsAdvanceAsTowersAreBuiltAndTheCanvasTakesATapAfterItsWait()
    {
        using (var session = Level())
        {
            GameObject first = session.Object("TutorialPanel1"), second = session.Object("TutorialPanel2");
            Assert.True(first.activeSelf);
            // The tap-to-continue hint starts hidden and must be visible once 40 frames have
            // passed.
            Assert.False(session.Object("TutorialPanel1TapToContinue").activeSelf);
            session.Run("frames 40");
            Assert.True(session.Object("TutorialPanel1TapToContinue").activeSelf);

            // Building a tower in the cell at (-3.2, -6.4) must replace the first tutorial panel
            // with the second.
            session.Run("press TowerButton1", "click -3.2 -6.4", "frames 2");
            Assert.False(first.activeSelf);
            Assert.True(second.activeSelf);
        }
    }

    [Fact]
    public void NewWavePanelShowsTheWaveAndHidesItselfAndTrackButtonsChangeTheMusic()
    {
        using (var session = Level())
        {
            Assert.Equal("1/20", session.Text("NewWaveText"));
            session.Run("frames 100");
            Assert.False(session.Object("NewWavePanel").activeSelf);

            int count = session.Lines.Count;
            session.Run("press NextTrackButton", "press NextTrackButton", "press PreviousTrackButton");
            // Next, next, previous must play track2, track3, then track2 again, checked by
            // filtering the printed sound lines.
            Assert.Equal(new[] { "[sound] track2", "[sound] track3", "[sound] track2" }, session.Since(count).Where(l => l.StartsWith("[sound]")));
        }
    }

    [Fact]
    public void WinScreenShowsLevelWaveAndItsStarsOneByOne()
    {
        using (var session = Level())
        {
            var win = GameSession.Field<WinGameScreenController>(GameSession.Find<InterfaceController>(), "_winGameScreen");
            // With arguments 2, 3 and 7, the window shows "3" as the level and "7" as the wave.
            // Star 1 must appear after 16 frames and star 2 after 46, while star 3 is still off at
            // 46.
            win.Setup(2, 3, 7);
            session.Run("frames 1");
            Assert.Equal("3", session.Text("WinWindowLevelText"));
            Assert.Equal("7", session.Text("WinWindowWaveText"));
            Assert.False(session.Object("WinWindowStarsStar1").activeSelf);
            session.Run("frames 15");
            Assert.True(session.Object("WinWindowStarsStar1").activeSelf);
            Assert.False(session.Object("WinWindowStarsStar2").activeSelf);
            session.Run("frames 30");
            Assert.True(session.Object("WinWindowStarsStar2").activeSelf);
            Assert.False(session.Object("WinWindowStarsStar3").activeSelf);
        }
    }

    [Fact]
    public void CameraDragMovesWithinTheLevelLimitsShakeSettlesBackAndParallaxFollows()
    {
        using (var session = Level())
        {
            Vector3 start = CameraPosition, clouds = session.Object("ParallaxClouds").transform.position;
            // A drag with no button named ("-") moves the map. Dragging by (3, 2) moves the camera
            // by (-3, -2), and the clouds follow at half that rate, 1.5 of the 3 units.
            session.Run("drag - 0 0 3 2");
            Assert.Equal(start.x - 3, CameraPosition.x, 3);
            Assert.Equal(start.y - 2, CameraPosition.y, 3);
            Assert.Equal(clouds.x - 1.5f, session.Object("ParallaxClouds").transform.position.x, 3);

            // A 500-unit drag is limited: the camera must move further left than before but stop
            // well short of -500.
            session.Run("drag - 0 0 500 0");
            float left = CameraPosition.x;
            Assert.True(left > -500 && left < start.x - 3);

            Vector3 before = CameraPosition;
            // The shake must move the camera within 2 frames and bring it back exactly to its
            // earlier position within 30 more.
            CameraShaker.Shake();
            session.Run("frames 2");
            Assert.NotEqual(before, CameraPosition);
            session.Run("frames 30");
            Assert.Equal(before, CameraPosition);
        }
    }
}
