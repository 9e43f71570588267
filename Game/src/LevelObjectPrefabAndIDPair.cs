/*
 * Maps a BlockType to a prefab and flip flag; the second struct keeps prefab and flag without the
 * type.
 */
using System;
using UnityEngine;

[Serializable]
public struct LevelObjectPrefabAndIDPair
{
    public BlockType type;
    public GameObject prefab;
    public bool isFlipped;   // AKA маленькая башня
}


public struct LevelObjectPrefabWithSettings {
    public GameObject prefab;
    public bool isFlipped;
}
