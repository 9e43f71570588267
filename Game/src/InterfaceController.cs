/*
 * Drives the in-level HUD: it shows gold, lives, wave and level numbers, the selected-tower panel,
 * and the pause, loss, win and endless-mode end screens, and it forwards button presses to an
 * IInterfaceControllerDelegate. SetDelegate must run before any button or drag handler, because
 * those handlers call _delegate directly. Start writes the level number, shows the start-game hint
 * and registers this object on the DragButton of each tower button. A tower is bought by dragging:
 * DraggedButtonStarted previews it, DraggedButtonDropped buys it and DraggedButtonStopped
 * deselects it. SetAvailableTowers supplies the prices that UpdatePricesDictionary writes onto the
 * buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MK.Glow.Legacy;

/// <summary>
/// HUD controller that also acts as the drag-button delegate, so tower-button selection arrives
/// through ButtonSelected and ButtonDeselected, and drag events through the DraggedButton calls.
/// </summary>
public class InterfaceController : MonoBehaviour, IDragButtonsDelegate
{
    [SerializeField]
    private Text _goldText;

    [SerializeField]
    private Text _levelNumberText;

    [SerializeField]
    private Text _livesText;

    [SerializeField]
    private Text _wavesText;

    [SerializeField]
    private NewWavePanelController _newWavePanelController;

    [SerializeField]
    private ScaleInElementsAnimator _starsPanelForEndlessMode;

    [SerializeField]
    private GameObject _buyTowerPanel;

    [SerializeField]
    private Animator _bottomPanelAnimator;

    [SerializeField]
    private Animator _cancelActionPanelAnimator;

    [SerializeField]
    private Animator _speedButtonAnimator;

    [SerializeField]
    private SelectedTowerPanel _currentTowerPanel;

    [SerializeField]
    private GameObject _pausePanel;

    [SerializeField]
    private GameObject _inAppsPanel;

    [SerializeField]
    private GameObject _startGameHint;

    [SerializeField]
    private GameObject _tutorialNode;

    [SerializeField]
    private GameObject _tutorialWorldSpaceHandPrefab;

    [SerializeField]
    private WinGameScreenController _winGameScreen;

    [SerializeField]
    private WinGameScreenController _winGameScreenSurvival;

    [SerializeField]
    private GameObject _looseGameScreen;

    [SerializeField]
    private GameObject _lastLevelScreen;

    [SerializeField]
    private Sprite _enemyIconSimple;

    [SerializeField]
    private Sprite _enemyIconSlow;

    [SerializeField]
    private Sprite _enemyIconFast;

    /// <summary>
    /// Indexed by the value that ChangeSpeed returns, so it needs one sprite for each speed step
    /// the delegate can report.
    /// </summary>
    [SerializeField]
    private Sprite[] _speedButtonsSprites;

    /// <summary>
    /// Slot i pairs with tower i in SetAvailableTowers, and each object needs a DragButton and a
    /// GameButton component.
    /// </summary>
    [SerializeField]
    private GameObject[] _towerButtons;

    /// <summary>
    /// Hidden by PauseButton and shown again by ResumeButton.
    /// </summary>
    [SerializeField]
    private GameObject[] _objectsToHideWhilePause;

    /// <summary>
    /// Hidden by PauseButton, but ResumeButton does not reactivate them.
    /// </summary>
    [SerializeField]
    private GameObject[] _objectsToHideWhilePauseAndDontShowBack;

    [SerializeField]
    private GameObject[] _objectsToHideWhilePopup;

    [SerializeField]
    private Image _popupBackgroundGeneratedImage;

    [SerializeField]
    private Material postprocessMaterial;

    [SerializeField]
    private MKGlow _MKGlow;

    private IInterfaceControllerDelegate _delegate;

    /// <summary>
    /// Maps each tower button to its start price. It stays null until SetAvailableTowers runs.
    /// </summary>
    private Dictionary<GameButton, int> _buttonPricesDictionary;

    private int _currentGold;

    /// <summary>
    /// A value of 0 or less makes UpgradeButton do nothing.
    /// </summary>
    private int _upgradePrice;

    /// <summary>
    /// The wave NextWaveCalled announced last, for the win screen.
    /// </summary>
    private int _waveNumber;

    private Vector2 _screenSize;

    /// <summary>
    /// Set to true when the loss screen or the endless-mode end screen opens.
    /// </summary>
    private bool _gameOver = false;

    private GameObject _tutorialWorldSpaceHand;

    private Color _buttonDefaultColor = new Color(1f, 1f, 1f, 0.65f);

    private Color _buttonSelectedColor = new Color32(107, 199, 69, 165);

    private Color _buttonRedColor = new Color32(214, 65, 31, 165);

    private bool _sellButtonClicked;

    private void Start()
    {
        _levelNumberText.text = LevelsKeeper.Instance.GetCurrentLevelNumber().ToString();
        ShowHintAboutStartGame();
        // Without this registration, drags on the tower buttons would never reach the
        // DraggedButton handlers below.
        foreach (var button in _towerButtons)
            button.GetComponent<DragButton>().Delegate = this;
    }

    private void Update()
    {
    }

    public void ShowHintNumber(int number = 0)
    {
        // Activates only the child at index number and deactivates the rest. For example, 0 shows
        // the first hint, and an index past the last child hides them all.
        for (int i = 0; i < _tutorialNode.transform.childCount; i++)
            _tutorialNode.transform.GetChild(i).gameObject.SetActive(i == number);
    }

    private void ShowHintAboutStartGame()
    {
        _startGameHint.SetActive(true);
    }

    public void HideHintAboutStartGame()
    {
        _startGameHint.SetActive(false);
    }

    public void RemoveHintAboutStartGame()
    {
        // Unlike HideHintAboutStartGame, this destroys the hint object instead of only
        // deactivating it.
        Destroy(_startGameHint);
    }

    private void ShowCurrentTowerPanel(int sellPrice, float damage, float attackDelay, float slowRatio, Vector2 position)
    {
    }

    public void ShowCurrentTowerPanelWithUpgradePrice(Vector2 position, int upgradePrice, int sellPrice, float damage, float attackDelay, float slowRatio)
    {
    }

    public void ShowCurrentTowerPanelWithUpgradePrice(int upgradePrice, int sellPrice, float damage, float attackDelay, float slowRatio)
    {
        // Stores the price before showing the panel, so UpgradeButton checks the same price the
        // panel displays.
        UpdateUpgradeTowerPrice(upgradePrice);
        _currentTowerPanel.Show(damage, attackDelay, sellPrice, upgradePrice);
    }

    public void ShowTowersPanel(bool show)
    {
    }

    public void ShowTowersPanel(Vector2 position)
    {
    }

    public void HideCurrentTowerPanel()
    {
        _currentTowerPanel.Hide();
    }

    public void HighlightTowerButton(int buttonNumber)
    {
    }

    private void SetSellButtonActive(bool active)
    {
    }

    public void BuyTowerButton()
    {
        _delegate.BuySelectedTower();
    }

    public void SelectBuyTowerButton(int type)
    {
        _delegate.PreviewTower(type);
    }

    public void CancelBuildButton()
    {
        _delegate.DeselectTower();
    }

    public void DeselectCurrentTowerButton()
    {
    }

    public void UpgradeButton()
    {
        // Both checks must pass. With a price of 50 and 40 gold nothing happens, and a price of 0
        // also blocks the upgrade.
        if (_upgradePrice > 0 && _delegate.GetGold() >= _upgradePrice)
            _delegate.UpgradeTower();
    }

    public void SellButton()
    {
        _delegate.SellTower();
    }

    public void SpeedButton(Image buttonImage)
    {
        // The index that ChangeSpeed returns picks the sprite, so it must be within the bounds of
        // _speedButtonsSprites.
        buttonImage.sprite = _speedButtonsSprites[_delegate.ChangeSpeed()];
    }

    public void RestartButtonOnPause()
    {
        _delegate.RestartClickedOnPause();
    }

    public void RestartButtonAfterGameOver()
    {
        _delegate.RestartClickedAfterGameOver();
    }

    public void MainMenuButton()
    {
        _delegate.MainMenuClicked();
    }

    public void NextTrackButton()
    {
        // Looks up the MusicPlayer in the scene on each click. The argument gives the step: +1
        // here and -1 for the previous track.
        FindObjectOfType<MusicPlayer>().ChangeTrack(1);
    }

    public void PreviousTrackButton()
    {
        FindObjectOfType<MusicPlayer>().ChangeTrack(-1);
    }

    /// <summary>
    /// Shows the popup background once the paused frame is drawn.
    /// </summary>
    private IEnumerator RecordFrame()
    {
        yield return new WaitForEndOfFrame();
        _popupBackgroundGeneratedImage.gameObject.SetActive(true);
    }

    public void PauseButton()
    {
        _delegate.PauseGame(true);
        // The game is paused before its HUD objects are hidden. The popup background is activated
        // one end-of-frame later by RecordFrame.
        foreach (var hidden in _objectsToHideWhilePause)
            hidden.SetActive(false);
        foreach (var hidden in _objectsToHideWhilePauseAndDontShowBack)
            hidden.SetActive(false);
        _pausePanel.SetActive(true);
        StartCoroutine(RecordFrame());
    }

    public void ResumeButton()
    {
        _delegate.PauseGame(false);
        foreach (var hidden in _objectsToHideWhilePause)
            hidden.SetActive(true);
        _pausePanel.SetActive(false);
        // Also hides the background that RecordFrame showed, so the next pause starts from a
        // hidden image.
        _popupBackgroundGeneratedImage.gameObject.SetActive(false);
    }

    public void ShowInAppsPanel()
    {
        _inAppsPanel.SetActive(true);
    }

    public void CloseInAppsPanel()
    {
        _inAppsPanel.SetActive(false);
    }

    public void NextLevelButton()
    {
        _delegate.NextLevelClicked();
    }

    public void ShowWinScreen(int stars, int level, int waveNumber = 0)
    {
        _winGameScreen.gameObject.SetActive(true);
        // Activates the screen before calling Setup on it.
        _winGameScreen.Setup(stars, level, waveNumber);
    }

    public void ShowLooseScreen(int level, int waveNumber = 0)
    {
        _looseGameScreen.SetActive(true);
        // The loss screen object must carry a LooseGameScreenController.
        _looseGameScreen.GetComponent<LooseGameScreenController>().Setup(level, waveNumber);
    }

    public void SetDelegate(IInterfaceControllerDelegate newDelegate)
    {
        _delegate = newDelegate;
    }

    public void SetGold(int gold)
    {
        _currentGold = gold;
        _goldText.text = gold.ToString();
    }

    public void SetLives(int lives)
    {
        _livesText.text = lives.ToString();
    }

    public void SetTowerOpened(int number)
    {
    }

    private void UpdatePricesDictionary()
    {
        if (_buttonPricesDictionary == null)
            return;
        foreach (var pair in _buttonPricesDictionary)
            pair.Key.GetComponentInChildren<Text>().text = pair.Value.ToString();
    }

    public void UpdateUpgradeTowerPrice(int price)
    {
        _upgradePrice = price;
    }

    public void SetWave(int waveNumber, int maxWaveNumber, int health1, EnemyType type1, int health2, EnemyType type2, bool isEndlessMode = false)
    {
        // The panel takes each enemy type before its health, the reverse of the order in this
        // method's parameters.
        _newWavePanelController.SetEnemies(waveNumber, maxWaveNumber, type1, health1, type2, health2, isEndlessMode);
    }

    public void SetEndlessModeStarsCount(int stars)
    {
        _starsPanelForEndlessMode.Show(stars);
    }

    private Sprite GetEnemyIconByType(EnemyType type)
    {
        return null;
    }

    public void ButtonSelected(int number)
    {
        SelectBuyTowerButton(number);
    }

    public void ButtonDeselected(int number)
    {
        // The button number is ignored, so any deselection cancels the current build.
        CancelBuildButton();
    }

    public void DragMovedTo(Vector2 position)
    {
    }

    public bool DraggedButtonStarted(int number, Vector3 position)
    {
        // Reports the drag start before previewing, then hands the PreviewTower result back to the
        // drag button.
        _delegate.TowerDragStarted(number);
        return _delegate.PreviewTower(number);
    }

    public bool DraggedButtonMoved(int number, Vector3 position)
    {
        // Accepts every move without checking the position.
        return true;
    }

    public bool DraggedButtonDropped(int number, Vector3 position)
    {
        // Success is judged by the gold falling. For example, 100 before and 70 after returns
        // true, while an unchanged 100 returns false.
        var gold = _delegate.GetGold();
        _delegate.BuySelectedTower();
        return _delegate.GetGold() < gold;
    }

    public void DraggedButtonStopped(int number)
    {
        // Ends the drag on the delegate and then clears the previewed tower, whether or not the
        // drop bought it.
        _delegate.TowerDragEnded(number);
        _delegate.DeselectTower();
    }

    public void UpdateUI()
    {
        UpdatePricesDictionary();
    }

    public void RestartAndUnpause()
    {
        // Only closes the pause visuals. It neither unpauses through the delegate nor reshows the
        // objects hidden by PauseButton.
        _pausePanel.SetActive(false);
        _popupBackgroundGeneratedImage.gameObject.SetActive(false);
    }

    public void NextWaveCalled(int waveNumber, string description)
    {
        // Wave 3 displays as "Wave 3". The description parameter is not used.
        _wavesText.text = "Wave " + waveNumber;
        _waveNumber = waveNumber;
    }

    public void ShowStageIncreaseText()
    {
    }

    public void ShowGameOverWindow(int waveNumber)
    {
        _gameOver = true;
        // Pauses the game before the loss screen opens.
        _delegate.PauseGame(true);
        ShowLooseScreen(LevelsKeeper.Instance.GetCurrentLevelNumber(), waveNumber);
    }

    public void SetSelectedTower(TowerController tower)
    {
        // The panel is for a tower on the map, not for one that is only being placed.
        if (tower == null || !tower.IsActivated())
        {
            HideCurrentTowerPanel();
            return;
        }
        // The panel gets the upgrade price, sell price, damage and attack delay. The slow ratio is
        // passed on but not displayed by the called overload.
        ShowCurrentTowerPanelWithUpgradePrice(tower.GetPriceForNextUpgrade(), tower.GetSellPrice(), tower.GetAttackDamage(), tower.GetAttackDelay(), tower.GetSlowRatio());
    }

    public void RestartOnGameOver()
    {
        _delegate.RestartClickedAfterGameOver();
    }

    public void ShowWinWindow(int stars)
    {
        // Uses the wave number that NextWaveCalled stored most recently.
        ShowWinScreen(stars, LevelsKeeper.Instance.GetCurrentLevelNumber(), _waveNumber);
    }

    public void ShowEndlessModeEndGame(int waveNumber)
    {
        _gameOver = true;
        _delegate.PauseGame(true);
        var level = LevelsKeeper.Instance.GetCurrentLevelNumber();
        _winGameScreenSurvival.gameObject.SetActive(true);
        // The star count is derived from the level and the wave that was reached, through
        // Constants.GetStarsCountForEndlessLevel.
        _winGameScreenSurvival.Setup(Constants.GetStarsCountForEndlessLevel(level, waveNumber), level, waveNumber);
    }

    public void SetWavesPanelVisible(bool visible)
    {
        _wavesText.gameObject.SetActive(visible);
    }

    public void SetWavesArray(int[] waves)
    {
    }

    public void SetSpecialAbilityController(SpecialAbilitiesController controller)
    {
    }

    public void SetAvailableTowers(TowerController[] towers)
    {
        // A new dictionary replaces any earlier prices on each call.
        _buttonPricesDictionary = new Dictionary<GameButton, int>();
        // Stops at the shorter array. With five towers and four buttons, only the first four get
        // prices.
        for (int i = 0; i < towers.Length && i < _towerButtons.Length; i++)
            _buttonPricesDictionary[_towerButtons[i].GetComponent<GameButton>()] = towers[i].GetStartPrice();
        UpdatePricesDictionary();
    }

    public Tween RemoveDescriptionPanel()
    {
        // Wraps RemoveHintAboutStartGame as the Tween's callback. The hint is removed by that
        // callback, not by this call.
        return new Tween(this, RemoveHintAboutStartGame);
    }

    public void LastLevelCompleted()
    {
        _lastLevelScreen.SetActive(true);
    }

    /// <summary>
    /// Gives the win window its stars the frame after it opened.
    /// </summary>
    public IEnumerator AnimateStarsInResult(int stars)
    {
        yield return null;
        // Runs Setup again on the normal win screen after waiting one frame.
        _winGameScreen.Setup(stars, LevelsKeeper.Instance.GetCurrentLevelNumber(), _waveNumber);
    }

    public void ActivateStartGameButton()
    {
        // Reactivates the hint through the same path that Start uses.
        ShowHintAboutStartGame();
    }
}
