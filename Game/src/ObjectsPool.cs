/*
 * Keeps prefabs and created objects by integer type so inactive objects can be reused; callers add
 * each new object with AddObjectToTypes and ask GetObjectByType first.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectsPool : MonoBehaviour
{
    private Dictionary<int, List<GameObject>> _pool;

    private readonly Dictionary<int, GameObject> _prefabs = new Dictionary<int, GameObject>();

    public int TotalObjectCount { get; private set; }

    public void SetPrefab(int type, GameObject prefab)
    {
        _prefabs[type] = prefab;
    }

    public GameObject GetPrefabByType(int type)
    {
        // An unregistered type throws KeyNotFoundException.
        return _prefabs[type];
    }

    /// <summary>
    /// An inactive pooled object of the type, or null when all of them are in use.
    /// </summary>
    public GameObject GetObjectByType(int type)
    {
        List<GameObject> objects;
        if (_pool == null || !_pool.TryGetValue(type, out objects))
            return null;
        // Destroyed objects compare equal to null in Unity and are passed over.
        return objects.Find(o => o != null && !o.activeSelf);
    }

    public void AddObjectToTypes(int type, GameObject obj)
    {
        if (_pool == null)
            _pool = new Dictionary<int, List<GameObject>>();
        if (!_pool.ContainsKey(type))
            _pool[type] = new List<GameObject>();
        _pool[type].Add(obj);
        // Counts every call, so adding the same object twice counts it twice.
        TotalObjectCount++;
    }
}
