// Scene "Level1", controls part: HUD buttons, pause and in-app panels, new-wave panel, result windows' stars, the
// lightning ability, the dropped crystal, tutorial panels, music player and a parallax object.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Runs last from Level, after AddTowerParts, and relies on what Level already stored:
    /// Interface, Canvas, Hud, Camera, Abilities, Game, Tutorial and AdMob on parts, plus the
    /// result windows and tutorial panels read back with Inspector.Get.
    /// </summary>
    static partial void AddControlParts(LevelParts parts)
    {
        InterfaceController ui = parts.Interface;
        Transform canvas = parts.Canvas.transform, hud = parts.Hud.transform;
        // The button is made with an empty action first because the real listener needs the Image,
        // which exists only once the button does; both listeners stay registered, and the first
        // does nothing.
        Image speedImage = PanelButton("SpeedButton", hud, () => { }).GetComponent<Image>();
        speedImage.GetComponent<Button>().onClick.AddListener(() => ui.SpeedButton(speedImage));
        // Two sprites, one per speed, in 1x then 2x order.
        Inspector.Set(ui, "_speedButtonsSprites", new[] { new Sprite("speed1x"), new Sprite("speed2x") });
        PanelButton("PauseButton", hud, ui.PauseButton);
        PanelButton("NextTrackButton", hud, ui.NextTrackButton);
        PanelButton("PreviousTrackButton", hud, ui.PreviousTrackButton);
        PanelButton("InAppsButton", hud, ui.ShowInAppsPanel);
        // Panels start inactive; only their buttons and the references on InterfaceController are
        // set here.
        GameObject pause = LevelParts.Add("PausePanel", canvas, false);
        PanelButton("ResumeButton", pause.transform, ui.ResumeButton);
        PanelButton("RestartOnPauseButton", pause.transform, ui.RestartButtonOnPause);
        PanelButton("MainMenuButton", pause.transform, ui.MainMenuButton);
        Inspector.Set(ui, "_pausePanel", pause);
        GameObject inApps = LevelParts.Add("InAppsPanel", canvas, false);
        PanelButton("CloseInAppsButton", inApps.transform, ui.CloseInAppsPanel);
        Inspector.Set(ui, "_inAppsPanel", inApps);
        Inspector.Set(ui, "_popupBackgroundGeneratedImage", LevelParts.Add("PopupBackground", canvas, false, typeof(Image)));
        // The HUD is the only object hidden on pause, and the second list is an empty array rather
        // than null.
        Inspector.Set(ui, "_objectsToHideWhilePause", new[] { parts.Hud });
        Inspector.Set(ui, "_objectsToHideWhilePauseAndDontShowBack", new GameObject[0]);
        Inspector.Set(ui, "_tutorialNode", LevelParts.Add("TutorialHints", canvas));
        // Reads the game-over window Level created with ResultWindow, so this must run after that
        // field is set; the button becomes its child.
        PanelButton("RestartAfterGameOverButton", Inspector.Get<GameObject>(ui, "_looseGameScreen").transform, ui.RestartButtonAfterGameOver);
        // Both win windows get the same three parts; prefixing with win.name keeps child names
        // apart, for example WinWindowNextLevelButton and WinWindowSurvivalNextLevelButton.
        foreach (string window in new[] { "_winGameScreen", "_winGameScreenSurvival" })
        {
            WinGameScreenController win = Inspector.Get<WinGameScreenController>(ui, window);
            PanelButton(win.name + "NextLevelButton", win.transform, ui.NextLevelButton);
            Inspector.Set(win, "_victoryText", LevelParts.Text(win.name + "VictoryText", win.transform, "Victory").gameObject);
            Inspector.Set(win, "_starsPanel", Stars(win.name + "Stars", win.transform));
        }
        Inspector.Set(ui, "_starsPanelForEndlessMode", Stars("EndlessStars", canvas));

        GameObject wave = LevelParts.Add("NewWavePanel", canvas, false, typeof(NewWavePanelController));
        NewWavePanelController wavePanel = wave.GetComponent<NewWavePanelController>();
        Inspector.Set(wavePanel, "_waveText", LevelParts.Text("NewWaveText", wave.transform));
        Inspector.Set(wavePanel, "_enemySprites", new[] { new Sprite("enemyIcon") });
        // Field names are built from the index, so i = 2 sets _block2, _health2Text and _image2;
        // each block is the parent of its health text and image.
        for (int i = 1; i <= 2; i++)
        {
            GameObject block = LevelParts.Add("EnemyBlock" + i, wave.transform);
            Inspector.Set(wavePanel, "_block" + i, block);
            Inspector.Set(wavePanel, "_health" + i + "Text", LevelParts.Text("EnemyHealth" + i + "Text", block.transform));
            Inspector.Set(wavePanel, "_image" + i, LevelParts.Add("EnemyImage" + i, block.transform, true, typeof(Image)));
        }
        Inspector.Set(ui, "_newWavePanelController", wavePanel);

        SpecialAbilitiesController abilities = parts.Abilities;
        // The lightning button carries EventTrigger and DragButton and is the only entry in
        // _skillsButtons; its price text shows the shared constant as a string.
        GameObject lightningButton = LevelParts.Add("LightningButton", hud, true, typeof(EventTrigger), typeof(Image), typeof(GameButton), typeof(DragButton));
        Inspector.Set(abilities, "_skillsButtons", new[] { lightningButton });
        Inspector.Set(abilities, "_lightningPrice", LevelParts.Text("LightningPriceText", lightningButton.transform, Constants.LIGHTNING_ABILITY_PRICE.ToString()).gameObject);
        Inspector.Set(abilities, "_lightningTimerText", LevelParts.Text("LightningTimerText", lightningButton.transform));
        Inspector.Set(abilities, "_crystalsCounterText", LevelParts.Text("CrystalsText", hud));
        // Created at the scene root and inactive, so it is not under the canvas.
        Inspector.Set(abilities, "_lightningCursour", LevelParts.Add("LightningCursor", null, false, typeof(SpriteRenderer)));
        Inspector.Set(abilities, "_moveByDragCamera", parts.Camera);
        GameObject lightning = LevelParts.Prefab("AbilityLightning", typeof(LineRenderer), typeof(Lightning));
        // FromSky is set only on this prefab; the tower lightning in AddTowerParts is a separate
        // prefab given JumpDistance instead.
        Inspector.Set(lightning.GetComponent<Lightning>(), "FromSky", true);
        Inspector.Set(abilities, "_lightningPrefab", lightning);
        GameObject crystal = LevelParts.Prefab("Crystal", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(DropItemController), typeof(MoveUpAndDown));
        crystal.GetComponent<CircleCollider2D>().radius = 1f;
        Inspector.Set(crystal.GetComponent<MoveUpAndDown>(), "_acceleration", 0.5f);
        Inspector.Set(abilities, "_itemPrefabToDrop", crystal);

        // Adds the controller to each panel Level stored in _tutorials (two panels), so it goes
        // onto objects that already exist.
        foreach (GameObject panel in Inspector.Get<GameObject[]>(parts.Game, "_tutorials"))
        {
            TutorialCanvasController tutorial = panel.AddComponent<TutorialCanvasController>();
            Inspector.Set(tutorial, "_tapToContinueText", LevelParts.Text(panel.name + "TapToContinue", panel.transform, "Tap to continue").gameObject);
        }
        // Eight inactive panels, indices 0 to 7, named TutorialStatePanel0 to TutorialStatePanel7.
        Inspector.Set(parts.Tutorial, "_statePanels", Enumerable.Range(0, 8).Select(i => LevelParts.Add("TutorialStatePanel" + i, canvas, false)).ToArray());
        Inspector.Set(parts.Tutorial, "_waveCompletedPopup", LevelParts.Add("TutorialCompletedPopup", canvas, false, typeof(PopAnimation)));
        Inspector.Set(parts.Tutorial, "_restartPopup", LevelParts.Add("TutorialRestartPopup", canvas, false, typeof(PopAnimation)));

        GameObject music = LevelParts.Add("MusicPlayer", null, true, typeof(AudioSource), typeof(MusicPlayer));
        Inspector.Set(music.GetComponent<MusicPlayer>(), "_backgroundMusic", new[] { new AudioClip("track1"), new AudioClip("track2"), new AudioClip("track3") });
        GameObject parallax = LevelParts.Add("ParallaxClouds", null, true, typeof(SpriteRenderer), typeof(ParallaxObject));
        Inspector.Set(parallax.GetComponent<ParallaxObject>(), "_parallaxFactor", 0.5f);
        // These components were added to the camera in Level, so GetComponent finds them here.
        Inspector.Set(parts.Camera.GetComponent<MoveByDrag>(), "speed", 1f);
        Inspector.Set(parts.Camera.GetComponent<CameraShaker>(), "_movableCamera", true);
        Inspector.Set(parts.AdMob, "_adId", "EndGameScreen");
    }

    /// <summary>
    /// Builds a ScaleInElementsAnimator whose elements are four star texts, all switched off.
    /// </summary>
    private static ScaleInElementsAnimator Stars(string name, Transform parent)
    {
        ScaleInElementsAnimator stars = LevelParts.Add(name, parent, true, typeof(ScaleInElementsAnimator)).GetComponent<ScaleInElementsAnimator>();
        // Range(1, 4) yields 1 to 4, so four stars named like WinWindowStarsStar1 to
        // WinWindowStarsStar4.
        Inspector.Set(stars, "_elements", Enumerable.Range(1, 4).Select(i => LevelParts.Text(name + "Star" + i, stars.transform, "*").gameObject).ToArray());
        // Text objects are created active by default, so the stars are read back from _elements
        // and deactivated one by one.
        Array.ForEach(Inspector.Get<GameObject[]>(stars, "_elements"), s => s.SetActive(false));
        return stars;
    }
}
