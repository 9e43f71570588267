using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MK.Glow.Legacy;

/// <summary>
/// HUD controller that also acts as the drag-button delegate, so tower-button selection and drag
/// events arrive through ButtonSelected, ButtonDeselected and DragMovedTo.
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
    private Sprite _enemyIconSimple;

    [SerializeField]
    private Sprite _enemyIconSlow;

    [SerializeField]
    private Sprite _enemyIconFast;

    [SerializeField]
    private Sprite[] _speedButtonsSprites;

    [SerializeField]
    private GameObject[] _towerButtons;

    [SerializeField]
    private GameObject[] _objectsToHideWhilePause;

    /// <summary>
    /// Objects hidden on pause that resume does not re-enable, unlike _objectsToHideWhilePause.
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
    /// Price per game button; buttons have no entry until the dictionary is filled.
    /// </summary>
    private Dictionary<GameButton, int> _buttonPricesDictionary;

    /// <summary>
    /// Last gold value passed to SetGold, kept so button prices can be compared against it.
    /// </summary>
    private int _currentGold;

    private int _upgradePrice;

    private Vector2 _screenSize;

    /// <summary>
    /// Starts false for each new controller instance.
    /// </summary>
    private bool _gameOver = false;

    /// <summary>
    /// Runtime instance of _tutorialWorldSpaceHandPrefab; it is null until one is created.
    /// </summary>
    private GameObject _tutorialWorldSpaceHand;

    /// <summary>
    /// Opaque white tint at 65% alpha; Color takes channels in the 0 to 1 range, unlike the Color32
    /// values below.
    /// </summary>
    private Color _buttonDefaultColor = new Color(1f, 1f, 1f, 0.65f);

    /// <summary>
    /// Color32 channels run 0 to 255, so alpha 165 is 165/255 ≈ 0.65, the same opacity as the
    /// default color; only the hue changes when a button is selected.
    /// </summary>
    private Color _buttonSelectedColor = new Color32(107, 199, 69, 165);

    /// <summary>
    /// Also alpha 165 (≈ 0.65), so the red state matches the default and selected states in
    /// opacity.
    /// </summary>
    private Color _buttonRedColor = new Color32(214, 65, 31, 165);

    private bool _sellButtonClicked;

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// number defaults to 0, the first hint.
    /// </summary>
    public void ShowHintNumber(int number = 0)
    {
    }

    private void ShowHintAboutStartGame()
    {
    }

    public void HideHintAboutStartGame()
    {
    }

    public void RemoveHintAboutStartGame()
    {
    }

    private void ShowCurrentTowerPanel(int sellPrice, float damage, float attackDelay, float slowRatio, Vector2 position)
    {
    }

    public void ShowCurrentTowerPanelWithUpgradePrice(Vector2 position, int upgradePrice, int sellPrice, float damage, float attackDelay, float slowRatio)
    {
    }

    public void ShowCurrentTowerPanelWithUpgradePrice(int upgradePrice, int sellPrice, float damage, float attackDelay, float slowRatio)
    {
    }

    public void ShowTowersPanel(bool show)
    {
    }

    public void ShowTowersPanel(Vector2 position)
    {
    }

    public void HideCurrentTowerPanel()
    {
    }

    public void HighlightTowerButton(int buttonNumber)
    {
    }

    private void SetSellButtonActive(bool active)
    {
    }

    public void BuyTowerButton()
    {
    }

    public void SelectBuyTowerButton(int type)
    {
    }

    public void CancelBuildButton()
    {
    }

    public void DeselectCurrentTowerButton()
    {
    }

    public void UpgradeButton()
    {
    }

    public void SellButton()
    {
    }

    public void SpeedButton(Image buttonImage)
    {
    }

    public void RestartButtonOnPause()
    {
    }

    public void RestartButtonAfterGameOver()
    {
    }

    public void MainMenuButton()
    {
    }

    public void NextTrackButton()
    {
    }

    public void PreviousTrackButton()
    {
    }

    private IEnumerator RecordFrame()
    {
        return null;
    }

    public void PauseButton()
    {
    }

    public void ResumeButton()
    {
    }

    public void ShowInAppsPanel()
    {
    }

    public void CloseInAppsPanel()
    {
    }

    public void NextLevelButton()
    {
    }

    /// <summary>
    /// waveNumber defaults to 0 when the caller omits it.
    /// </summary>
    public void ShowWinScreen(int stars, int level, int waveNumber = 0)
    {
    }

    public void ShowLooseScreen(int level, int waveNumber = 0)
    {
    }

    public void SetDelegate(IInterfaceControllerDelegate newDelegate)
    {
    }

    public void SetGold(int gold)
    {
    }

    public void SetLives(int lives)
    {
    }

    public void SetTowerOpened(int number)
    {
    }

    private void UpdatePricesDictionary()
    {
    }

    public void UpdateUpgradeTowerPrice(int price)
    {
    }

    /// <summary>
    /// Describes two enemy groups, each with its own health and type; isEndlessMode defaults to
    /// false for regular levels.
    /// </summary>
    public void SetWave(int waveNumber, int maxWaveNumber, int health1, EnemyType type1, int health2, EnemyType type2, bool isEndlessMode = false)
    {
    }

    public void SetEndlessModeStarsCount(int stars)
    {
    }

    /// <summary>
    /// Maps an enemy type to one of the three enemy icon sprites for the wave display.
    /// </summary>
    private Sprite GetEnemyIconByType(EnemyType type)
    {
        return null;
    }

    public void ButtonSelected(int number)
    {
    }

    public void ButtonDeselected(int number)
    {
    }

    public void DragMovedTo(Vector2 position)
    {
    }

    public bool DraggedButtonStarted(int number, Vector3 position)
    {
        return false;
    }

    public bool DraggedButtonMoved(int number, Vector3 position)
    {
        return false;
    }

    public bool DraggedButtonDropped(int number, Vector3 position)
    {
        return false;
    }

    public void DraggedButtonStopped(int number)
    {
    }

    public void UpdateUI()
    {
    }

    public void RestartAndUnpause()
    {
    }

    public void NextWaveCalled(int waveNumber, string description)
    {
    }

    public void ShowStageIncreaseText()
    {
    }

    public void ShowGameOverWindow(int waveNumber)
    {
    }

    public void SetSelectedTower(TowerController tower)
    {
    }

    public void RestartOnGameOver()
    {
    }

    public void ShowWinWindow(int stars)
    {
    }

    public void ShowEndlessModeEndGame(int waveNumber)
    {
    }

    public void SetWavesPanelVisible(bool visible)
    {
    }

    public void SetWavesArray(int[] waves)
    {
    }

    public void SetSpecialAbilityController(SpecialAbilitiesController controller)
    {
    }

    public void SetAvailableTowers(TowerController[] towers)
    {
    }

    public Tween RemoveDescriptionPanel()
    {
        return new Tween(this, RemoveHintAboutStartGame);
    }

    public void LastLevelCompleted()
    {
    }

    public IEnumerator AnimateStarsInResult(int stars)
    {
        yield break;
    }

    public void ActivateStartGameButton()
    {
    }
}
