/*
 * Creates pooled enemy objects and derives their stats from the current wave. Each stat getter
 * reads _wavesBuilder.Get() on every call, so it reflects whichever wave is current then.
 * CreateEnemy builds the pool lazily, reuses a pooled object of the type or instantiates one, then
 * initializes its EnemyRoad with health, price, fresh move points and the delegate before
 * activating it.
 */
using UnityEngine;

public class EnemyBuilder : IEnemyBuilder
{
    private IMovePointsKeeper _movePointsKeeper;

    private Vector3 _spawnPosition = new Vector3(0, 40, 0);
    private Vector3 _spawnRandomRange;

    private const bool _positionModeRandomRange = false;

    private ObjectsPool _enemiesPool;

    private IWavesBuilder _wavesBuilder;

    public EnemyBuilder(IMovePointsKeeper movePointsKeeper, IWavesBuilder wavesBuilder)
    {
        _movePointsKeeper = movePointsKeeper;
        _wavesBuilder = wavesBuilder;
    }

    /// <summary>
    /// Health of the current wave's enemy, raised for a wave of one as Constants says.
    /// </summary>
    public float GetEnemyHealth(EnemyType type)
    {
        var wave = _wavesBuilder.Get();
        // Wave health 100 gives a Strong enemy 1100 in a one-enemy wave and 100 otherwise.
        return wave.enemyHealth * Constants.GetEnemyHealthMultipler(type, wave.enemiesCount);
    }

    public float GetEnemySpeed(EnemyType type)
    {
        // A Fast enemy in a Fast wave moves at 1.3 × 2.65 × 2.65 ≈ 9.13.
        return Constants.DEFAULT_ENEMY_SPEED * Constants.GetWaveSpeedMultipler(_wavesBuilder.Get().type) * Constants.GetEnemySpeedMultipler(type);
    }

    public bool GetEnemySlowResist(EnemyType type)
    {
        return type == EnemyType.Boss;
    }

    public int GetEnemyDamage(EnemyType type)
    {
        // Wave damage 1 still lets a Boss deal 2.
        return Mathf.Max(_wavesBuilder.Get().enemyDamage, Constants.GetEnemyDamage(type));
    }

    public int GetEnemyPrice(EnemyType type)
    {
        // The price ignores the enemy type.
        return _wavesBuilder.Get().enemyPrice;
    }

    private void CreatePool()
    {
        GameObject poolRoot = new GameObject();
        poolRoot.AddComponent<ChooseEnemyPrefabRoot>().SetupPool();
        _enemiesPool = poolRoot.GetComponent<ObjectsPool>();
    }

    private void FillPool()
    {
        for (int i = 0; i < 30; i++)
            CreateEnemyFromPrefab(EnemyType.Armored);
    }

    private void CalculateSpawnRandomRange()
    {
        _spawnRandomRange = new Vector3(DataContainer.GetInstance().GetGridPointsXLength() * 0.8f, 0, 0);
    }

    public GameObject CreateEnemy(EnemyType type, int health, int price, IEnemyDelegate enemyDelegate)
    {
        if (_enemiesPool == null)
            CreatePool();

        GameObject enemy = _enemiesPool.GetObjectByType((int)type);

        // The fallback object is already registered in the pool when it returns.
        if (enemy == null)
            enemy = CreateEnemyFromPrefab(type);

        enemy.GetComponent<EnemyRoad>().Initialize(health, price, _movePointsKeeper.GetNewMovePoints(), enemyDelegate);
        enemy.SetActive(true);

        return enemy;
    }

    private GameObject CreateEnemyFromPrefab(EnemyType type)
    {
        GameObject enemyPrefab = _enemiesPool.GetPrefabByType((int)type);
        GameObject enemy = GameObject.Instantiate(enemyPrefab, GenerateSpawnPosition(), enemyPrefab.transform.rotation);
    
        enemy.AddComponent<EnemyRoad>().enemyType = type;
        // Created inactive; CreateEnemy activates it only after Initialize.
        enemy.SetActive(false);
        this._enemiesPool.AddObjectToTypes((int)type, enemy);
    
        return enemy;
    }

    private Vector3 GenerateSpawnPosition()
    {
        int x, y, z;

        if (_positionModeRandomRange)
        {
            x = (int)(-this._spawnRandomRange.x * 10 + Random.Range(0, this._spawnRandomRange.x * 10 * 2));
            y = (int)(-this._spawnRandomRange.y * 10 + Random.Range(0, this._spawnRandomRange.y * 10));
            z = (int)(_spawnPosition.z - Random.Range(0, this._spawnRandomRange.z));
        }
        else
        {
            // Positions are computed in tenths and truncated. With x range 2 and pool count 25, x
            // = -20 + 5 × 2 = -10, giving -1.0, and y = 40 - 1 × 2.5 = 37.5, truncated to 37,
            // giving 3.7. Rows of 20 thus step down by 0.25.
            x = (int)(-this._spawnRandomRange.x * 10 + (_enemiesPool.TotalObjectCount % 20) * this._spawnRandomRange.x);
            y = (int)(_spawnPosition.y - _enemiesPool.TotalObjectCount / 20 * 2.5f);
            z = (int)(_spawnPosition.z - Random.Range(0, this._spawnRandomRange.z));
        }

        return new Vector3(x / 10f, y / 10f, z);
    }
}
