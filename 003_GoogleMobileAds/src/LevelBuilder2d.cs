using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelBuilder2d : MonoBehaviour
{
    public enum WeaponType
    {
        Default,
        MayanFirst,
        MayanSecond
    }

    public static LevelBuilder2d Instance;

    /// <summary>
    /// The level grid of the scene, which LevelGrid generates and fills.
    /// </summary>
    public EditorGrid Grid;

    private LevelData _levelData;

    [SerializeField] private LevelObjectPrefabAndIDPair[] _gameObjectPrefabs;
    [SerializeField] [Space(20)] private GameObject _ground;
    [SerializeField] private GameObject _road;
    [SerializeField] private GameObject movePoint;
    [SerializeField] private GameObject startPoint;
    [SerializeField] private GameObject endPoint;
    
    private Vector2      _levelPosition;
    /// <summary>
    /// Two extra cells are used until SetAdditionalFakeCellsCount supplies another count.
    /// </summary>
    private int          _additionalCellsCount = 2;

    /// <summary>
    /// These three are NonSerialized, so they must be assigned from code rather than the inspector.
    /// </summary>
    [NonSerialized] public ILevelGridGeneratable LevelGrid;
    [NonSerialized] public ILevelBuilderDelegate Delegate;
    [NonSerialized] public TowersHelper BuildTowersHelper;
    
    private Dictionary<BlockType, LevelObjectPrefabWithSettings> _gameObjectPrefabsDictionary;

    /// <summary>
    /// Both list parameters may be omitted and then default to null.
    /// </summary>
    public GameObject[,] BuildLevel(LevelData levelData, List<GameObject> decorationObjectsList = null,
        List<GameObject> towerObjectsList = null)
    {
        return null;
    }

    private Vector3 ConvertGridPositionToWorld(Vector2Int gridPosition, Vector2 offset)
    {
        return new Vector3();
    }
    
    public Vector2Int ConvertWorldPositionToGridPositionInCells(Vector3 worldPoint)
    {
        return new Vector2Int();
    }

    private GameObject CreateObjectAtPosition(int objectType, Vector3 currentPosition, PathFinder pathFinder = null, bool mergeToOneCell = false)
    {
        return null;
    }

    private GameObject CreateObjectInsideCellAtPosition(int objectType, Vector3 currentPosition)
    {
        return null;
    }

    public GameObject BuildCell(int objectType, Vector2Int gridPosition)
    {
        return null;
    }
    
    /// <summary>
    /// Public overload takes a grid cell, while the private overload below takes a world position.
    /// </summary>
    public TowerController AddTower(TowerTypes towerType, int level, Vector2Int gridPosition, bool activate)
    {
        return null;
    }

    private TowerController AddTower(TowerTypes towerType, int level, Vector2 position, bool activate)
    {
        return null;
    }

    public GameObject AddLevelObject(BlockType type, Vector2 position)
    {
        return null;
    }
    
    public void SetLevelData(LevelData levelData)
    {
        Instance = this;
        _levelData = levelData;
    }

    public int GetLevelNumber()
    {
        return LevelsKeeper.Instance.GetCurrentLevelNumber();
    }

    public void StartLoadingNextLevel()
    {
    }

    public void CreateDecoration(BlockType type)
    {
    }

    public void AddDecorationAndLevelData(Vector3 cellPosition, Vector3 clickPosition, Vector2Int gridPosition, BlockType type)
    {
    }

    public void AddTowerAndLevelData(TowerTypes tower, WeaponType type)
    {
    }
    
    /// <summary>
    /// Negative counts clamp to zero, e.g. -3 gives 0 and 5 stays 5, so the count is never
    /// negative.
    /// </summary>
    public void SetAdditionalFakeCellsCount(int count)
    {
        _additionalCellsCount = count >= 0 ? count : 0;
    }
}
