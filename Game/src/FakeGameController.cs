/*
 * Builds a level from the grid and level-builder prefabs, collects the spawners and prepares
 * towers on Start. Its delegate and interface members do nothing beyond returning 0 or false.
 * StartNextWave adds a wave to the waves builder and passes that wave, with its repeat time and
 * delay rate, to every spawner found.
 */
using UnityEngine;

public class FakeGameController : MonoBehaviour, ILevelBuilderDelegate, IEnemyDelegate, IInterfaceControllerDelegate
{
    [SerializeField] private TowersHelper _towersHelper;
    [SerializeField] private GameObject _levelGridPrefab;
    [SerializeField] private GameObject _levelBuilderPrefab;

    private EnemySpawner[] _enemySpawners;

    private IWavesBuilder _waveBuilder;
    
    private void Start()
    {
        Instantiate(_levelGridPrefab);
        Instantiate(_levelBuilderPrefab);
        
        // Searched only after both prefabs are instantiated, so spawners inside them are included.
        _enemySpawners = FindObjectsOfType<EnemySpawner>();
        
        // Towers report to the grid of the level builder singleton.
        _towersHelper.SetTowerDelegate(LevelBuilder2d.Instance.Grid);
        
        _towersHelper.PrepareTowers();
    }

    public void StartGame()
    {
    }

    public void SelectTower(TowerController tower, bool firstTime)
    {
    }

    public bool PreviewTower(int type)
    {
        return false;
    }

    public void BuySelectedTower()
    {
    }

    private void ChangeGold(int value)
    {
    }

    public void EnemyGone(int damage)
    {
    }

    public void EnemyDead(Vector3 position, int price)
    {
    }

    private void StartNextWave()
    {
        _waveBuilder.AddWave();
        
        foreach (var spawner in _enemySpawners)
        {
            // Every spawner receives the same Get() result and timing values.
            spawner.SetWave(_waveBuilder.Get(), _waveBuilder.GetRepeatTime(), _waveBuilder.GetDelayRate());
        }
    }

    public int ChangeSpeed()
    {
        return 0;
    }

    public int GetGold()
    {
        return 0;
    }

    public void UpgradeTower()
    {
    }

    public void SellTower()
    {
    }

    public void DeselectTower()
    {
    }

    public void PauseGame(bool pause)
    {
    }

    public void RestartClickedOnPause()
    {
    }

    public void RestartClickedAfterGameOver()
    {
    }

    public void MainMenuClicked()
    {
    }

    public void NextLevelClicked()
    {
    }

    public void LevelBuildingFinished()
    {
    }

    public void TowerWasBuilt(TowerController tower, Vector2Int gridPosition)
    {
    }

    public void TowerDragStarted(int type)
    {
    }

    public void TowerDragEnded(int type)
    {
    }
}
