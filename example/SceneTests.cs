// The three test scenes: "FakeGame" (FakeGameController with grid and level-builder prefabs and TowersHelper),
// "TestLevel" (TestLevelSceneController with its close button, which has a ClickSound), "TestKek" (TestKek with an InfiniteScroll list).
using Mopsicus.InfiniteScroll;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scenes' static constructor finds this method by its attribute and stores it in Builders
    /// under "FakeGame", so Scenes.Build("FakeGame") runs it.
    /// </summary>
    [Scene("FakeGame")]
    private static void FakeGame()
    {
        // Camera.main looks for an enabled Camera on an object tagged "MainCamera", so without
        // this tag Camera.main would return null.
        LevelParts.Add("Main Camera", null, true, typeof(Camera)).tag = "MainCamera";
        GameObject grid = LevelParts.Prefab("Grid", typeof(EditorGrid), typeof(BoxCollider2D), typeof(SpriteRenderer));
        GameObject builder = LevelParts.Prefab("LevelBuilder", typeof(LevelBuilder2d));
        LevelBuilder2d b = builder.GetComponent<LevelBuilder2d>();
        Inspector.Set(b, "_road", LevelParts.Prefab("Road", typeof(SpriteRenderer)));
        Inspector.Set(b, "_ground", LevelParts.Prefab("Ground", typeof(SpriteRenderer)));
        Inspector.Set(b, "movePoint", LevelParts.Prefab("MovePoint"));
        Inspector.Set(b, "startPoint", LevelParts.Prefab("StartPoint", typeof(SpriteRenderer), typeof(EnemySpawner), typeof(GameTrails)));
        Inspector.Set(b, "endPoint", LevelParts.Prefab("EndPoint", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(EndPoint)));
        // The controller's fields are set after the object is added but still before its Awake,
        // because Awake and OnEnable are held back until this scene method returns.
        FakeGameController game = LevelParts.Add("FakeGameController", null, true, typeof(FakeGameController)).GetComponent<FakeGameController>();
        Inspector.Set(game, "_towersHelper", LevelParts.Add("TowersHelper", null, true, typeof(TowersHelper)));
        Inspector.Set(game, "_levelGridPrefab", grid);
        Inspector.Set(game, "_levelBuilderPrefab", builder);
    }

    [Scene("TestLevel")]
    private static void TestLevel()
    {
        TestLevelSceneController controller = LevelParts.Add("TestLevelSceneController", null, true, typeof(TestLevelSceneController)).GetComponent<TestLevelSceneController>();
        GameObject close = LevelParts.Add("CloseButton", LevelParts.Add("Canvas").transform, true, typeof(Button), typeof(ClickSound));
        // This listener makes a click on the close button call CloseClicked on the controller
        // created above.
        close.GetComponent<Button>().onClick.AddListener(controller.CloseClicked);
        ClickSound sound = close.GetComponent<ClickSound>();
        Inspector.Set(sound, "_sound", new AudioClip("click"));
        Inspector.Set(sound, "_soundFail", new AudioClip("clickFail"));
    }

    [Scene("TestKek")]
    private static void TestKek()
    {
        GameObject list = LevelParts.Add("InfiniteScroll", LevelParts.Add("Canvas").transform, true, typeof(InfiniteScroll));
        list.GetComponent<InfiniteScroll>().Prefab = LevelParts.Prefab("Item", typeof(Text));
        Inspector.Set(LevelParts.Add("TestKek", null, true, typeof(TestKek)).GetComponent<TestKek>(), "_scroll", list);
    }
}
