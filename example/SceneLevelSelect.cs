// Scene "LevelSelect": the level buttons block (LevelButtonsBlockController) with its button prefab (LevelButtonController).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    [Scene(Landetor.Code.Shared.Constants.Scenes.LevelSelectScene)]
    private static void LevelSelect()
    {
        LevelParts.Add("Main Camera", null, true, typeof(Camera)).tag = "MainCamera";
        Transform panel = LevelParts.Add("SelectLevelPanel", LevelParts.Add("Canvas").transform).transform;
        MenuLocalized("SelectLevelTitle", panel, "select_level");
        LevelButtons(panel);
    }

    /// <summary>The block of level buttons (one per shipped level) and its button prefab: number, three stars, a flag.</summary>
    private static void LevelButtons(Transform parent)
    {
        GameObject prefab = LevelParts.Prefab("LevelButton", typeof(Image), typeof(Button), typeof(LevelButtonController));
        LevelButtonController button = prefab.GetComponent<LevelButtonController>();
        Inspector.Set(button, "_numberText", LevelParts.Text("Number", prefab.transform));
        Inspector.Set(button, "_defaultStarColor", new Color(0.5f, 0.5f, 0.5f));
        Inspector.Set(button, "_fullStarColor", new Color(1f, 0.85f, 0f));
        Inspector.Set(button, "_selectedColor", new Color(0.5f, 1f, 0.5f));
        Transform stars = LevelParts.Add("Stars", prefab.transform).transform;
        for (int i = 1; i <= 3; i++)
        {
            LevelParts.Add("Star" + i, stars, true, typeof(Image));
        }
        LevelParts.Text("Flag", prefab.transform).gameObject.SetActive(false);
        LevelButtonsBlockController block = LevelParts.Add("LevelButtons", parent).AddComponent<LevelButtonsBlockController>();
        Inspector.Set(block, "_buttonPrefab", prefab);
        Inspector.Set(block, "_buttonsCount", Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Levels"), "MyLevel*.xml").Length);
    }
}
