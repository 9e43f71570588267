// Scene "MainMenu": MainMenuController with its panels, buttons and texts, the Purchaser, and the select-level panel.
using System;
using System.IO;
using System.Linq;
using BraraRel.Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the main menu: MainMenuController and Purchaser objects, the main panel's buttons and
    /// texts, a language-switched logo, and inactive select-level, iOS and error panels.
    /// </summary>
    [Scene(Landetor.Code.Shared.Constants.Scenes.MenuScene)]
    private static void MainMenu()
    {
        LevelParts.Add("Main Camera", null, true, typeof(Camera)).tag = "MainCamera";
        MainMenuController menu = LevelParts.Add("MainMenu").AddComponent<MainMenuController>();
        Purchaser purchaser = LevelParts.Add("Purchaser").AddComponent<Purchaser>();
        Transform canvas = LevelParts.Add("Canvas").transform;
        Transform main = LevelParts.Add("MainMenuPanel", canvas).transform;
        Inspector.Set(menu, "_mainMenuPanel", main.gameObject);
        // MenuButton returns the button object, which is stored on the controller where it needs
        // it; the third argument is the localization key for the button's label.
        Inspector.Set(menu, "_normalModeButton", MenuButton("StartButton", main, "play", menu.StartButton));
        Inspector.Set(menu, "_endlessModeButtonUnlocked", MenuButton("SurvivalButton", main, "survival", menu.SurvivalButton));
        Inspector.Set(menu, "_endlessModeButtonLocked", MenuButton("SurvivalButtonLocked", main, "survival_locked", menu.SurvivalButtonLocked));
        GameObject noAds = MenuButton("NoAdsButton", main, "no_ads", menu.NoAdsClicked);
        Inspector.Set(menu, "_noAdButton", noAds);
        Inspector.Set(menu, "_noAdPriceText", LevelParts.Text("NoAdsPriceText", noAds.transform));
        // A null key leaves the button without a text child.
        MenuButton("RestoreButton", main, null, purchaser.RestorePurchases);
        MenuButton("RateUsButton", main, "rate_us", menu.RateUsButton);
        MenuButton("ShareButton", main, "share", menu.ShareButton);
        Inspector.Set(menu, "_vkButton", MenuButton("VKButton", main, null, menu.VKButtonClicked));
        Inspector.Set(menu, "_facebookButton", MenuButton("InstagramButton", main, null, menu.InstagramButtonClicked));
        MenuButton("SoundtracksButton", main, null, menu.SoundtracksClicked);
        MenuButton("MiniTDButton", main, null, menu.MiniTDLinkClicked);
        MenuButton("MiniTD2Button", main, null, menu.MiniTD2LinkClicked);
        MenuButton("SkyTDButton", main, null, menu.SkyTDLinkClicked);
        Inspector.Set(menu, "_starsText", LevelParts.Text("StarsText", main));
        Inspector.Set(menu, "_skullsText", LevelParts.Text("SkullsText", main));
        Inspector.Set(menu, "_versionText", LevelParts.Text("VersionText", main));
        // LogoEnglish is the default object, set as _main.
        LocalizeObjectsSwitcher logo = LevelParts.Add("Logo", main).AddComponent<LocalizeObjectsSwitcher>();
        Inspector.Set(logo, "_main", LevelParts.Text("LogoEnglish", logo.transform, "Logo").gameObject);
        GameObject russian = LevelParts.Text("LogoRussian", logo.transform, "Логотип").gameObject;
        // All three pairs point at the one Russian text object, so Russian, Ukrainian and
        // Belarusian show the same logo.
        Inspector.Set(logo, "_pairs", new[] { SystemLanguage.Russian, SystemLanguage.Ukrainian, SystemLanguage.Belarusian }.Select(l => new LanguageObjectPair { Language = l, Object = russian }).ToArray());

        // Starts inactive and holds a localized title and the block of level buttons.
        GameObject select = LevelParts.Add("SelectLevelPanel", canvas, false);
        Inspector.Set(menu, "_selectLevelPanel", select);
        MenuLocalized("SelectLevelTitle", select.transform, "select_level");
        LevelButtons(select.transform);
        Inspector.Set(menu, "_iOSPanel", LevelParts.Add("iOSPanel", canvas, false));
        GameObject error = LevelParts.Add("ErrorPanel", canvas, false);
        Inspector.Set(menu, "_errorPanel", error);
        // The error panel's only button calls DeactivateErrorPanel.
        MenuButton("ErrorOkButton", error.transform, null, menu.DeactivateErrorPanel);
    }

    /// <summary>The block of level buttons (one per shipped level) and its button prefab: number, three stars, a flag.</summary>
    private static void LevelButtons(Transform parent)
    {
        GameObject prefab = LevelParts.Prefab("LevelButton", typeof(Image), typeof(Button), typeof(LevelButtonController), typeof(ClickSound));
        // ClickSound gets both a normal and a fail clip.
        Inspector.Set(prefab.GetComponent<ClickSound>(), "_sound", new AudioClip("click"));
        Inspector.Set(prefab.GetComponent<ClickSound>(), "_soundFail", new AudioClip("clickFail"));
        LevelButtonController button = prefab.GetComponent<LevelButtonController>();
        Inspector.Set(button, "_numberText", LevelParts.Text("Number", prefab.transform));
        // Grey for unearned stars, gold for earned ones and light green for the selected button.
        Inspector.Set(button, "_defaultStarColor", new Color(0.5f, 0.5f, 0.5f));
        Inspector.Set(button, "_fullStarColor", new Color(1f, 0.85f, 0f));
        Inspector.Set(button, "_selectedColor", new Color(0.5f, 1f, 0.5f));
        Transform stars = LevelParts.Add("Stars", prefab.transform).transform;
        // Three star images, unlike the four-star result panels of the level scene.
        for (int i = 1; i <= 3; i++)
        {
            LevelParts.Add("Star" + i, stars, true, typeof(Image));
        }
        // The flag text is created and then switched off.
        LevelParts.Text("Flag", prefab.transform).gameObject.SetActive(false);
        LevelButtonsBlockController block = LevelParts.Add("LevelButtons", parent).AddComponent<LevelButtonsBlockController>();
        Inspector.Set(block, "_buttonPrefab", prefab);
        // The count is the number of files matching MyLevel*.xml in the Levels folder under the
        // application base directory; with MyLevel1.xml to MyLevel12.xml it is 12, and any other
        // name starting MyLevel and ending .xml counts too. A missing folder makes
        // Directory.GetFiles throw.
        Inspector.Set(block, "_buttonsCount", Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Levels"), "MyLevel*.xml").Length);
    }

    /// <summary>
    /// Button with an Image and a click listener, plus a localized label only when key is not null.
    /// </summary>
    private static GameObject MenuButton(string name, Transform parent, string key, UnityAction onClick)
    {
        GameObject go = LevelParts.Add(name, parent, true, typeof(Image), typeof(Button));
        go.GetComponent<Button>().onClick.AddListener(onClick);
        if (key != null)
        {
            MenuLocalized(name + "Text", go.transform, key);
        }
        return go;
    }

    private static void MenuLocalized(string name, Transform parent, string key)
    {
        // The text is created empty; Localize holds the key that selects its string.
        LevelParts.Text(name, parent).gameObject.AddComponent<Localize>().localizationKey = key;
    }
}
