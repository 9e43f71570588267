// Scene "Level1": the game level (GameController). The towers and controls parts are wired in SceneLevel.Towers.cs
// and SceneLevel.Controls.cs through AddTowerParts/AddControlParts.
using System;
using Landetor.Code.Shared.Constants;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The level scene's objects that the towers and controls parts wire.</summary>
public sealed class LevelParts
{
    /// <summary>
    /// Filled by Level before AddTowerParts and AddControlParts run; those parts read these fields.
    /// </summary>
    public GameObject Camera, Canvas, Hud, LevelBuilderPrefab, GridPrefab, EnemyPrefab;
    public GameController Game;
    public InterfaceController Interface;
    public TowersHelper TowersHelper;
    public TowersKeeper TowersKeeper;
    public SpecialAbilitiesController Abilities;
    public AdMobHelper AdMob;
    public SoundController Sound;
    public TutorialController Tutorial;

    /// <summary>
    /// Components go to the GameObject constructor, then the object is parented and set active or
    /// not; with parent null it stays at the scene root, and active false leaves it switched off.
    /// </summary>
    public static GameObject Add(string name, Transform parent = null, bool active = true, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Engine.NewPrefab makes the object, and the components are added one by one in the order
    /// given.
    /// </summary>
    public static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = Engine.NewPrefab(name);
        Array.ForEach(components, t => go.AddComponent(t));
        return go;
    }

    /// <summary>
    /// Creates a child object with a Text component; the text defaults to the empty string.
    /// </summary>
    public static Text Text(string name, Transform parent, string text = "")
    {
        Text t = Add(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }
}

public static partial class Scenes
{
    /// <summary>
    /// Declared here and implemented in the towers and controls files; a partial method without an
    /// implementing declaration would have its calls dropped by the compiler.
    /// </summary>
    static partial void AddTowerParts(LevelParts p);
    static partial void AddControlParts(LevelParts parts);

