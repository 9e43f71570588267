// Scene "Level1", towers part: tower prefabs with their heads and shots for TowersHelper, the tower buttons and the
// selected-tower panel.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Runs from Level before AddControlParts and fills TowersHelper's four tower prefabs, the
    /// tower icons on GameController, the tower buttons and the selected-tower panel on
    /// InterfaceController.
    /// </summary>
    static partial void AddTowerParts(LevelParts p)
    {
        // Bullet has no splash and Rocket a splash range of 3.2; the laser tower reuses the bullet
        // prefab, so both towers fire the same shot.
        GameObject bullet = Shot("Bullet", 0f);
        GameObject rocket = Shot("Rocket", 3.2f);
        // The energy tower shoots this Lightning prefab, with JumpDistance 6.4, rather than a
        // bullet.
        GameObject lightning = LevelParts.Prefab("Lightning", typeof(LineRenderer), typeof(Lightning));
        Inspector.Set(lightning.GetComponent<Lightning>(), "JumpDistance", 6.4f);
        Inspector.Set(p.TowersHelper, "simpleTower", Tower("SimpleTower", TowerTypes.Simple, bullet));
        Inspector.Set(p.TowersHelper, "rocketTower", Tower("RocketTower", TowerTypes.Rocket, rocket));
        Inspector.Set(p.TowersHelper, "laserTower", Tower("LaserTower", TowerTypes.Laser, bullet));
        Inspector.Set(p.TowersHelper, "energyTower", Tower("EnergyTower", TowerTypes.Energy, lightning));
        // Ten icons, all with the same sprite name; the zeroed array only fixes the count.
        Inspector.Set(p.Game, "_towerIcons", Array.ConvertAll(new int[10], i => new Sprite("towerIcon")));

        // In the order of TowersHelper.GetTowers (Simple, Rocket, Laser, Energy); numbers as GameController.PreviewTower maps them.
        Inspector.Set(p.Interface, "_towerButtons", Array.ConvertAll(new[] { 1, 8, 4, 9 }, n => TowerButton(p, n)));

        GameObject panel = LevelParts.Add("SelectedTowerPanel", p.Canvas.transform, false, typeof(SelectedTowerPanel));
        SelectedTowerPanel towerPanel = panel.GetComponent<SelectedTowerPanel>();
        // Field names are derived by lowercasing the first letter: SellPrice becomes
        // _sellPriceText, and its text object is TowerSellPriceText.
        foreach (string field in new[] { "Damage", "Speed", "SellPrice", "UpgradePrice" })
        {
            Inspector.Set(towerPanel, "_" + char.ToLower(field[0]) + field[1..] + "Text", LevelParts.Text("Tower" + field + "Text", panel.transform));
        }
        // Only the upgrade button is stored on the panel; the sell button is reached only through
        // its click listener.
        Inspector.Set(towerPanel, "_upgradeButton", PanelButton("UpgradeButton", panel.transform, p.Interface.UpgradeButton));
        PanelButton("SellButton", panel.transform, p.Interface.SellButton);
        Inspector.Set(p.Interface, "_currentTowerPanel", towerPanel);
    }

    /// <summary>
    /// Every shot moves at speed 30 with a hit distance of 0.3; only the splash range differs by
    /// caller.
    /// </summary>
    private static GameObject Shot(string name, float splashRange)
    {
        GameObject shot = LevelParts.Prefab(name, typeof(SpriteRenderer), typeof(BulletController));
        BulletController controller = shot.GetComponent<BulletController>();
        controller.speed = 30f;
        Inspector.Set(controller, "_hitDistance", 0.3f);
        Inspector.Set(controller, "_splashRange", splashRange);
        return shot;
    }

    /// <summary>
    /// A tower prefab with a rotating, recoiling head as a child object; its type, shot prefab and
    /// head are set on TowerController.
    /// </summary>
    private static GameObject Tower(string name, TowerTypes type, GameObject shot)
    {
        GameObject tower = LevelParts.Prefab(name, typeof(SpriteRenderer), typeof(TowerController));
        GameObject head = LevelParts.Add(name + "Head", tower.transform, true, typeof(SpriteRenderer), typeof(TowerHeadController));
        TowerHeadController headController = head.GetComponent<TowerHeadController>();
        Inspector.Set(headController, "_sprites", Array.ConvertAll(new int[3], i => new Sprite(name + "Head" + i)));
        Inspector.Set(headController, "_objects", new GameObject[0]);
        Inspector.Set(headController, "_rotating", true);
        Inspector.Set(headController, "_recoil", true);
        TowerController controller = tower.GetComponent<TowerController>();
        Inspector.Set(controller, "_type", type);
        Inspector.Set(controller, "_bulletPrefab", shot);
        Inspector.Set(controller, "_head", headController);
        return tower;
    }

    /// <summary>
    /// The same number goes to the click handler and to DragButton's _type, so clicking and
    /// dragging refer to the same tower; the price text starts empty.
    /// </summary>
    private static GameObject TowerButton(LevelParts p, int number)
    {
        GameObject button = LevelParts.Add("TowerButton" + number, p.Hud.transform, true, typeof(EventTrigger), typeof(Image), typeof(Button), typeof(GameButton), typeof(DragButton));
        button.GetComponent<Button>().onClick.AddListener(() => p.Interface.SelectBuyTowerButton(number));
        Inspector.Set(button.GetComponent<DragButton>(), "_type", number);
        LevelParts.Text("TowerButton" + number + "Price", button.transform);
        return button;
    }

    /// <summary>
    /// Shared by the towers and controls parts; unlike EditorButton it adds an Image and returns
    /// the object so callers can store it.
    /// </summary>
    private static GameObject PanelButton(string name, Transform parent, UnityEngine.Events.UnityAction click)
    {
        GameObject button = LevelParts.Add(name, parent, true, typeof(Image), typeof(Button));
        button.GetComponent<Button>().onClick.AddListener(click);
        return button;
    }
}
