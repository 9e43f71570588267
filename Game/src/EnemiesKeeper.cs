using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns enemies from its prefab and keeps despawned ones for reuse.
/// </summary>
public class EnemiesKeeper : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it holds the last keeper that woke.
    /// </summary>
    public static EnemiesKeeper Instance;

    [SerializeField] private GameObject _enemyPrefab;
    [SerializeField] private Transform _navPointer;
    [SerializeField] private float _difficultyPerStage = 0.01f;

    private readonly List<GameObject> _pool = new List<GameObject>();

    private void Awake()
    {
        Instance = this;
    }

    public GameObject SpawnEnemy(Transform spawnPoint, Transform parent, bool spawnFromCenter)
    {
        // With spawnFromCenter the enemy starts at the parent's position and spawnPoint is not
        // read.
        var position = spawnFromCenter ? parent.position : spawnPoint.position;
        GameObject enemy;
        // Despawned enemies are reused newest first. A reused enemy is only moved and activated,
        // so it keeps its earlier parent. Only new ones are created under parent.
        if (_pool.Count > 0)
        {
            enemy = _pool[_pool.Count - 1];
            _pool.RemoveAt(_pool.Count - 1);
            enemy.transform.position = position;
            enemy.SetActive(true);
        }
        else
            enemy = Instantiate(_enemyPrefab, position, Quaternion.identity, parent);
        return enemy;
    }

    public GameObject GetPrefab()
    {
        return _enemyPrefab;
    }

    public void DespawnEnemy(Transform enemy)
    {
        enemy.gameObject.SetActive(false);
        _pool.Add(enemy.gameObject);
    }

    /// <summary>
    /// Enemies walk a little faster with each stage.
    /// </summary>
    public float GetDifficultyCoefficient()
    {
        // Grows linearly with the stage. For example, stage 10 at 0.01 per stage gives 1.1.
        return 1f + LevelsKeeper.Instance.GetSpawnController().StageId * _difficultyPerStage;
    }

    public float GetGameSpeedCoefficient()
    {
        return 1f;
    }

    public void RotateNavPointerTowards(Vector3 position)
    {
        if (_navPointer == null)
            return;
        var direction = position - _navPointer.position;
        // Angle from the x axis in degrees, turned about z for a 2D pointer.
        _navPointer.eulerAngles = new Vector3(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
    }
}
