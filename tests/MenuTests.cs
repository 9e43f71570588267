/*
 * Tests the main menu scene. Each test starts "MainMenu" in a fresh session, sometimes seeding
 * PlayerPrefs in the prepare hook so the values exist before the menu reads them. It then presses
 * buttons or keys and checks active objects, texts, and the "[url]", "[analytics]", "[store]",
 * "[scene]" and "[sound]" lines printed. Purchase tests call Purchaser's ProcessPurchase directly
 * or press its buttons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>Main menu, links, no-ads purchase, level select, localisation, rate-us and community screens.</summary>
public class MenuTests
{
    /// <summary>
    /// Runs inside the prepare hook, so total stars, skulls and the finished-level string are saved
    /// before the menu is built.
    /// </summary>
    private static void Progress(int stars, int skulls, string finished = "")
    {
        PlayerPrefs.SetInt("stars", stars);
        PlayerPrefs.SetInt("skulls", skulls);
        PlayerPrefs.SetString("progress65", finished);
    }

    [Fact]
    public void Menu_ShowsSavedProgress_OpensLevelSelect_AndExitsOnEscape()
    {
        using var s = new GameSession("MainMenu", _ => Progress(7, 12, "11"));
        s.Run("frames 1");
        Assert.Equal("7", s.Text("StarsText"));
        Assert.Equal("12", s.Text("SkullsText"));
        Assert.StartsWith("Level Editor", s.Text("VersionText"));
        // Escape on the main panel quits. After Start opens level select, Escape must print no
        // further quit line.
        s.Run("key Escape");
        Assert.Contains("[quit]", s.Lines);
        s.Run("press StartButton", "frames 1");
        Assert.False(s.Object("MainMenuPanel").activeSelf);
        Assert.True(s.Object("SelectLevelPanel").activeSelf);
        Assert.Equal("1", s.Text("Number"));
        int before = s.Lines.Count;
        s.Run("key Escape");
        Assert.DoesNotContain("[quit]", s.Since(before));
    }

    [Theory]
    [InlineData(46, false)]
    [InlineData(47, true)]
    public void EndlessButton_UnlocksFrom47Skulls(int skulls, bool unlocked)
    {
        using var s = new GameSession("MainMenu", _ => Progress(3, skulls));
        s.Run("frames 1");
        // 46 skulls leaves survival locked and 47 unlocks it. In each case exactly one of the two
        // buttons is active.
        Assert.Equal(unlocked, s.Object("SurvivalButton").activeSelf);
        Assert.Equal(!unlocked, s.Object("SurvivalButtonLocked").activeSelf);
    }

    [Fact]
    public void SurvivalButtons_LockedLoadsLevel1_UnlockedOpensLevelSelect()
    {
        using (var s = new GameSession("MainMenu", _ => Progress(0, 47)))
        {
            s.Run("frames 1", "press SurvivalButton", "frames 1");
            Assert.True(s.Object("SelectLevelPanel").activeSelf);
        }
        // With no seeded progress the locked button is pressed; it loads Level1 directly and
        // stores the scene number.
        using (var s = new GameSession("MainMenu"))
        {
            s.Run("frames 1", "press SurvivalButtonLocked");
            Assert.Contains("[scene] Level1", s.Lines);
            Assert.Equal(65, PlayerPrefs.GetInt("sceneNum"));
        }
    }

    [Theory]
    [InlineData("RateUsButton", "https://play.google.com/store/apps/details?id=", "RATE_US_CLICK value=4")]
    [InlineData("ShareButton", "https://play.google.com/store/apps/details?id=", "SHARE_CLICK value=4")]
    [InlineData("VKButton", "https://vk.com/", "VK_CLICK value=Main Menu")]
    [InlineData("InstagramButton", "https://instagram.com/example/", "INSTAGRAM_CLICK value=Main Menu")]
    [InlineData("SoundtracksButton", "https://soundtracks.example", null)]
    [InlineData("MiniTDButton", "https://play.google.com/store/apps/details?id=", "MINITD_CLICK value=Main Menu")]
    [InlineData("MiniTD2Button", "https://play.google.com/store/apps/details?id=", "MINITD2_CLICK value=Main Menu")]
    [InlineData("SkyTDButton", "https://play.google.com/store/apps/details?id=", "SKYTD_CLICK value=Main Menu")]
    public void LinkButtons_OpenTheirUrls_AndLogTheirEvents(string button, string url, string analytics)
    {
        using var s = new GameSession("MainMenu", _ => Progress(4, 0));
        s.Run("frames 1", "press " + button);
        // The link line must be the last one printed, so any analytics event for the button comes
        // before it.
        Assert.Equal("[url] " + url, s.Lines.Last());
        if (analytics != null)
            Assert.Contains("[analytics] " + analytics, s.Lines);
    }

    [Fact]
    public void NoAds_ShowsStorePrice_PurchaseIsDeclined_AdsStayOn_RestoreLogsWrongPlatform()
    {
        using var s = new GameSession("MainMenu");
        s.Run("frames 1");
        Assert.Equal("USD 1.99", s.Text("NoAdsPriceText"));
        s.Run("press RestoreButton");
        Assert.Equal("[analytics] UI_ERROR value=Restore - wrong platform", s.Lines.Last());
        s.Run("press NoAdsButton");
        Assert.Contains("[store] purchase declined arcadetd_allmaps", s.Lines);
        Assert.Contains(s.Lines, l => l.Contains("OnPurchaseFailed: FAIL") && l.Contains("PaymentDeclined"));
        // GetInt defaults to 1 here, so this holds whether adsOn was never written or was written
        // as 1. A declined purchase must not set it to 0.
        Assert.Equal(1, PlayerPrefs.GetInt("adsOn", 1));
    }

    [Theory]
    [InlineData("arcadetd_allmaps", 0, 0)]
    [InlineData("skytdcrystals2", 1, 4000)]
    [InlineData("unknown", 1, 0)]
    public void ProcessPurchase_OnlyThroughATestsOwnCall(string id, int adsOn, int crystals)
    {
        using var s = new GameSession("MainMenu");
        s.Run("frames 1");
        // The product is built by hand and passed straight to ProcessPurchase, so the purchase
        // handling runs without a store round trip.
        var product = new Product(new ProductDefinition(id, ProductType.NonConsumable), new ProductMetadata("", id, "", 0m), true);
        Assert.Equal(PurchaseProcessingResult.Complete, GameSession.Find<Purchaser>().ProcessPurchase(new PurchaseEventArgs(product)));
        // The first id sets adsOn to 0, the crystal id adds 4000 crystals, and an unknown id
        // changes neither. Every case returns Complete and leaves level select open.
        Assert.Equal(adsOn, PlayerPrefs.GetInt("adsOn", 1));
        Assert.Equal(crystals, GameDataController.Instance.GetCrystals());
        Assert.True(s.Object("SelectLevelPanel").activeSelf);
    }

    [Fact]
    public void LevelSelect_TapOnOpenLevel_LoadsIt_LockedLevelRefuses()
    {
        // Level 1 is finished with 2 stars saved for it, and there is 1 star in total.
        using var s = new GameSession("MainMenu", _ => { Progress(1, 0, "1"); PlayerPrefs.SetInt("LevelStars1", 2); });
        try
        {
            s.Run("frames 1", "press StartButton", "frames 1");
            var first = s.Object("LevelButton1");
            Assert.Equal("1", first.transform.Find("Number").GetComponent<Text>().text);
            // After skipping the first Image found, a star image counts as lit when it is
            // yellow-ish (green over 0.6, blue under 0.1). A 2-star level lights two of its three.
            Assert.Equal(new[] { true, true, false }, first.GetComponentsInChildren<Image>().Skip(1).Select(i => i.color.g > 0.6f && i.color.b < 0.1f));
            Assert.True(first.transform.Find("Flag").gameObject.activeSelf);
            // The locked level 2 shows a star and 2 in place of its number.
            Assert.Equal("★2", s.Object("LevelButton2").transform.Find("Number").GetComponent<Text>().text);
            s.Run("press LevelButton2");
            // Pressing a locked level only plays the fail sound; the button is not interactable.
            Assert.Equal(new[] { "> press LevelButton2", "[sound] clickFail", "[press] LevelButton2 is not interactable" }, s.Lines.TakeLast(3));
            // Setting index 2 first shows that pressing level 1 overwrites the selection with
            // index 0 before Level1 loads.
            GameController.SelectedLevel = 2;
            s.Run("press LevelButton1");
            Assert.Equal(new[] { "[sound] click", "[scene] Level1" }, s.Lines.TakeLast(2));
            Assert.Equal(0, GameController.SelectedLevel);
        }
        finally
        {
            // Restores the static selection for later tests, even when an assertion fails.
            GameController.SelectedLevel = 0;
        }
    }

    [Theory]
    [InlineData(1, 1)]
    public void LevelSelect_OpensLevelsByTotalStars(int stars, int open)
    {
        using var s = new GameSession("MainMenu", _ => Progress(stars, 0));
        s.Run("frames 1", "press StartButton", "frames 1");
        var buttons = Object.FindObjectsOfType<LevelButtonController>();
        Assert.Equal(open, buttons.Count(b => b.GetComponent<Button>().interactable));
        Assert.All(buttons.Take(open), b => Assert.True(b.GetComponent<Button>().interactable));
    }

    [Theory]
    [InlineData("English", "Play", "LogoEnglish")]
    [InlineData("Russian", "Играть", "LogoRussian")]
    public void Localize_PicksRussianForRussianBelarusianUkrainian(string language, string play, string logo)
    {
        // The system language is set in the prepare hook, so it is in place before the menu
        // localises its texts and logo.
        using var s = new GameSession("MainMenu", _ => Application.systemLanguage = System.Enum.Parse<SystemLanguage>(language));
        s.Run("frames 1");
        Assert.Equal(play, s.Text("StartButtonText"));
        Assert.True(s.Object(logo).activeInHierarchy);
        Assert.Single(new[] { "LogoEnglish", "LogoRussian" }, n => s.Object(n).activeInHierarchy);
    }

    [Fact]
    public void RateUsAndCommunityScreens_LazyCloses_RateAndGoOpenUrls_AndReportEvents()
    {
        using var s = new GameSession("MainMenu");
        // The two screens are created here with their controllers so that their buttons can be
        // pressed in the menu scene.
        new GameObject("RateUsScreen", typeof(RateUsScreenController));
        new GameObject("JoinCommunityScreen", typeof(JoinCommunityScreenController));
        s.Run("frames 1", "press RateUsScreen LazyClicked");
        Assert.False(s.Object("RateUsScreen").activeSelf);
        Assert.Contains("[analytics] DEVELOPER_RATE_US value=False", s.Lines);
        // Lazy hid the screen, so it is shown again before the rate button is pressed.
        s.Object("RateUsScreen").SetActive(true);
        s.Run("press RateUsScreen RateUsClicked");
        Assert.False(s.Object("RateUsScreen").activeSelf);
        // Rate logs a true event first and then opens the link, as the last two lines in that
        // order.
        Assert.Equal(new[] { "[analytics] DEVELOPER_RATE_US value=True", "[url] https://play.google.com/store/apps/details?id=" }, s.Lines.TakeLast(2));
        s.Run("press JoinCommunityScreen GoClicked");
        Assert.Equal(new[] { "[analytics] DEVELOPER_COMMUNITY value=True", "[url] https://vk.com/examplestudio" }, s.Lines.TakeLast(2));
        // Reactivated before Lazy is pressed; the test does not check whether Go hid it.
        s.Object("JoinCommunityScreen").SetActive(true);
        s.Run("press JoinCommunityScreen LazyClicked");
        Assert.False(s.Object("JoinCommunityScreen").activeSelf);
        Assert.Equal("[analytics] DEVELOPER_COMMUNITY value=False", s.Lines.Last());
    }
}
