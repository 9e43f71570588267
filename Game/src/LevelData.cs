/*
 * Holds one level's settings in public serializable fields: grid size, time, paths, block codes,
 * placed objects and towers. Block codes live both as a 2D array and as rows in field, and the
 * block property keeps the two in step.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class LevelData
{
    public int level;

    public Vector2Int gridSize;

    public float time;

    public bool autocompleteFinish;

    public List<List<Vector2Int>> path;

    private int[,] _block;

    /// <summary>
    /// Block codes by [row, column]. XmlSerializer cannot write an int[,], so setting it also fills
    /// the rows in field, and a level read from a file gets it back from field.
    /// </summary>
    [XmlIgnore]
    public int[,] block
    {
        get
        {
            // Built only while nothing is cached; once built, the array is returned as it is even
            // if field changes later. Columns come from the first row, so three rows of five cells
            // give int[3, 5] and an empty field gives int[0, 0].
            if (_block == null && this.field != null)
            {
                _block = new int[this.field.Length, this.field.Length == 0 ? 0 : this.field[0].cells.Length];
                for (int i = 0; i < this.field.Length; i++)
                    for (int j = 0; j < this.field[i].cells.Length; j++)
                        _block[i, j] = this.field[i].cells[j];
            }
            return _block;
        }
        set
        {
            _block = value;
            this.field = new CellsRow[value.GetLength(0)];
            for (int i = 0; i < this.field.Length; i++)
            {
                // CellsRow is a struct, but field[i] on an array refers to the element itself, so
                // this assignment lands in the stored row.
                this.field[i].cells = new int[value.GetLength(1)];
                for (int j = 0; j < this.field[i].cells.Length; j++)
                    this.field[i].cells[j] = value[i, j];
            }
        }
    }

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
