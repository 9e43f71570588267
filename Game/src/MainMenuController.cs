/*
 * Drives the main menu. It reads saved progress from PlayerPrefs to set up the mode buttons and
 * counters, switches from the menu panel to level selection, and sends link and share buttons to
 * outside pages with an analytics event. It registers itself with the scene's Purchaser, which
 * calls back when the store is ready, to show the price, and when a purchase step ends, to open
 * level selection. Start must find the Purchaser first, since later steps rely on it.
 */
using System;
using BraraRel.Localization;
using Landetor.Code.Shared.Constants;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour, IPurchaserDelegate
{
    /// <summary>
    /// Page of the level selection list, restored from the saved lastPage value whenever level
    /// selection opens.
    /// </summary>
    public static int s_LevelSelectPage;

    public static bool s_ShouldOpenLevelSelect;

    [SerializeField]
    private GameObject _mainMenuPanel;

    [SerializeField]
    private GameObject _selectLevelPanel;

    [SerializeField]
    private GameObject _iOSPanel;

    [SerializeField]
    private Text _noAdPriceText;

    [SerializeField]
    private Button _noAdButton;

    [SerializeField]
    private GameObject _vkButton;

    [SerializeField]
    private GameObject _facebookButton;

    [SerializeField]
    private GameObject _normalModeButton;

    [SerializeField]
    private GameObject _endlessModeButtonLocked;

    [SerializeField]
    private GameObject _endlessModeButtonUnlocked;

    [SerializeField]
    private GameObject _errorPanel;

    [SerializeField]
    private Text _starsText;

    [SerializeField]
    private Text _skullsText;

    [SerializeField]
    private Text _versionText;

    private Purchaser _purchaser;

    private bool _isAdShowed;

    private void FindPurchaser()
    {
        this._purchaser = UnityEngine.Object.FindObjectOfType<Purchaser>();
        if (this._purchaser == null)
        {
            throw new MissingFieldException("MainMenuController need Purchaser to work");
        }
    }

    private void Start()
    {
        this.FindPurchaser();
        // If the store is already initialized, this calls PurchaserInitializingComplete at once,
        // which fills the price text.
        this._purchaser.SetDelegate(this);
        this.SetupPage();
        // Level selection opens when the current mode is not 0, or when asked to open and the
        // saved progress string has '1' at index current scene minus one; for scene 3 that is its
        // third character.
        if ((MainMenuController.s_ShouldOpenLevelSelect && PlayerPrefs.GetString("progress65").Substring(GameController.s_CurrentScene - 1, 1) == "1") || GameController.s_CurrentMode != 0)
        {
            this.OpenSelectLevelMenu(0);
        }
        if (!PlayerPrefs.HasKey("lang"))
        {
            // Stores the first two letters of the system language name once, for example En for
            // English.
            PlayerPrefs.SetString("lang", Application.systemLanguage.ToString().Substring(0, 2));
        }
        this._starsText.text = PlayerPrefs.GetInt("stars").ToString();
        this._skullsText.text = PlayerPrefs.GetInt("skulls").ToString();
        this._versionText.text = "Level Editor v29+ (20190529.14)";
    }

    private void Update()
    {
        // Escape, which the Android back button also sends, exits only from the main panel, not
        // from level selection.
        if (Input.GetKeyDown(KeyCode.Escape) && this._mainMenuPanel.activeSelf)
        {
            AndroidKeyboardListener.OnExitAppClick();
        }
    }

    private void SetupPage()
    {
        int starsCount = PlayerPrefs.GetInt("stars");
        int skullsCount = PlayerPrefs.GetInt("skulls");
        // 196 stars or more lock the normal mode button; 47 skulls or more show the unlocked
        // endless button and hide the locked one, and fewer do the reverse.
        if (starsCount > 195)
        {
            this._normalModeButton.GetComponent<Button>().interactable = false;
            this._normalModeButton.GetComponentInChildren<Text>().text = "Normal - Completed";
        }
        if (skullsCount >= 47)
        {
            this._endlessModeButtonUnlocked.SetActive(true);
            this._endlessModeButtonLocked.SetActive(false);
        }
        else
        {
            this._endlessModeButtonUnlocked.SetActive(false);
            this._endlessModeButtonLocked.SetActive(true);
        }
    }

    public void StartButton()
    {
        this.OpenSelectLevelMenu(0);
    }

    public void SurvivalButton()
    {
        this.OpenSelectLevelMenu(0);
    }

    public void SurvivalButtonLocked()
    {
        // Saves a message flag and scene number 65 in PlayerPrefs before loading the game scene.
        PlayerPrefs.SetInt("showMessage", 1);
        PlayerPrefs.SetInt("sceneNum", 65);
        SceneManager.LoadScene(Scenes.GameScene);
    }

    public void DeactivateErrorPanel()
    {
        this._errorPanel.SetActive(false);
    }

    private void OpenSelectLevelMenu(int mode)
    {
        // Hides the menu panel, shows level selection and restores the page saved under lastPage,
        // 0 if none was saved.
        this._mainMenuPanel.SetActive(false);
        this._selectLevelPanel.SetActive(true);
        MainMenuController.s_LevelSelectPage = PlayerPrefs.GetInt("lastPage");
    }

    public void ShareButton()
    {
        AnalyticsHelper.ShareClicked(PlayerPrefs.GetInt("stars"));
        AndroidKeyboardListener.ShareContent("https://play.google.com/store/apps/details?id=");
    }

    public void RateUsButton()
    {
        AnalyticsHelper.RateUsClicked(PlayerPrefs.GetInt("stars"));
        Application.OpenURL("https://play.google.com/store/apps/details?id=");
    }

    public void MiniTDLinkClicked()
    {
        AnalyticsManager.Instance.LogCustomEvent("MINITD_CLICK", "Main Menu");
        Application.OpenURL("https://play.google.com/store/apps/details?id=");
    }

    public void MiniTD2LinkClicked()
    {
        AnalyticsManager.Instance.LogCustomEvent("MINITD2_CLICK", "Main Menu");
        Application.OpenURL("https://play.google.com/store/apps/details?id=");
    }

    public void SkyTDLinkClicked()
    {
        AnalyticsManager.Instance.LogCustomEvent("SKYTD_CLICK", "Main Menu");
        Application.OpenURL("https://play.google.com/store/apps/details?id=");
    }

    public void NoAdsClicked()
    {
        // A tap before the store is ready does nothing; the purchase starts only once
        // IsInitialized is true.
        if (this._purchaser.IsInitialized())
        {
            this._purchaser.BuyNonConsumable();
        }
    }

    public void iOSBuyNoAdsClicked()
    {
        this.OpenSelectLevelMenu(0);
    }

    public void iOSRestoreNoAdsClicked()
    {
        this.OpenSelectLevelMenu(0);
    }

    public void iOSBackClicked()
    {
        this.OpenSelectLevelMenu(0);
    }

    /// <summary>
    /// Called by the Purchaser after a purchase or restore step, taking the player to level
    /// selection.
    /// </summary>
    public void PurchasingComplete()
    {
        this.OpenSelectLevelMenu(0);
    }

    public void PurchaserInitializingComplete()
    {
        // Called by the Purchaser once the store is ready; before that the price text keeps
        // whatever it had.
        this._noAdPriceText.text = this._purchaser.GetNoAdPrice();
    }

    public void VKButtonClicked()
    {
        AnalyticsHelper.VKButtonClicked();
        Application.OpenURL("https://vk.com/");
    }

    public void InstagramButtonClicked()
    {
        AnalyticsHelper.InstagramButtonClicked();
        Application.OpenURL("https://instagram.com/example/");
    }

    public void SoundtracksClicked()
    {
        Application.OpenURL("https://soundtracks.example");
    }
}
