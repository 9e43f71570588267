using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LevelData
{
    public LevelData.CellsRow[] field;

    public List<Vector2Int> path1;

    public List<Vector2Int> path2;

    public List<Vector2Int> path3;

    public List<Vector2Int> path4;

    public List<LevelData.LevelObject> objects;

    public List<LevelData.TowerObject> towers;

    [Serializable]
    public struct CellsRow
    {
        public int[] cells;
    }

    [Serializable]
    public struct LevelObject
    {
        public Vector2 position;

        public int type;
    }

    [Serializable]
    public struct TowerObject
    {
        public Vector2Int position;

        public TowerTypes type;
    }
}
