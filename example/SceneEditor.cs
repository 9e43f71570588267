// Scene "Editor": the level editor (EditorController) with its grid, level-builder and temporary-object prefabs,
// TowersHelper with decoration prefabs, the three tagged cursors, path, decoration and Save buttons.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the editor scene: a camera, three tagged cursors, TowersHelper with decoration
    /// prefabs, an EditorController wired to its prefabs, and a canvas of buttons that call into
    /// that controller.
    /// </summary>
    [Scene("Editor")]
    private static void Editor()
    {
        // Tagged MainCamera and placed at z -10 so sprites at z 0 sit in front of it; an
        // orthographic size of 16 shows 32 world units vertically.
        GameObject camera = LevelParts.Add("Main Camera", null, true, typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.GetComponent<Camera>().orthographicSize = 16f;
        // Each cursor's tag equals its name, so a lookup by any of these three tags finds the
        // object made here.
        foreach (string tag in new[] { "LevelCard_Cursor", "LevelCard_Cursor_Range_Circle", "LevelCard_Cursor_Tower" })
        {
            LevelParts.Add(tag, null, true, typeof(SpriteRenderer)).tag = tag;
        }

        GameObject grid = LevelParts.Prefab("EditorGrid", typeof(EditorGrid), typeof(BoxCollider2D), typeof(SpriteRenderer));
        grid.GetComponent<BoxCollider2D>().size = new Vector2(200, 200);
        TowersHelper towers = LevelParts.Add("TowersHelper", null, true, typeof(TowersHelper)).GetComponent<TowersHelper>();
        // The same five types drive both the TowersHelper prefab pairs and the buttons further
        // down, so each decoration button has a prefab of the same type.
        BlockType[] decorations = { BlockType.Stone, BlockType.Forbidden, BlockType.Overify, BlockType.TowerCellTop, BlockType.WeaponInMayanFirst };
        // One pair per type, each prefab named after the enum member's ToString text, for example
        // Stone.
        Inspector.Set(towers, "decorations", Array.ConvertAll(decorations, t => new LevelObjectPrefabAndIDPair { type = t, prefab = LevelParts.Prefab(t.ToString(), typeof(SpriteRenderer)) }));

        EditorController editor = LevelParts.Add("EditorController", null, true, typeof(EditorController)).GetComponent<EditorController>();
        Inspector.Set(editor, "_editorGridPrefab", grid);
        Inspector.Set(editor, "_levelBuilderPrefab", LevelParts.Prefab("LevelBuilder", typeof(LevelBuilder2d)));
        Inspector.Set(editor, "_temporaryObjectPrefab", LevelParts.Prefab("PathPoint", typeof(SpriteRenderer)));
        Inspector.Set(editor, "_towersHelper", towers);
        Inspector.Set(editor, "_level", 1);
        Inspector.Set(editor, "_levelSize", new Vector2Int(7, 5));

        Transform canvas = LevelParts.Add("Canvas").transform;
        // The loop variable is copied into number because all four lambdas would otherwise share
        // one i and, once the loop ends, every button would pass 5.
        for (int i = 1; i <= 4; i++)
        {
            int number = i;
            EditorButton("PathButton" + i, canvas, () => editor.PathButtonClicked(number));
        }
        // Here t is a lambda parameter, fresh for each element, so no copy is needed.
        Array.ForEach(decorations, t => EditorButton(t + "Button", canvas, () => editor.ChooseObjectType(t)));
        EditorButton("SaveButton", canvas, editor.Save);
    }

    /// <summary>
    /// Unlike PanelButton, the button gets no Image, only a Button whose click runs the given
    /// action.
    /// </summary>
    private static void EditorButton(string name, Transform parent, UnityEngine.Events.UnityAction click)
    {
        LevelParts.Add(name, parent, true, typeof(Button)).GetComponent<Button>().onClick.AddListener(click);
    }
}
