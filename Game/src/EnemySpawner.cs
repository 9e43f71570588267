/*
 * Spawns a wave's enemies one at a time at this object's position through EnemiesKeeper, in random
 * order. FillEnemiesArrayFromWave adds each enemy type to a list as many times as the wave counts
 * it. InvokeRepeating then calls SpawnEnemy, which draws and removes one random entry and
 * configures the new controller with the path keeper, the delegate and stats from the enemy
 * builder. Once the list is empty, it stops the trails and cancels the repeating call. SetWave
 * replaces the wave and restarts the schedule.
 */
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemySpawner : MonoBehaviour
{
    private const bool c_SpawnFromCenter = false;
    
    private IMovePointsKeeper _movePointsKeeper;

    private Wave _currentWave;

    private IEnemyBuilder _enemyBuilder;

    private IEnemyDelegate _enemyDelegate;
    
    private System.Collections.Generic.List<EnemyType> _enemiesToSpawnList;

    /// <summary>
    /// The move point keeper must be set before Start; SetWave runs it again for every wave.
    /// </summary>
    private void Start()
    {
        var scale = _movePointsKeeper.GetSpawnArrowScale();
        transform.localScale = new Vector3(scale, scale, scale);

        FillEnemiesArrayFromWave(_currentWave);
    
        // The first spawn comes after a random delay, and the interval is drawn once per schedule;
        // with repeatTime 2 and delayRate 1 from SetWave, it lies between 2 and 3 seconds.
        InvokeRepeating(nameof(SpawnEnemy), Random.Range(0, _currentWave.DelayRateFromMinToMax), 
            1f / _currentWave.AppearingRate + Random.Range(0, _currentWave.DelayRate));
    }

    private EnemyType GetNextEnemyType()
    {
        EnemyType enemyType = EnemyType.NONE;
        
        if (_enemiesToSpawnList == null)
            return enemyType;

        // Removing the drawn entry means each listed enemy spawns exactly once.
        if (_enemiesToSpawnList.Count > 0)
        {
            var index = Random.Range(0, _enemiesToSpawnList.Count);
            enemyType = _enemiesToSpawnList[index];
            _enemiesToSpawnList.RemoveAt(index);
        }

        return enemyType;
    }

    private void SpawnEnemy()
    {
        // The empty check runs on the call after the last spawn, so the trails stop one interval
        // later.
        if (_enemiesToSpawnList.Count == 0)
        {
            GetComponent<GameTrails>().DelayedStop();
            CancelInvoke(nameof(SpawnEnemy));
            return;
        }

        var enemy = EnemiesKeeper.Instance.SpawnEnemy(transform, transform.parent, c_SpawnFromCenter);
        var controller = enemy.GetComponent<EnemyController>();

        controller.SetMovePointsKeeper(_movePointsKeeper);
        // The enemy's first target is the spawner's own position.
        controller.SetInitialMovePointPosition(transform.position);
        controller.SetDelegate(_enemyDelegate);
        
        var enemyType = GetNextEnemyType();
        if (enemyType == EnemyType.NONE)
            DestroyImmediate(gameObject);
        
        controller.SetInitial(_enemyBuilder.GetEnemyHealth(enemyType), _enemyBuilder.GetEnemySpeed(enemyType), 
            _enemyBuilder.GetEnemySlowResist(enemyType), _enemyBuilder.GetEnemyDamage(enemyType), 
            _enemyBuilder.GetEnemyPrice(enemyType));
    }

    private void FillEnemiesArrayFromWave(Wave wave)
    {
        _enemiesToSpawnList = new System.Collections.Generic.List<EnemyType>();
        
        for (int i = 0; i < wave.SmallBotCount; i++)
        {
            _enemiesToSpawnList.Add(EnemyType.SMALL);
        }
        
        for (int i = 0; i < wave.MediumBotCount; i++)
        {
            _enemiesToSpawnList.Add(EnemyType.MEDIUM);
        }
        
        for (int i = 0; i < wave.LargeBotCount; i++)
        {
            _enemiesToSpawnList.Add(EnemyType.LARGE);
        }
        
        for (int i = 0; i < wave.SpiderCount; i++)
        {
            _enemiesToSpawnList.Add(EnemyType.SPIDER);
        }
    }

    public void SetWave(Wave wave, float repeatTime, float delayRate)
    {
        _currentWave = wave;

        // Stored as a reciprocal, which Start turns back into repeatTime.
        _currentWave.AppearingRate = 1f / repeatTime;
        _currentWave.DelayRate = delayRate;
        // Cancelling before Start keeps two schedules from running at once; Start also rebuilds
        // the list, dropping any enemies not yet spawned.
        CancelInvoke(nameof(SpawnEnemy));
        Start();
    }

    public void SetWavesBuilder(IWavesBuilder wavesBuilder)
    {
        // The builder takes the move point keeper as it is at this moment, so SetMovePointsKeeper
        // must be called first.
        _enemyBuilder = new EnemyBuilder(_movePointsKeeper, wavesBuilder);
    }

    public void SetEnemyDelegate(IEnemyDelegate enemyDelegate)
    {
        _enemyDelegate = enemyDelegate;
    }
    
    public void SetMovePointsKeeper(IMovePointsKeeper movePointsKeeper)
    {
        _movePointsKeeper = movePointsKeeper;
    }

    public void RemoveArrow()
    {
        // Destroying the object also ends its pending SpawnEnemy calls.
        Destroy(gameObject);
    }
}
