/*
 * Builds a level's scene objects from LevelData and records decorations and towers added while
 * editing back into that data. Awake loads the data for the current level number, uses the scene's
 * EditorGrid as the grid and builds the level. Start then tells the delegate that building is
 * done. Building fills grid cells from the block table, then lays out each path as start, road and
 * end objects that share one PathFinder per path.
 */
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

    /// <summary>
    /// Cell of the latest AddDecorationAndLevelData call; it stays (0, 0) until one is made.
    /// </summary>
    private Vector2Int _lastDecorationCell;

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

    private void Awake()
    {
        // SetLevelData also sets the static Instance, so the singleton exists before the build
        // below.
        SetLevelData(LevelReader.GetLevelData(GetLevelNumber()));
        Grid = FindObjectOfType<EditorGrid>();
        // The grid must be assigned before BuildLevel, which generates and fills it through
        // LevelGrid.
        LevelGrid = Grid;
        BuildLevel(_levelData);
    }

    private void Start()
    {
        // Start runs after Awake, so the level built there is complete; with no delegate assigned
        // nothing is notified.
        Delegate?.LevelBuildingFinished();
    }

    /// <summary>
    /// Both list parameters may be omitted and then default to null.
    /// </summary>
    public GameObject[,] BuildLevel(LevelData levelData, List<GameObject> decorationObjectsList = null,
        List<GameObject> towerObjectsList = null)
    {
        _levelData = levelData;
        // Block rows run along gridSize.y and columns along gridSize.x, so the object array is
        // indexed [row, column].
        LevelGrid.GenerateGrid(levelData.gridSize);
        var objects = new GameObject[levelData.gridSize.y, levelData.gridSize.x];
        // With no block table only the paths are built; empty blocks get neither an object nor a
        // grid fill.
        if (levelData.block != null)
            for (int i = 0; i < levelData.gridSize.y; i++)
                for (int j = 0; j < levelData.gridSize.x; j++)
                    if (levelData.block[i, j] != (int)BlockType.EmptyBlock)
                        objects[i, j] = BuildCell(levelData.block[i, j], new Vector2Int(i, j));
        // Each path gets its own PathFinder, and move points are added in path order. For a
        // three-cell path with p = 1 the types are StartPoint1 + 1, Road, EndPoint.
        for (int p = 0; p < levelData.path.Count; p++)
        {
            var pathFinder = new PathFinder();
            var path = levelData.path[p];
            for (int k = 0; k < path.Count; k++)
            {
                // A one-cell path becomes only a start point, because the k == 0 case is checked
                // first.
                var type = k == 0 ? (int)BlockType.StartPoint1 + p : k == path.Count - 1 ? (int)BlockType.EndPoint : (int)BlockType.Road;
                var position = ConvertGridPositionToWorld(path[k], _levelPosition);
                pathFinder.AddMovePoint(position, k);
                // Path positions use x as row and y as column; a path cell replaces whatever the
                // block loop stored in that array slot.
                objects[path[k].x, path[k].y] = CreateObjectAtPosition(type, position, pathFinder);
                // Path cells end up Forbidden in the grid, overriding the type the block loop
                // filled in.
                LevelGrid.FillCell(path[k], (int)BlockType.Forbidden);
            }
        }
        return objects;
    }

    private Vector3 ConvertGridPositionToWorld(Vector2Int gridPosition, Vector2 offset)
    {
        // Cells sit 3.2 units apart and are centred by integer halving: with 5 columns, columns 0
        // and 4 map to x = -6.4 and 6.4, but with 4 columns they map to -6.4 and 3.2.
        return new Vector3((gridPosition.y - _levelData.gridSize.x / 2) * 3.2f + offset.x, (gridPosition.x - _levelData.gridSize.y / 2) * 3.2f + offset.y, 0);
    }
    
    public Vector2Int ConvertWorldPositionToGridPositionInCells(Vector3 worldPoint)
    {
        return new Vector2Int();
    }

    /// <summary>
    /// Road, start and end points come from their own prefabs; a start point walks the path finder's points.
    /// </summary>
    private GameObject CreateObjectAtPosition(int objectType, Vector3 currentPosition, PathFinder pathFinder = null, bool mergeToOneCell = false)
    {
        // Types other than road, end and start points must be keys of GetPrefabs, or the
        // dictionary indexer throws; BuildCell checks this first.
        var type = (BlockType)objectType;
        var prefab = type == BlockType.Road ? _road : type == BlockType.EndPoint ? endPoint
            : type >= BlockType.StartPoint1 && type <= BlockType.StartPoint4 ? startPoint : GetPrefabs()[type].prefab;
        var obj = Instantiate(prefab, currentPosition, Quaternion.identity, transform);
        // Only objects carrying an EnemySpawner receive the path finder.
        if (pathFinder != null && obj.GetComponent<EnemySpawner>() != null)
            obj.GetComponent<EnemySpawner>().SetMovePointsKeeper(pathFinder);
        return obj;
    }

    private GameObject CreateObjectInsideCellAtPosition(int objectType, Vector3 currentPosition)
    {
        return null;
    }

    public GameObject BuildCell(int objectType, Vector2Int gridPosition)
    {
        // The grid cell takes the type even when no prefab matches, and null is then returned.
        LevelGrid.FillCell(gridPosition, objectType);
        return GetPrefabs().ContainsKey((BlockType)objectType) ? CreateObjectAtPosition(objectType, ConvertGridPositionToWorld(gridPosition, _levelPosition)) : null;
    }

    private Dictionary<BlockType, LevelObjectPrefabWithSettings> GetPrefabs()
    {
        if (_gameObjectPrefabsDictionary == null)
        {
            _gameObjectPrefabsDictionary = new Dictionary<BlockType, LevelObjectPrefabWithSettings>();
            // A null prefab array yields an empty dictionary, and a type listed twice keeps its
            // last pair.
            foreach (var pair in _gameObjectPrefabs ?? new LevelObjectPrefabAndIDPair[0])
                _gameObjectPrefabsDictionary[pair.type] = new LevelObjectPrefabWithSettings { prefab = pair.prefab, isFlipped = pair.isFlipped };
        }
        return _gameObjectPrefabsDictionary;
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
        // Only reloads the data for the number LevelsKeeper now reports; nothing is rebuilt.
        SetLevelData(LevelReader.GetLevelData(GetLevelNumber()));
    }

    public void CreateDecoration(BlockType type)
    {
    }

    public void AddDecorationAndLevelData(Vector3 cellPosition, Vector3 clickPosition, Vector2Int gridPosition, BlockType type)
    {
        // The block table must exist. The remembered cell is where AddTowerAndLevelData places its
        // tower, so that call has to come after this one.
        _levelData.block[gridPosition.x, gridPosition.y] = (int)type;
        _lastDecorationCell = gridPosition;
    }

    /// <summary>
    /// The level data gets a tower of that type in the cell decorated last.
    /// </summary>
    public void AddTowerAndLevelData(TowerTypes tower, WeaponType type)
    {
        if (_levelData.towers == null)
            _levelData.towers = new List<LevelData.TowerObject>();
        _levelData.towers.Add(new LevelData.TowerObject { position = _lastDecorationCell, type = tower });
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