    /// <summary>
    /// Builds the level scene, wiring objects in dependency order so each reference exists before
    /// something stores it.
    /// </summary>
    [Scene(Landetor.Code.Shared.Constants.Scenes.GameScene)]
    private static void Level()
    {
        LevelParts p = new LevelParts();
        p.Camera = LevelParts.Add("Main Camera", null, true, typeof(Camera), typeof(CameraShaker), typeof(MoveByDrag), typeof(ScreenFadeControl));
        p.Camera.tag = "MainCamera";
        // Black with alpha 0, so the fade material starts fully transparent.
        p.Camera.GetComponent<ScreenFadeControl>().fadeMaterial = new Material("ScreenFade") { color = new Color(0, 0, 0, 0) };
        // z -10 places the camera in front of sprites at z 0.
        p.Camera.transform.position = new Vector3(0, 0, -10);
        p.Camera.GetComponent<Camera>().orthographicSize = 16f;

        GameObject healthBar = LevelParts.Prefab("HealthBar", typeof(SpriteRenderer));
        // Each enemy gets a health bar prefab through EnemyController, and EnemiesKeeper is given
        // this same enemy prefab.
        p.EnemyPrefab = LevelParts.Prefab("Enemy", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(EnemyController), typeof(EnemyRoad));
        p.EnemyPrefab.GetComponent<SpriteRenderer>().sprite = new Sprite("enemy");
        Inspector.Set(p.EnemyPrefab.GetComponent<EnemyController>(), "_healthBarPrefab", healthBar);
        GameObject keeper = LevelParts.Add("EnemiesKeeper", null, true, typeof(EnemiesKeeper));
        Inspector.Set(keeper.GetComponent<EnemiesKeeper>(), "_enemyPrefab", p.EnemyPrefab);
        GameObject fx = LevelParts.Add("FXManager", null, true, typeof(FXManager));
        // The effects list holds a single entry, the enemy death effect.
        Inspector.Set(fx.GetComponent<FXManager>(), "_effects", new[] { LevelParts.Prefab("EnemyDieFX", typeof(SpriteRenderer)) });

        // Built the same way as the editor grid, with a 200 by 200 collider.
        p.GridPrefab = LevelParts.Prefab("Grid", typeof(EditorGrid), typeof(BoxCollider2D), typeof(SpriteRenderer));
        p.GridPrefab.GetComponent<BoxCollider2D>().size = new Vector2(200, 200);
        p.LevelBuilderPrefab = LevelParts.Prefab("LevelBuilder", typeof(LevelBuilder2d));
        GameObject start = LevelParts.Prefab("StartPoint", typeof(SpriteRenderer), typeof(EnemySpawner), typeof(GameTrails));
        GameObject end = LevelParts.Prefab("EndPoint", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(EndPoint));
        // As a trigger, the end point's 3.2 by 3.2 collider reports overlaps instead of blocking
        // what enters it.
        end.GetComponent<BoxCollider2D>().isTrigger = true;
        end.GetComponent<BoxCollider2D>().size = new Vector2(3.2f, 3.2f);
        // The builder prefab gets road, ground, move point, start and end prefabs; the start point
        // carries EnemySpawner and GameTrails.
        LevelBuilder2d builder = p.LevelBuilderPrefab.GetComponent<LevelBuilder2d>();
        Inspector.Set(builder, "_road", LevelParts.Prefab("Road", typeof(SpriteRenderer)));
        Inspector.Set(builder, "_ground", LevelParts.Prefab("Ground", typeof(SpriteRenderer)));
        Inspector.Set(builder, "movePoint", LevelParts.Prefab("MovePoint"));
        Inspector.Set(builder, "startPoint", start);
        Inspector.Set(builder, "endPoint", end);

        p.Canvas = LevelParts.Add("Canvas");
        // HUD is a child of the canvas and later holds the status texts and the speed, pause and
        // tower buttons; AddControlParts hides it while paused.
        p.Hud = LevelParts.Add("HUD", p.Canvas.transform);
        GameObject ui = LevelParts.Add("InterfaceController", p.Canvas.transform, true, typeof(InterfaceController));
        p.Interface = ui.GetComponent<InterfaceController>();
        Inspector.Set(p.Interface, "_goldText", LevelParts.Text("GoldText", p.Hud.transform));
        Inspector.Set(p.Interface, "_livesText", LevelParts.Text("LivesText", p.Hud.transform));
        Inspector.Set(p.Interface, "_wavesText", LevelParts.Text("WavesText", p.Hud.transform));
        Inspector.Set(p.Interface, "_levelNumberText", LevelParts.Text("LevelNumberText", p.Hud.transform));
        Inspector.Set(p.Interface, "_startGameHint", LevelParts.Add("StartGameHintPanel", p.Canvas.transform, false));
        // The three result windows are inactive and each gets level and wave texts from
        // ResultWindow; AddControlParts reads them back to add buttons, stars and victory texts.
        Inspector.Set(p.Interface, "_winGameScreen", ResultWindow("WinWindow", p.Canvas.transform, typeof(WinGameScreenController)));
        Inspector.Set(p.Interface, "_winGameScreenSurvival", ResultWindow("WinWindowSurvival", p.Canvas.transform, typeof(WinGameScreenController)));
        Inspector.Set(p.Interface, "_looseGameScreen", ResultWindow("GameOverWindow", p.Canvas.transform, typeof(LooseGameScreenController)));
        Inspector.Set(p.Interface, "_lastLevelScreen", LevelParts.Add("LastLevelScreen", p.Canvas.transform, false));

        p.Abilities = LevelParts.Add("SpecialAbilitiesController", null, true, typeof(SpecialAbilitiesController)).GetComponent<SpecialAbilitiesController>();
        p.Sound = LevelParts.Add("SoundController", null, true, typeof(SoundController)).GetComponent<SoundController>();
        // One AudioClip per name in the Sounds enum, each named after its member.
        Inspector.Set(p.Sound, "_sounds", Array.ConvertAll(Enum.GetNames(typeof(Sounds)), n => new AudioClip(n)));
        p.AdMob = LevelParts.Add("AdMobHelper", null, true, typeof(AdMobHelper)).GetComponent<AdMobHelper>();
        p.TowersKeeper = LevelParts.Add("TowersKeeper", null, true, typeof(TowersKeeper)).GetComponent<TowersKeeper>();
        p.TowersHelper = LevelParts.Add("TowersHelper", null, true, typeof(TowersHelper)).GetComponent<TowersHelper>();
        p.Tutorial = LevelParts.Add("TutorialController", null, true, typeof(TutorialController)).GetComponent<TutorialController>();

        p.Game = LevelParts.Add("GameController", null, true, typeof(GameController)).GetComponent<GameController>();
        Inspector.Set(p.Game, "_levelGridPrefab", p.GridPrefab);
        Inspector.Set(p.Game, "_levelBuilderPrefab", p.LevelBuilderPrefab);
        Inspector.Set(p.Game, "_towersHelper", p.TowersHelper);
        Inspector.Set(p.Game, "_moveByDragCamera", p.Camera);
        Inspector.Set(p.Game, "_developerRateUsScreen", LevelParts.Add("RateUsScreen", p.Canvas.transform, false, typeof(RateUsScreenController)));
        Inspector.Set(p.Game, "_developerCommunityJoinScreen", LevelParts.Add("JoinCommunityScreen", p.Canvas.transform, false, typeof(JoinCommunityScreenController)));
        // These two panels are the ones AddControlParts later gives a TutorialCanvasController.
        Inspector.Set(p.Game, "_tutorials", new[] { LevelParts.Add("TutorialPanel1", p.Canvas.transform, false), LevelParts.Add("TutorialPanel2", p.Canvas.transform, false) });
        // The highlight cell and the three cursor objects sit at the root and start inactive.
        Inspector.Set(p.Game, "_highlightCell", LevelParts.Add("HighlightCell", null, false, typeof(SpriteRenderer)));
        Inspector.Set(p.Game, "_cursorTransform", LevelParts.Add("Cursor", null, false, typeof(SpriteRenderer)));
        Inspector.Set(p.Game, "_towerTransform", LevelParts.Add("CursorTower", null, false, typeof(SpriteRenderer)));
        Inspector.Set(p.Game, "_cursorRangeTransform", LevelParts.Add("CursorRange", null, false, typeof(SpriteRenderer)));
        Inspector.Set(p.Game, "_buildMode", "InitialBuild");

        // Towers first, then controls; both take the filled p.
        AddTowerParts(p);
        AddControlParts(p);
    }

    /// <summary>
    /// The controller comes as a Type, so GetComponent(Type) is used and both
    /// WinGameScreenController and LooseGameScreenController windows get _levelText and _waveText
    /// the same way, for example GameOverWindowLevelText.
    /// </summary>
    private static GameObject ResultWindow(string name, Transform parent, Type controller)
    {
        GameObject window = LevelParts.Add(name, parent, false, controller);
        Inspector.Set(window.GetComponent(controller), "_levelText", LevelParts.Text(name + "LevelText", window.transform));
        Inspector.Set(window.GetComponent(controller), "_waveText", LevelParts.Text(name + "WaveText", window.transform));
        return window;
    }
}
