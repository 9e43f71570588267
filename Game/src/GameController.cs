/*
 * Runs one level of the tower defence game. Start creates the grid and level builder, finds the
 * scene controllers and every spawner, registers itself as their delegate, loads the level's waves
 * and resets gold, lives and time scale before StartGame sets up the interface. Waves start once
 * the builder calls LevelBuildingFinished; EnemyDead and EnemyGone count each wave down, and
 * reaching zero pays bonus gold and starts the next wave or saves the win. Tower placement goes
 * from PreviewTower, which selects a prefab and shows the cursors, to GridClicked or
 * BuySelectedTower, which call BuyTower. Gold, lives, wave number and the selected tower are
 * shared state that the upgrade, sell, pause, restart and next level handlers read and change.
 */
using Landetor.Code.Shared.Constants;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public partial class GameController : MonoBehaviour, ILevelBuilderDelegate, IEnemyDelegate, IInterfaceControllerDelegate, ILevelGridDelegate, IAdMobHelperDelegate
{
    /// <summary>
    /// Speed levels cycle 0..MAX_SPEED_LEVEL-1, and the time scale is the level plus 1, giving
    /// speeds of 1x and 2x.
    /// </summary>
    private const int MAX_SPEED_LEVEL = 2;

    /// <summary>
    /// Static, so it keeps its value across scene reloads. RestartClickedAfterGameOver flips it on
    /// each game-over restart, and AdWasClosed sets it to true before asking the interface to
    /// restart.
    /// </summary>
    private static bool s_AdShowed;

    /// <summary>
    /// Static and public, so it can be set before the scene loads; StartGame reads it only to pick
    /// which promo screen to show.
    /// </summary>
    public static int SelectedLevel;

    [SerializeField] private GameObject _levelGridPrefab;
    [SerializeField] private TowersHelper _towersHelper;
    [SerializeField] private GameObject _levelBuilderPrefab;
    [SerializeField] private GameObject _developerRateUsScreen;
    [SerializeField] private GameObject _developerCommunityJoinScreen;
    /// <summary>
    /// Indexed by _tutorialState: StartNextWave shows entry 0, and BuyTower moves on to entry 1, so
    /// at least two panels are needed.
    /// </summary>
    [SerializeField] private GameObject[] _tutorials;
    [SerializeField] private MoveByDrag _moveByDragCamera;
    [SerializeField] private GameObject _highlightCell;
    
    /// <summary>
    /// Chooses the branch GridClicked takes. It also decides whether BuyTower marks the cell as a
    /// tower cell and plays the extra build sound.
    /// </summary>
    [SerializeField, Header("Build mode")] private BuildMode _buildMode;
    
    [SerializeField] private Transform _cursorTransform;
    [SerializeField] private Transform _towerTransform;
    [SerializeField] private Transform _cursorRangeTransform;

    [SerializeField] private Sprite[] _towerIcons;

    private TowerTypes _towerTypeToBuild;
    
    private int _gold;
    private int _lives;

    /// <summary>
    /// 0 before the first wave; StartNextWave raises it, so it holds the 1-based number of the wave
    /// now running.
    /// </summary>
    private int _currentWave;
    private int _maxWave;

    /// <summary>
    /// 0 or 1; the time scale is always this value plus 1.
    /// </summary>
    private int _gameSpeedLevel;
    
    private TowerController _selectedTower;
    private Vector2Int _selectedGridCellPosition;
    
    /// <summary>
    /// Every spawner gets each wave, so the kill count of a wave is multiplied by their number
    /// unless single spawn mode is on.
    /// </summary>
    private EnemySpawner[] _enemySpawners;

    private InterfaceController _interfaceController;
    private IWavesBuilder _waveBuilder;
    private SoundController _soundController;
    private AdMobHelper _admobHelper;
    private EditorGrid _gridController;
    private LevelBuilder2d _builder;
    private SpecialAbilitiesController _specialAbilitiesController;
    private TowersKeeper _towersKeeper;

    /// <summary>
    /// Set by LevelBuildingFinished. The start polling waits for it, and EnemyDead plays its death
    /// sound only once it is set.
    /// </summary>
    private bool _gameStarted;

    /// <summary>
    /// Kills plus escapes still needed to end the current wave; DecreaseEnemiesCount counts it down
    /// and ignores calls once it is 0.
    /// </summary>
    private int _enemiesToKillToStartNewWave;

    private int _totalStars;
    private int _towerUpgradeLevelOpened;
    /// <summary>
    /// -1 while no tutorial runs. StartNextWave sets it to 0 on level 0, and each build in BuyTower
    /// raises it until it reaches 2.
    /// </summary>
    private int _tutorialState;
    
    /// <summary>
    /// Set by ShowRestartAd and handled once in the next Update.
    /// </summary>
    private bool _waitingToCloseAdAndRestart;
    
    /// <summary>
    /// Read from level settings in ResetValues; it changes the wave kill count and how StartGame
    /// handles trails and the first wave.
    /// </summary>
    private bool _useOnlyOneSpawnPointAtOnce;
    
    /// <summary>
    /// Index into _enemySpawners of the spawner whose trail StartGame plays in single spawn mode.
    /// </summary>
    private int _currentPathNumber;

    /// <summary>
    /// Order matters here: the builder must exist before its level number is read, and the wave
    /// builder must exist before spawners receive it and before StartGame asks it for the first
    /// wave.
    /// </summary>
    private void Start()
    {
        // The instance is not stored; the grid controller is looked up by type a few lines below.
        Instantiate(_levelGridPrefab);

        _builder = Instantiate(_levelBuilderPrefab).GetComponent<LevelBuilder2d>();
        // Set so the builder can call back through ILevelBuilderDelegate.
        _builder.Delegate = this;

        _gridController = FindObjectOfType<EditorGrid>();
        _interfaceController = FindObjectOfType<InterfaceController>();
        _specialAbilitiesController = FindObjectOfType<SpecialAbilitiesController>();
        _soundController = FindObjectOfType<SoundController>();
        _admobHelper = FindObjectOfType<AdMobHelper>();

        _towersKeeper = FindObjectOfType<TowersKeeper>();
        
        // Only the spawners active in the scene at this moment are found; spawners added later get
        // no delegate or wave builder.
        _enemySpawners = FindObjectsOfType<EnemySpawner>();
        
        // The builder is instantiated above, so its level number can be read here.
        _waveBuilder = LevelsKeeper.Instance.GetWaveBuiderForLevel(_builder.GetLevelNumber());
        // DecreaseEnemiesCount compares the finished wave with this to decide between starting the
        // next wave and saving the win.
        _maxWave = _waveBuilder.GetWavesCount();
        foreach (var spawner in _enemySpawners)
        {
            spawner.SetEnemyDelegate(this);
            // Each spawner builds its own enemy builder from this shared wave builder.
            spawner.SetWavesBuilder(_waveBuilder);
        }
        // Loaded in advance so ShowRestartAd has a video to show after a game over.
        _admobHelper.LoadRewardedVideo();
        _towersHelper.SetTowerDelegate(LevelBuilder2d.Instance.Grid);
        
        _towersHelper.PrepareTowers();
        
        // Sets gold, lives and the time scale from the level settings before StartGame runs.
        ResetValues();
        StartGame();
    }

    public void StartGame()
    {
        // Levels 0 to 4 show the rate screen; negative levels show the community screen; from
        // level 5 on, every fifth level shows one, and level index 14 shows the rate screen.
        if(SelectedLevel >= 0 && SelectedLevel < 5)
            _developerRateUsScreen.SetActive(true);
        else if(SelectedLevel < 5)
            _developerCommunityJoinScreen.SetActive(true);
        else
        {
            // Example: level 9 gives 10, a multiple of 5, so a screen is shown; level 7 gives 8
            // and shows none.
            if(((SelectedLevel + 1) % 5 == 0))
            {
                if(SelectedLevel + 1 == 15)
                    _developerRateUsScreen.SetActive(true);
                else
                    _developerCommunityJoinScreen.SetActive(true);
            }
        }
        _moveByDragCamera.UpdateLimits();
        
        AnalyticsHelper.LevelStart(LevelsKeeper.Instance.GetCurrentLevelNumber());
        // Passes this as the grid delegate, which is how GridClicked and GridClickedOutside get
        // called.
        _gridController.Initialize(this);

        // AddWave returns how many kills finish the wave; DecreaseEnemiesCount counts it down.
        _enemiesToKillToStartNewWave = _waveBuilder.AddWave();
        
        _interfaceController.SetDelegate(this);
        _interfaceController.SetAvailableTowers(_towersHelper.GetTowersForInterface());
        // Passing null clears any selection shown by the interface.
        _interfaceController.SetSelectedTower(null);
        _interfaceController.SetGold(_gold);
        _interfaceController.SetLives(_lives);
        _interfaceController.SetSpecialAbilityController(_specialAbilitiesController);
        _interfaceController.UpdateUI();

        SetupInterfaceWavesPanel();

        _specialAbilitiesController.SetTowers(_towersKeeper);
        
        _specialAbilitiesController.SetGameDelegate(this);

        // The grid gets the highlight object, which stays hidden until the grid shows it.
        _gridController.SetHighlightCell(_highlightCell);
        
        _highlightCell.SetActive(false);
        
        // Cleared again so the polling below waits for a fresh LevelBuildingFinished call.
        _gameStarted = false;

        SetupTowers();
        
        // In single spawn mode all trails stop and only the current path's trail plays after a
        // delay. The first wave is not started by polling in this mode.
        if (_useOnlyOneSpawnPointAtOnce)
        {
            foreach (var spawner in _enemySpawners)
            {
                // Stops every trail first, so only the chosen path's trail plays below.
                spawner.GetComponent<GameTrails>().DelayedStop();
            }
            
            _enemySpawners[_currentPathNumber].GetComponent<GameTrails>().DelayedPlay(4);
        }
        else
            InvokeRepeating(nameof(CheckGameStartedAndInvokeFirstWaveAndHideHints), 0f, .2f);
    }

    /// <summary>
    /// Gives the grid the towers keeper, the tower prefabs and the cursor, which it needs to place
    /// and show towers.
    /// </summary>
    private void SetupTowers()
    {
        _towersHelper.PrepareTowers();

        _builder.Grid.Setup(_towersKeeper, _towersHelper.GetTowers());
        _builder.Grid.SetCursorTransform(_cursorTransform);
    }

    /// <summary>
    /// Called once from Start. Every counter returns to its level start value, and the tutorial is
    /// switched off until StartNextWave turns it on.
    /// </summary>
    private void ResetValues()
    {
        var settings = LevelsKeeper.Instance.GetLevelSettings();
        _gold = settings.Gold;
        _lives = GetStartLives();
        _currentWave = 0;
        _towerUpgradeLevelOpened = settings.TowerUpgradeLevelOpened;
        _towersHelper.SetTowerUpgradeLevelOpened(_towerUpgradeLevelOpened);

        _useOnlyOneSpawnPointAtOnce = settings.UseOnlyOneSpawnPointAtOnce;
        
        _tutorialState = -1;
        _waitingToCloseAdAndRestart = false;
        _gameStarted = false;
        _enemiesToKillToStartNewWave = 0;

        _totalStars = 0;

        _gameSpeedLevel = 0;
        // UpdateTimeScale also plays the speed switch sound, so resetting plays it once.
        UpdateTimeScale();
    }

    private int GetStartLives()
    {
        return LevelsKeeper.Instance.GetLevelSettings().Lives;
    }

    /// <summary>
    /// Tells the interface about the new selection in both cases. Null hides both cursors without a
    /// sound; a tower plays a tick and moves the range circle onto the cursor.
    /// </summary>
    private void SelectTower(TowerController tower)
    {
        _selectedTower = tower;
        _interfaceController.SetSelectedTower(_selectedTower);

        if (_selectedTower == null)
        {
            _cursorRangeTransform.gameObject.SetActive(false);
            _cursorTransform.gameObject.SetActive(false);
            return;
        }
        
        SoundController.Instance.PlaySoundEffect(Sounds.Tick);
        HighlighTower(tower);
    }

    /// <summary>
    /// Polled every 0.2 seconds. It cancels itself before starting the wave, so the first wave
    /// starts only once.
    /// </summary>
    private void CheckGameStartedAndInvokeFirstWaveAndHideHints()
    {
        if (_gameStarted)
        {
            CancelInvoke(nameof(CheckGameStartedAndInvokeFirstWaveAndHideHints));
            _soundController.PlayMusic(true);
            StartFirstWave();
            RemoveHintsAboutStartGame();
        }
    }
    
    /// <summary>
    /// Announces wave 1 before StartNextWave raises the counter.
    /// </summary>
    private void StartFirstWave()
    {
        _interfaceController.NextWaveCalled(_currentWave + 1, _waveBuilder.GetFriendlyDescription());
        StartNextWave();
    }

    /// <summary>
    /// Returns whether the preview was shown, so the caller knows if the tower can be placed.
    /// </summary>
    public bool PreviewTower(int type)
    {
        var towerType = TowerTypes.NONE;
        // Interface button numbers 1 to 10 map to tower types; any other number stays NONE.
        if (type == 1)
            towerType = TowerTypes.Bow;
        else if (type == 2)
            towerType = TowerTypes.Canon;
        else if (type == 3)
            towerType = TowerTypes.Sniper;
        else if (type == 4)
            towerType = TowerTypes.Prism;
        else if (type == 5)
            towerType = TowerTypes.Vulcan;
        else if (type == 6)
            towerType = TowerTypes.Mortar;
        else if(type == 7)
            towerType = TowerTypes.Flamethrower;
        else if(type == 8)
            towerType = TowerTypes.RocketTurret;
        else if(type == 9)
            towerType = TowerTypes.TeslaCoil;
        else if(type == 10)
            towerType = TowerTypes.PoisonSyringe;
        
        var towerPrefab = _towersHelper.GetPrefabOfTower(towerType);

        // Previewing needs enough gold for the tower's start price; no cursor is shown otherwise.
        if (_gold < towerPrefab.GetStartPrice())
            return false;

        // Shows the tower icon, the cell cursor and the range circle together; SelectTower(null)
        // and GridClickedOutside hide them again.
        _cursorRangeTransform.gameObject.SetActive(true);
        _cursorTransform.gameObject.SetActive(true);
        this._towerTransform.gameObject.SetActive(true);
        
        
        // The icon array is indexed from 0, so button number n uses icon n - 1.
        _towerTransform.GetComponent<SpriteRenderer>().sprite = _towerIcons[type - 1];
        _towerTypeToBuild = towerType;
        
        
        
        // The prefab, not an instance, is selected here; a later grid click spawns a copy from it.
        SelectTower(towerPrefab);
        
        // The cursor below is scaled to exactly one grid cell.
        var gridController = LevelBuilder2d.Instance.Grid;
        var range = towerPrefab.GetRange();

        // The range circle spans range + 1 cells: range 2 on 1-unit cells gives scale 3.
        _cursorRangeTransform.localScale = new Vector3((range + 1) * gridController.CellSize.x,(range + 1) * gridController.CellSize.y, 1);
        _cursorTransform.localScale = gridController.CellSize;

        return true;
    }

    /// <summary>
    /// Does nothing without a selection; an occupied cell under the cursor is ignored.
    /// </summary>
    public void BuySelectedTower()
    {
        if (_selectedTower == null)
        {
            return;
        }
        // Takes the cell from the cursor's world position, not from a click.
        _selectedGridCellPosition = _gridController.ConvertWorldPositionToGridPositionInCells(_cursorTransform.position);
        if (!IsCellEmpty(_selectedGridCellPosition))
            return;
        BuyTower(_selectedTower, _selectedGridCellPosition);
    }

    /// <summary>
    /// Spawns a copy of the given tower, charges its price, snaps it to the grid and registers it
    /// in the cell. Then it selects the new copy and moves the tutorial on.
    /// </summary>
    private void BuyTower(TowerController tower, Vector2Int gridPosition)
    {
        if (_buildMode == BuildMode.FlightBuild)
        {
            // Flight build marks the cell as a tower cell before spawning, so later clicks on it
            // are ignored by the FlightBuild branch of GridClicked.
            LevelBuilder2d.Instance.Grid.GetCell(gridPosition).EnterType = BlockType.Tower;
        }
        
        // The towers keeper spawns the copy; the prefab passed in stays the selected template
        // until SelectTower runs below.
        var towerInstance = _towersKeeper.SpawnTower(tower);

        var gridController = LevelBuilder2d.Instance.Grid;

        // The price is taken from the spawned instance; gold is not checked again at this point.
        ChangeGold(-towerInstance.GetStartPrice());
        
        // The instance gets its grid position before it is snapped and added to the grid.
        towerInstance.InitializeGridPosition(gridPosition);

        var towerTransform = towerInstance.transform;

        // Snaps the tower to the grid before it is registered in the cell.
        towerTransform.position = gridController.GetSnappedPositionFromRealTowerPosition(towerTransform.position);
        
        
        gridController.AddTowerToGrid(towerInstance, gridPosition);
        _soundController.PlaySoundEffect(tower.GetBuildSound());

        // In-game build plays the general build sound on top of the tower's own build sound.
        if (_buildMode == BuildMode.InGameBuild)
            _soundController.PlaySoundEffect(Sounds.TowerBuild);

        towerTransform.localScale = gridController.CellSize;
        
        // GridClicked calls SelectTower(null) right after this, so the new selection lasts only
        // when BuySelectedTower is the caller.
        SelectTower(towerInstance);

        // Tutorial states 0 and 1 each advance when a tower is built. The panel just finished is
        // hidden, and the next is shown unless the tutorial reached state 2.
        if (_tutorialState >= 0 && _tutorialState < 2)
        {
            // Trace: at state 0 a build makes it 1, hides panel 0 and shows panel 1. At state 1 it
            // makes it 2, hides panel 1 and shows nothing more.
            _tutorialState++;
            _tutorials[_tutorialState - 1].SetActive(false);
            if(_tutorialState != 2)
                _tutorials[_tutorialState].SetActive(true);
        }
        
        _interfaceController.UpdateUI();
    }

    /// <summary>
    /// Negative values spend gold; there is no lower bound here, and the interface is refreshed on
    /// every change.
    /// </summary>
    private void ChangeGold(int value)
    {
        _gold += value;
        _interfaceController.SetGold(_gold);
    }
    
    /// <summary>
    /// Removes the escaping enemy's damage from lives. The escape also counts toward ending the
    /// wave, before the lives check runs.
    /// </summary>
    public void EnemyGone(int damage)
    {
        _lives -= damage;
        _interfaceController.SetLives(_lives);
        _soundController.PlaySoundEffect(Sounds.HitCastle);

        // Called before the lives check; DecreaseEnemiesCount starts the next wave only while
        // lives are above 0, so a fatal escape never starts one.
        DecreaseEnemiesCount();

        // In endless mode the endless result is saved only when the wave reached equals the
        // highest saved wave count.
        if (_lives <= 0)
        {
            // Cancels any pending invoke of StartNextWave once the game is lost.
            CancelInvoke(nameof(StartNextWave));
            if (IsEndlessMode())
            {
                if (_currentWave == LevelsKeeper.Instance.GetHighestWaveCount())
                {
                    LevelsKeeper.Instance.SaveEndlessProgress(_currentWave);
                    _interfaceController.ShowEndlessModeEndGame(_currentWave);
                }
                else
                    _interfaceController.ShowGameOverWindow(_currentWave);
            }
            else
                _interfaceController.ShowGameOverWindow(_currentWave);
            // With lives at or below 0 this takes the fail branch, which logs the failure and
            // resets gold, lives and wave; the last argument is not read there.
            SaveLevelToGameDataAndAnalytics(LevelsKeeper.Instance.GetCurrentLevelNumber(), 0, _lives, _gold, LevelsKeeper.Instance.GetCurrentLevelNumber());
        }
    }

    /// <summary>
    /// Special ability charges get a flat 20 plus the enemy's price per kill.
    /// </summary>
    public void EnemyDead(Vector3 position, int price)
    {
        // The count goes down before the kill gold is added, so a wave-ending kill pays the wave
        // bonus first and the enemy's price after it.
        DecreaseEnemiesCount();
        
        ChangeGold(price);

        if (_gameStarted)
            _soundController.PlaySoundEffect(Sounds.EnemyDie);

        // Example: an enemy worth 15 adds 35 charges.
        _specialAbilitiesController.AddKillChargesAndUpdateUI(20 + price);
        // Position comes from the enemy that died, so a dropped item appears where it fell.
        _specialAbilitiesController.TryDropChanceAndDropItem(position);
        
        FXManager.Instance.CreateEffect(FXType.EnemyDie, position);
    }

    private void DecreaseEnemiesCount()
    {
        // A kill or escape with no count left is logged and ignored, so a wave is never started
        // twice.
        if (_enemiesToKillToStartNewWave == 0)
        {
            Debug.LogError("Enemies to kill for new wave is 0. May be unexpected spawn.");
            return;
        }
        
        // Both EnemyDead and EnemyGone land here, so kills and escapes count the same.
        _enemiesToKillToStartNewWave--;
        // The last kill or escape of a wave, with lives left, starts the next wave immediately, or
        // wins after the last wave.
        if (_enemiesToKillToStartNewWave == 0 && _lives > 0)
        {
            _specialAbilitiesController.AddWaveSurviveBonusChargesAndUpdateUI();
            SoundController.Instance.PlaySoundEffect(Sounds.LevelCompleted, 0.3f);
            WaveEnded();
            // Example: with 10 waves, the last enemy of wave 9 starts wave 10, and the last of
            // wave 10 saves the win.
            if (_currentWave >= _maxWave)
                SaveLevelToGameDataAndAnalytics(LevelsKeeper.Instance.GetCurrentLevelNumber(), 0, _lives, _gold, _currentWave);
            else
                StartNextWave();
        }
    }

    private void RemoveHintsAboutStartGame()
    {
        // The description panel is removed after a 1 second delay.
        _interfaceController.RemoveDescriptionPanel().SetDelay(1f);
    }
    
    /// <summary>
    /// Shows the tutorial's wave completed popup when it returns one, then adds the bonus gold that
    /// GetStartGoldForWave gives for the wave just ended.
    /// </summary>
    public void WaveEnded()
    {
        var waveCompletedPopup = TutorialController.Instance.WaveCompleted(_currentWave);
        if(waveCompletedPopup!= null)
        {
            waveCompletedPopup.SetActive(true);
            waveCompletedPopup.GetComponent<PopAnimation>().Appear();
        }
        
        var bonusGold = GetStartGoldForWave(_currentWave);
        ChangeGold(bonusGold);
    }

    private void SetupInterfaceWavesPanel()
    {
        // Wave markers 5, 10, ..., 100: entry i is 5 * (i + 1).
        var wavesInterval = new int[20];
        wavesInterval[0] = 5;
        for (int i = 0; i < 19; i++)
            wavesInterval[i + 1] = 5 * (i + 2);

        _interfaceController.SetWavesArray(wavesInterval);
        // The panel shows only when the level has at least one wave.
        _interfaceController.SetWavesPanelVisible(_maxWave >= 1);
    }

    private bool IsEndlessMode()
    {
        return LevelsKeeper.Instance.IsEndlessMode();
    }

    /// <summary>
    /// Runs the tutorial steps, raises the wave counter, sets the new kill count and hands the next
    /// wave to every spawner, then refreshes the wave panel.
    /// </summary>
    private void StartNextWave()
    {
        //Это приходится делать так как нельзя послылать UnityEvent без параметров в инспекторе
        if (TutorialController.Instance.GetSelectedLevel() == 0 && _currentWave == 0) 
        {
            // The level 0 checks run before _currentWave is raised, so a check for 3 fires as wave
            // 4 starts, and so on up to 9 for wave 10.
            _tutorialState = 0;
            _tutorials[_tutorialState].SetActive(true);
        }
        if (TutorialController.Instance.GetSelectedLevel() == 0 && _currentWave == 3) 
        {
            TutorialController.Instance.NextTutorialState2();
        }
        if (TutorialController.Instance.GetSelectedLevel() == 0 && _currentWave == 4) 
        {
            TutorialController.Instance.NextTutorialState3();
        }
        if (TutorialController.Instance.GetSelectedLevel() == 0 && _currentWave == 5) 
        {
            TutorialController.Instance.NextTutorialState4();
        }
        if (TutorialController.Instance.GetSelectedLevel() == 0 && _currentWave == 6) 
        {
            TutorialController.Instance.NextTutorialState5();
        }
        if (TutorialController.Instance.GetSelectedLevel() == 0 && _currentWave == 8) 
        {
            TutorialController.Instance.NextTutorialState6();
        }
        if (TutorialController.Instance.GetSelectedLevel() == 0 && _currentWave == 9) 
        {
            TutorialController.Instance.NextTutorialState7();
        }

        // Both branches do the same wave setup; the else branch also sets wasAttempted first.
        if (LevelsKeeper.Instance.wasAttempted == true)
        {
            _interfaceController.NextWaveCalled(_currentWave + 1, _waveBuilder.GetFriendlyDescription());
            // The interface gets the new wave number before the counter is raised.
            _currentWave++;
            // Every spawner sends the whole wave.
            _enemiesToKillToStartNewWave = _waveBuilder.AddWave() * (_useOnlyOneSpawnPointAtOnce ? 1 : _enemySpawners.Length);
            
            // The stage text is shown only when the first wave starts.
            if (_currentWave == 1)
            {
                _interfaceController.ShowStageIncreaseText();
            }

            //WAVE START
            LevelsKeeper.Instance.GetSpawnController().ApplyStageId(_currentWave);

            foreach (var spawner in _enemySpawners)
            {
                // Every spawner gets the object Get returns with the same repeat time and delay
                // rate; SetWave cancels its current spawning and starts again.
                spawner.SetWave( _waveBuilder.Get(), _waveBuilder.GetRepeatTime(), _waveBuilder.GetDelayRate());
            }
        }
        else
        {
            // Set on the first wave that starts through this branch, so later waves take the first
            // branch.
            LevelsKeeper.Instance.wasAttempted = true;

            _interfaceController.NextWaveCalled(_currentWave + 1, _waveBuilder.GetFriendlyDescription());
            _currentWave++;
            // Example: AddWave returning 12 with three spawners needs 36 kills or escapes before
            // the next wave starts; in single spawn mode it needs 12.
            _enemiesToKillToStartNewWave = _waveBuilder.AddWave() * (_useOnlyOneSpawnPointAtOnce ? 1 : _enemySpawners.Length);

            if (_currentWave == 1)
            {
                _interfaceController.ShowStageIncreaseText();
            }

            //WAVE START
            LevelsKeeper.Instance.GetSpawnController().ApplyStageId(_currentWave);

            foreach (var spawner in _enemySpawners)
            {
                spawner.SetWave( _waveBuilder.Get(), _waveBuilder.GetRepeatTime(), _waveBuilder.GetDelayRate());
            }
        }
        // Shows the current and last wave with the wave's enemy health and type; the second enemy
        // slot is passed as 0 and NONE.
        _interfaceController.SetWave(_currentWave, _maxWave, _waveBuilder.Get().enemyHealth, Constants.ConvertWaveTypeToEnemyType(_waveBuilder.Get().type), 0, EnemyType.NONE, IsEndlessMode());
    }

    /// <summary>
    /// Lives above 0 mean a win: it is sent to analytics, saved, and the stars animate when
    /// SaveLevel returns more than 0. Otherwise the failure is logged and gold, lives and wave go
    /// back to their start values.
    /// </summary>
    private void SaveLevelToGameDataAndAnalytics(int levelNumber, int starsCount, int lives, int gold, int waveNumber)
    {
        // The stars shown come from _totalStars, which only ResetValues sets, to 0.
        if (lives > 0)
        {
            AnalyticsHelper.LevelComplete(levelNumber, lives, gold);
            SoundController.Instance.PlaySoundEffect(Sounds.LevelCompleted);
            // SaveLevel works out the stars from the lives left.
            var stars = LevelsKeeper.Instance.SaveLevel(lives);
            if (stars > 0)
                StartCoroutine(_interfaceController.AnimateStarsInResult(stars));
        
            _interfaceController.ShowWinWindow(_totalStars);
            
            // A win with full lives clears the saved gold, lives and wave; otherwise the passed
            // values are kept.
            if (lives == LevelsKeeper.Instance.GetMaxLivesCount())
            {
                _gold = 0;
                _lives = GetStartLives();
                _currentWave = 0;
                _interfaceController.SetGold(_gold);
                _interfaceController.SetLives(_lives);
            }
            else
            {
                _gold = gold;
                _lives = lives;
                _currentWave = waveNumber;
                _interfaceController.SetGold(_gold);
                _interfaceController.SetLives(_lives);
            }
        }
        else
        {
            // Reports _currentWave, not the waveNumber argument.
            AnalyticsHelper.LevelFail(levelNumber, _currentWave, lives);
            _gold = 0;
            _lives = GetStartLives();
            _currentWave = 0;
            _interfaceController.SetGold(_gold);
            _interfaceController.SetLives(_lives);
            Debug.Log("Lives are less than 0");
        }
    }
    
    /// <summary>
    /// Returns the new level so the caller can show the current speed.
    /// </summary>
    public int ChangeSpeed()
    {
        // Cycles 0 to 1 and back to 0.
        _gameSpeedLevel = (_gameSpeedLevel + 1) % MAX_SPEED_LEVEL;
        UpdateTimeScale();
        return _gameSpeedLevel;
    }
    
    /// <summary>
    /// Plays the switch sound on every call, including the one from ResetValues.
    /// </summary>
    private void UpdateTimeScale()
    {
        SoundController.Instance.PlaySoundEffect(Sounds.SwitchSpeed);

        // The time scale is speed level + 1; PauseGame uses the same formula to resume.
        Time.timeScale = _gameSpeedLevel + 1;
    }

    public int GetGold()
    {
        return _gold;
    }

    /// <summary>
    /// Charges GetPriceForNextUpgrade before calling Upgrade, so the price is the one for the level
    /// being bought.
    /// </summary>
    public void UpgradeTower()
    {
        if(_selectedTower != null)
        {
            ChangeGold(-_selectedTower.GetPriceForNextUpgrade());
            
            _selectedTower.Upgrade();
            _interfaceController.SetSelectedTower(_selectedTower);
            _interfaceController.UpdateUI();
            _soundController.PlaySoundEffect(Sounds.Tower_upgrade);
        }
        else
        {
            Debug.Log("Selected tower is null");
        }
    }

    /// <summary>
    /// The sell price is read before Sell runs, then the selection is cleared, which hides the
    /// cursors.
    /// </summary>
    public void SellTower()
    {
        if(_selectedTower != null)
        {
            ChangeGold(_selectedTower.GetSellPrice());
            _selectedTower.Sell();
            _soundController.PlaySoundEffect(Sounds.Tower_sell);
            DeselectTower();
        }
        else
        {
            Debug.Log("Selected tower is null");
        }
    }

    public void DeselectTower()
    {
        SelectTower(null);
    }

    /// <summary>
    /// The flag makes the next Update ask the interface to restart.
    /// </summary>
    private void ShowRestartAd()
    {
        _waitingToCloseAdAndRestart = true;
        _admobHelper.ShowRewardedVideo();
    }

    /// <summary>
    /// Sets the flag to true, so the next RestartClickedAfterGameOver call flips it back to false
    /// and goes on to restart.
    /// </summary>
    public void AdWasClosed()
    {
        s_AdShowed = true;
        _interfaceController.RestartOnGameOver();
    }
    
    private void Update()
    {
        // Handled the frame after the flag is set, so the restart does not wait for the ad to
        // close.
        if (_waitingToCloseAdAndRestart)
        {
            _waitingToCloseAdAndRestart = false;
            
            _interfaceController.RestartOnGameOver();
        }
    }

    /// <summary>
    /// Resuming uses the same formula as UpdateTimeScale but plays no sound.
    /// </summary>
    public void PauseGame(bool pause)
    {
        if (pause)
            Time.timeScale = 0f;
        else
        {
            Time.timeScale = _gameSpeedLevel + 1;
        }
    }    
    
    public void RestartClickedOnPause()
    {
        GameObject restartPopup = TutorialController.Instance.RestartGame();
        LevelsKeeper.Instance.RestartLevel(_currentWave);
        _interfaceController.RestartAndUnpause();
        _soundController.PlayMusic(false);
        // Set to 1 before the scene change, so the reloaded scene does not start paused or sped
        // up.
        Time.timeScale = 1;
        // If the tutorial returns a popup, that popup's animation handles the scene change;
        // otherwise the scene reloads now.
        if (restartPopup != null)
        {
            restartPopup.GetComponent<PopAnimation>().DisappearAndGoNextLevel(this);
        }
        else
        {
            RestartGame();
        }
        
        
    }

    /// <summary>
    /// Apart from the ad step, it matches RestartClickedOnPause and also resets gold and lives
    /// first.
    /// </summary>
    public void RestartClickedAfterGameOver()
    {
        // The first call shows the restart ad; the restart after it calls again and goes on.
        s_AdShowed = !s_AdShowed;
        if (s_AdShowed)
        {
            ShowRestartAd();
            return;
        }
        GameObject restartPopup = TutorialController.Instance.RestartGame();
        LevelsKeeper.Instance.RestartLevel(_currentWave);
        _interfaceController.RestartAndUnpause();

        _soundController.PlayMusic(false);

        _gold = 0;
        _lives = GetStartLives();

        Time.timeScale = 1;
        if (restartPopup != null)
        {
            restartPopup.GetComponent<PopAnimation>().DisappearAndGoNextLevel(this);
        }
        else
        {
            RestartGame();
        }
    }
    
    public void MainMenuClicked()
    {
        _soundController.PlayMusic(false);
        _gold = 0;
        _lives = GetStartLives();
        Time.timeScale = 1;
        LevelsKeeper.Instance.MainMenuClicked(_currentWave);
        // Endless progress is saved with the current wave whenever the player leaves to the main
        // menu.
        LevelsKeeper.Instance.SaveEndlessProgress(_currentWave);
        GoMainMenu();
    }

    public void NextLevelClicked()
    {
        _interfaceController.RestartAndUnpause();

        Time.timeScale = 1;
        _gold = 0;
        _lives = GetStartLives();
        
        _soundController.PlayMusic(false);

        // In endless mode there is no next level, so the level is restarted at the current wave
        // and the main menu loads.
        if (IsEndlessMode())
        {
            LevelsKeeper.Instance.RestartLevel(_currentWave);
            GoMainMenu();
        }
        else
        {
            LevelSettings nextLevel = LevelsKeeper.Instance.NextLevelAndGetSettings();
            // A null result means there is no next level, so the last level screen is shown and no
            // scene is loaded.
            if (nextLevel == null)
            {
                _interfaceController.LastLevelCompleted();
                return;
            }
            
            // Saved only after a next level exists, so the last level screen path saves nothing.
            LevelsKeeper.Instance.SaveEndlessProgress(_currentWave);
            
            // The builder starts loading the next level before the level select scene loads.
            _builder.StartLoadingNextLevel();
            RestartGame();
        }
    }

    private void GoMainMenu()
    {
        SceneManager.LoadScene(Scenes.MenuScene);
    }
    
    /// <summary>
    /// Loads the level select scene; both restart and next level go through it.
    /// </summary>
    public void RestartGame()
    {
        SceneManager.LoadScene(Scenes.LevelSelectScene);
    }
    
    /// <summary>
    /// Chooses by build mode first and then by the clicked cell's type; each branch either selects
    /// an existing tower or places the one chosen by PreviewTower.
    /// </summary>
    public void GridClicked(Vector3 cellPosition, Vector3 clickPosition, Vector2Int gridPosition, BlockType type)
    {
        switch (_buildMode)
        {
            case BuildMode.InitialBuild:
            {
                switch (type)
                {
                    case BlockType.Forbidden:
                        return;
                
                    case BlockType.Tower:
                    {
                        // A tower cell selects its tower; the click is ignored when no tower is
                        // found there.
                        var tower = LevelBuilder2d.Instance.Grid.GetTowerInCell(gridPosition);
                        if (tower == null)
                            return;
                    
                        SelectTower(tower);
                        return;
                    }
                    case BlockType.Overify:
                    case BlockType.Path:
                    case BlockType.PathExit:
                    case BlockType.PathEnter:
                    case BlockType.Nothing:
                    case BlockType.Stone:
                        // With no tower being placed, a click selects whatever tower is in the
                        // cell, or clears the selection.
                        if (_selectedTower == null || _selectedTower.IsActivated())
                        {
                            SelectTower(LevelBuilder2d.Instance.Grid.GetTowerInCell(gridPosition));
                            return;
                        }
                        else
                        {
                            // Otherwise the selection is taken as the tower to place: the preview
                            // is hidden, the tower is bought on the clicked cell and the selection
                            // is cleared.
                            _cursorTransform.gameObject.SetActive(false);
                            _towerTransform.gameObject.SetActive(false);
                            _cursorRangeTransform.gameObject.SetActive(false);
                        
                            _selectedGridCellPosition = gridPosition;
                            BuyTower(_selectedTower, _selectedGridCellPosition);
                        
                            SelectTower(null);
                            return;
                        }
                }
                break;
            }
            
            case BuildMode.InGameBuild:
            {
                switch (type)
                {
                    case BlockType.Tower:
                    {
                        var tower = LevelBuilder2d.Instance.Grid.GetTowerInCell(gridPosition);
                        if (tower == null)
                            return;
                    
                        SelectTower(tower);
                        return;
                    }
                    // Unlike initial build, forbidden cells here go the same way as open cells.
                    case BlockType.Forbidden:
                    case BlockType.Overify:
                    case BlockType.Path:
                    case BlockType.PathExit:
                    case BlockType.PathEnter:
                    case BlockType.Nothing:
                    case BlockType.Stone:
                        if (_selectedTower == null || _selectedTower.IsActivated())
                        {
                            SelectTower(LevelBuilder2d.Instance.Grid.GetTowerInCell(gridPosition));
                            return;
                        }
                        else
                        {
                            _cursorTransform.gameObject.SetActive(false);
                            _towerTransform.gameObject.SetActive(false);
                            _cursorRangeTransform.gameObject.SetActive(false);
                        
                            _selectedGridCellPosition = gridPosition;
                            BuyTower(_selectedTower, _selectedGridCellPosition);
                        
                            SelectTower(null);
                            return;
                        }
                }
                break;
            }
            
            case BuildMode.FlightBuild:
            {
                switch (type)
                {
                    // In flight build only empty cells accept a tower; every other cell type
                    // ignores the click.
                    case BlockType.Forbidden:
                    case BlockType.Tower:
                    case BlockType.Overify:
                    case BlockType.Path:
                    case BlockType.PathExit:
                    case BlockType.PathEnter:
                    case BlockType.Stone:
                        return;
                    
                    // Only here is the highlight cell hidden and the flight towers shown again
                    // after a build.
                    case BlockType.Nothing:
                    {
                        // Without a tower to place, the break leaves the click with no effect.
                        if (_selectedTower == null)
                            break;

                        _cursorTransform.gameObject.SetActive(false);
                        _towerTransform.gameObject.SetActive(false);
                        _cursorRangeTransform.gameObject.SetActive(false);
                        _highlightCell.SetActive(false);
                        
                        _selectedGridCellPosition = gridPosition;
                        BuyTower(_selectedTower, _selectedGridCellPosition);
                        
                        SelectTower(null);
                        _moveByDragCamera.ShowUnlockedFlightTowers();
                        return;
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Clears the selection and hides the tower icon, both cursors and, in flight build, the
    /// highlight cell.
    /// </summary>
    public void GridClickedOutside()
    {
        SelectTower(null);
        _towerTransform.gameObject.SetActive(false);
        // Moves the cursors far out on z as well as hiding them.
        _cursorTransform.position = new Vector3(0, 0, 200);
        _cursorTransform.gameObject.SetActive(false);
        _cursorRangeTransform.position = new Vector3(0, 0, 200);
        _cursorRangeTransform.gameObject.SetActive(false);
        
        if (_buildMode == BuildMode.FlightBuild)
            _highlightCell.SetActive(false);
    }

    public bool IsCellEmpty(Vector2Int gridPosition)
    {
        return LevelBuilder2d.Instance.Grid.IsCellEmpty(gridPosition);
    }

    private void HighlighTower(TowerController tower)
    {
        _cursorRangeTransform.position = _cursorTransform.position;
    }

    /// <summary>
    /// Places the view of a tower built on the grid. Width 3 towers are moved to the centre of
    /// their footprint; other widths use the real position of the given cell as is.
    /// </summary>
    public void TowerWasBuilt(TowerController tower, Vector2Int gridPosition)
    {
        var towerGridPosition = gridPosition;
        var gridController = LevelBuilder2d.Instance.Grid;
        var towerTransform = tower.transform;
        
        // A 3-wide tower is centred on the middle cell of its footprint: at origin (4,4) with size
        // 3x3 the centre cell is (5,5).
        if (tower.GetWidth() == 3)
        {
            towerGridPosition = new Vector2Int(gridPosition.x + tower.GetWidth() / 2, gridPosition.y + tower.GetHeight() / 2);
            var realPosition =
                gridController.GetRealPositionFromCellPosition(towerGridPosition) + gridController.GetRealCellCenter();
            towerTransform.position = gridController.GetSnappedPositionFromRealTowerPosition(realPosition);
        }
        else
        {
            towerTransform.position = gridController.GetRealPositionFromCellPosition(towerGridPosition);
        }
    }

    /// <summary>
    /// The start button is activated in the same step that sets the flag.
    /// </summary>
    public void LevelBuildingFinished()
    {
        _interfaceController.ActivateStartGameButton();
        // Sets the flag that the start polling in StartGame waits for.
        _gameStarted = true;
    }

    /// <summary>
    /// Casts the number straight to TowerTypes, unlike PreviewTower, which maps button numbers 1 to
    /// 10; the prefab looked up is not used further.
    /// </summary>
    public void TowerDragStarted(int type)
    {
        _towersHelper.GetPrefabOfTower((TowerTypes)type);
    }

    public void TowerDragEnded(int type)
    {
        _towersHelper.GetPrefabOfTower((TowerTypes)type);
        // Ending a drag hides the highlight cell.
        _highlightCell.SetActive(false);
    }
}
