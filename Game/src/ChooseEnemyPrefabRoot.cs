using UnityEngine;

/// <summary>
/// Root of the enemies pool: it gives the pool the enemy prefab for every enemy type.
/// </summary>
public class ChooseEnemyPrefabRoot : MonoBehaviour
{
    public void SetupPool()
    {
        var pool = gameObject.AddComponent<ObjectsPool>();
        var prefab = EnemiesKeeper.Instance.GetPrefab();
        foreach (EnemyType type in System.Enum.GetValues(typeof(EnemyType)))
            pool.SetPrefab((int)type, prefab);
    }
}
