/*
 * Builds, upgrades and sells towers on a custom level. Level writes a level XML into the session's
 * data folder from the prepare hook, giving an 8x6 grid whose path is the cells (3, 0..7), then
 * steps 10 frames. Row r lies at y (r - 3) * 3.2 and column c at x (c - 4) * 3.2, so (0, -3.2) is
 * cell (2, 4) and (3.2, 0) is on the road.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Build, fight, upgrade and sell towers in the game level, on a map of one straight road (row 3 of 8x6: world y 0).</summary>
public class TowerTests
{
    /// <summary>
    /// Takes the 1-based level number. SelectedLevel gets number - 1, while the file name and the
    /// level element carry the number itself.
    /// </summary>
    private static GameSession Level(int levelNumber = 1)
    {
        GameController.SelectedLevel = levelNumber - 1;
        return new GameSession("Level1", s =>
        {
            // Each path entry fixes x at 3 and walks y over columns 0 to 7, the full width of the
            // grid.
            string road = string.Concat(Enumerable.Range(0, 8).Select(c => "<Vector2Int><x>3</x><y>" + c + "</y></Vector2Int>"));
            File.WriteAllText(Path.Combine(s.DataDir, "MyLevel" + levelNumber + ".xml"),
                "<LevelData><level>" + levelNumber + "</level><gridSize><x>8</x><y>6</y></gridSize><path><ArrayOfVector2Int>" + road + "</ArrayOfVector2Int></path></LevelData>");
        }).Run("frames 10");
    }

    private static int Gold => GameSession.Find<GameController>().GetGold();

    private static TowerController TowerAt(float x, float y) =>
        Object.FindObjectsOfType<TowerController>().FirstOrDefault(t => t.transform.position == new Vector3(x, y, 0));

    [Fact]
    public void TowerButtonAndTapOnFreeCellBuildsTheTowerForItsPrice()
    {
        using (var session = Level())
        {
            int gold = Gold;
            session.Run("press TowerButton1", "click 0 -3.2", "frames 2");

            Assert.NotNull(TowerAt(0, -3.2f));
            // TowerButton1 costs 25, the same as the simple tower's level-0 price in the table
            // below.
            Assert.Equal(gold - 25, Gold);
            Assert.Equal((gold - 25).ToString(), session.Text("GoldText"));
        }
    }

    [Fact]
    public void TapOnTheRoadBuildsNothingAndTooLittleGoldRefusesTheTower()
    {
        using (var session = Level())
        {
            int gold = Gold;
            session.Run("press TowerButton9", "click 0 -3.2", "frames 2");
            Assert.True(gold < 50);
            Assert.Null(GameSession.Find<TowerController>());
            Assert.Equal(gold, Gold);

            // (3.2, 0) is cell (3, 5) on the road, so no tower is built and no gold is taken.
            session.Run("press TowerButton1", "click 3.2 0", "frames 2");
            Assert.Null(GameSession.Find<TowerController>());
            Assert.Equal(gold, Gold);
        }
    }

    [Fact]
    public void DraggingATowerButtonOntoACellBuildsItEachTime()
    {
        using (var session = Level(6))
        {
            int gold = Gold;
            // The first two drags end on free cells below the road. The third names a road point
            // and builds nothing, so two towers cost 2 x 25 = 50.
            session.Run("drag TowerButton1 0 -6 0 -3.2", "drag TowerButton1 3.2 -6 3.2 -3.2", "drag TowerButton1 6.4 0", "frames 2");

            Assert.NotNull(TowerAt(0, -3.2f));
            Assert.NotNull(TowerAt(3.2f, -3.2f));
            Assert.Equal(2, Object.FindObjectsOfType<TowerController>().Length);
            Assert.Equal(gold - 50, Gold);
        }
    }

    [Fact]
    public void ATapOnAFreeCellBuildsOnlyATowerBeingPlaced_ThePanelIsForABuiltTower_APressedButtonCanBeDragged()
    {
        using (var session = Level(6))
        {
            bool PanelOpen() => session.Object("SelectedTowerPanel").activeInHierarchy;
            session.Run("press TowerButton1");
            Assert.False(PanelOpen());

            // The first click places the pending tower; the second, on the built tower, opens its
            // panel.
            session.Run("click 0 -3.2", "click 0 -3.2");
            Assert.True(PanelOpen());
            int gold = Gold;
            // With the panel open, a click on another free cell followed by a button press builds
            // nothing, and afterwards the panel is closed.
            session.Run("click 3.2 -3.2", "press TowerButton1", "frames 2");
            Assert.Null(TowerAt(3.2f, -3.2f));
            Assert.Equal(gold, Gold);
            Assert.False(PanelOpen());

            // A click off the map comes first. A drag of the button onto (3.2, -3.2) then still
            // builds for 25.
            session.Run("click 20 20", "drag TowerButton1 3.2 -6 3.2 -3.2");
            Assert.NotNull(TowerAt(3.2f, -3.2f));
            Assert.Equal(gold - 25, Gold);
        }
    }

    [Theory]
    [InlineData("TowerButton1")]
    [InlineData("TowerButton8")]
    [InlineData("TowerButton9")]
    public void TowersNearThePathShootBulletsRocketsOrLightningAndKilledEnemiesPayGold(string button)
    {
        using (var session = Level(6))
        {
            session.Run("press " + button, "click -6.4 -3.2", "press " + button, "click -6.4 3.2");
            Assert.Equal(2, Object.FindObjectsOfType<TowerController>().Length);
            int gold = Gold;
            // Steps up to 40 x 30 = 1200 frames and stops as soon as gold rises from a kill.
            for (int i = 0; i < 40 && Gold <= gold; i++)
            {
                session.Run("frames 30");
            }

            Assert.True(Gold > gold, "no enemy was killed");
            Assert.Contains(session.Lines, l => l.Contains("EnemyDie"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void AHitShowsOnTheHealthBarAndAReusedEnemyIsNoLongerSlowed()
    {
        using (var session = Level())
        {
            for (int i = 0; i < 300 && Object.FindObjectOfType<EnemyController>() == null; i++)
                session.Run("frames 1");
            EnemyController enemy = Object.FindObjectOfType<EnemyController>();
            Transform bar = GameSession.Field<Transform>(enemy, "_healthBar");
            float full = bar.localScale.x;
            // Damage of half the maximum health must halve the bar's x scale, to 3 decimals.
            enemy.SetDamage(GameSession.Field<float>(enemy, "_maxHealth") / 2, 0.5f);
            session.Run("frames 1");
            Assert.Equal(full / 2, bar.localScale.x, 3);

            // Despawning and reactivating reuses the enemy. Its speed ratio must be back at 1 and
            // its colour no longer blue.
            EnemiesKeeper.Instance.DespawnEnemy(enemy.transform);
            enemy.gameObject.SetActive(true);
            Assert.Equal(1f, GameSession.Field<float>(enemy, "_speedRatio"));
            Assert.NotEqual(Color.blue, enemy.GetComponent<SpriteRenderer>().color);
        }
    }

    [Fact]
    public void UpgradeRaisesTheLevelForItsPriceAndSellReturnsSixtyPercent()
    {
        using (var session = Level(12))
        {
            session.Run("press TowerButton1", "click 0 -3.2", "click 0 -3.2");
            TowerController tower = TowerAt(0, -3.2f);
            int gold = Gold;
            // The first upgrade costs 30 and the second 45, the simple tower's level-2 price in
            // the table, so the two together cost 75.
            Assert.Equal("30", session.Text("TowerUpgradePriceText"));

            session.Run("press UpgradeButton");
            Assert.Equal(1, tower.GetLevel());
            Assert.Equal(gold - 30, Gold);

            session.Run("press UpgradeButton");
            Assert.Equal(2, tower.GetLevel());
            Assert.Equal(gold - 75, Gold);

            // Level 2 is the top level here: a third press changes neither the level nor the gold.
            session.Run("press UpgradeButton");
            Assert.Equal(2, tower.GetLevel());
            Assert.Equal(gold - 75, Gold);

            session.Run("press SellButton", "frames 1");
            Assert.Null(GameSession.Find<TowerController>());
            // Selling at level 2 returns 27, which is 60% of its 45 price, and frees cell (2, 4).
            Assert.Equal(gold - 75 + 27, Gold);
            Assert.True(GameSession.Find<GameController>().IsCellEmpty(new Vector2Int(2, 4)));
        }
    }

    [Fact]
    public void UpgradeIsRefusedWhereNoUpgradeIsOpenAndWithoutGold()
    {
        using (var session = Level(1))
        {
            session.Run("press TowerButton1", "click 0 -3.2", "click 0 -3.2", "press UpgradeButton");
            Assert.Equal(0, TowerAt(0, -3.2f).GetLevel());
        }
        using (var session = Level(8))
        {
            // Two TowerButton4 towers are built and then the first is selected. The remaining gold
            // must be under 45, so the upgrade fails for lack of gold.
            session.Run("press TowerButton4", "click 0 -3.2", "press TowerButton4", "click 3.2 -3.2", "click 0 -3.2");
            int gold = Gold;
            Assert.True(gold < 45);
            session.Run("press UpgradeButton");
            Assert.Equal(0, TowerAt(0, -3.2f).GetLevel());
            Assert.Equal(gold, Gold);
        }
    }

    [Theory]
    [InlineData(TowerTypes.Simple, 0, 25, 15, 10f, 2f, 1f)]
    [InlineData(TowerTypes.Simple, 2, 45, 27, 30f, 3f, 1f)]
    [InlineData(TowerTypes.Rocket, 1, 50, 30, 45f, 3f, 1f)]
    [InlineData(TowerTypes.Laser, 0, 35, 21, 6f, 2f, 0.7f)]
    [InlineData(TowerTypes.Laser, 2, 60, 36, 15f, 3f, 0.5f)]
    [InlineData(TowerTypes.Energy, 1, 60, 36, 25f, 2.5f, 1f)]
    public void PricesSellPriceDamageRangeAndSlowByLevel(TowerTypes type, int level, int price, int sell, float damage, float range, float slow)
    {
        Assert.Equal(price, TowersHelper.GetPrice(type, level));
        // Each sell price is 60% of the price at that level, e.g. 0.6 x 35 = 21 for a level-0
        // laser and 0.6 x 60 = 36 for a level-1 energy tower.
        Assert.Equal(sell, TowersHelper.GetSellPrice(type, level));
        Assert.Equal(damage, TowersHelper.GetDamage(type, level));
        Assert.Equal(range, TowersHelper.GetRange(type, level));
        Assert.Equal(slow, TowersHelper.GetSlowRatio(type, level), 3);
    }
}
