/*
 * Level editor controller: it builds a LevelData of _levelSize for _level, instantiates an
 * EditorGrid and registers itself as the grid's delegate to receive cell clicks. _buildMode 1
 * records clicked cells into the chosen path, and 2 places decorations of the chosen block type
 * through LevelBuilder2d with preview objects. A click outside the grid leaves the mode. Save
 * writes the level as XML, keeping only paths of two or more points.
 */
using System.Collections.Generic;
using UnityEngine;

public class EditorController : MonoBehaviour, ILevelGridDelegate
{
    [SerializeField] private GameObject _editorGridPrefab;
    [SerializeField] private GameObject _levelBuilderPrefab;
    [SerializeField] private GameObject _temporaryObjectPrefab;
    [SerializeField] private TowersHelper _towersHelper;
    [SerializeField] private int _level;
    [SerializeField] private Vector2Int _levelSize;
    [SerializeField] private bool _autocompleteLevel;

    private LevelData _levelData;
    private LevelBuilder2d _builder;

    private BlockType _currentBlockType;
    private int _buildMode;
    private int _pathNumber;

    private GameObject[,] _gameObjectsGrid;
    private List<GameObject> _temporaryObjects;
    private List<GameObject> _decorationObjects;
    private List<GameObject> _towerObjects;

    private void Start()
    {
        // block is indexed [y, x], as IsCellEmpty and the remove methods also read it.
        _levelData = new LevelData
        {
            level = _level,
            gridSize = _levelSize,
            block = new int[_levelSize.y, _levelSize.x],
            path = new List<List<Vector2Int>>()
        };

        _temporaryObjects = new List<GameObject>();
        _decorationObjects = new List<GameObject>();
        _towerObjects = new List<GameObject>();

        // The component is taken straight from the prefab reference; nothing is instantiated for
        // it.
        _builder = _levelBuilderPrefab.GetComponent<LevelBuilder2d>();
        _builder.SetLevelData(_levelData);

        _gameObjectsGrid = new GameObject[_levelSize.y, _levelSize.x];
        EditorGrid gameGrid = Instantiate(_editorGridPrefab).GetComponent<EditorGrid>();
        gameGrid.SetCursorTransform(GameObject.FindWithTag("LevelCard_Cursor").transform);
        gameGrid.SetCursorRangeTransform(GameObject.FindWithTag("LevelCard_Cursor_Range_Circle").transform);
        gameGrid.SetTowerCursorTransform(GameObject.FindWithTag("LevelCard_Cursor_Tower").transform);
        gameGrid.GenerateGrid(_levelSize);
        gameGrid.SetDelegate(this);
    }

    private void Update()
    {
        // Every left-button release asks the builder for a decoration of the current type,
        // whatever the build mode.
        if(Input.GetMouseButtonUp(0))
        {
            _builder.CreateDecoration(_currentBlockType);
        }
    }

    public void ChooseObjectType(BlockType type)
    {
        this._currentBlockType = type;
        // Also empties every path while keeping their count; since Save skips short paths, the
        // file written here holds no paths.
        ChangeBuildMode(2);

        for(int i = 0; i < _levelData.path.Count; i++)
        {
            _levelData.path[i] = new List<Vector2Int>();
        }

        this.Save();
    }

    private void ChangeBuildMode(int mode)
    {
        this._buildMode = mode;
    }

    public void PathButtonClicked(int number)
    {
        // Buttons are 1-based and paths are 0-based. Paths up to this one are appended, so the
        // buttons may be used in any order.
        _pathNumber = number - 1;

        // Update and GridClickedOutside then pass EmptyBlock on while a path is being drawn.
        _currentBlockType = BlockType.EmptyBlock;

        while (_levelData.path.Count <= _pathNumber)
            _levelData.path.Add(new List<Vector2Int>());

        ChangeBuildMode(1);
        Debug.Log("path: " + (_pathNumber + 1));
    }

    public void GridClicked(Vector3 cellPosition, Vector3 clickPosition, Vector2Int gridPosition, BlockType type)
    {
        if(_buildMode == 2)
        {
            // The grid's reported type is replaced by the chosen one; EmptyBlock places nothing.
            type = _currentBlockType;
            if(type != BlockType.EmptyBlock)
            {
                _builder.AddDecorationAndLevelData(cellPosition, clickPosition, gridPosition, type);
            }
        }
        else if(_buildMode == 1)
        {
            // Repeated clicks on one cell add it once, but a cell can recur after other cells.
            if (_levelData.path[_pathNumber].Count == 0 || _levelData.path[_pathNumber][_levelData.path[_pathNumber].Count - 1] != gridPosition)
                _levelData.path[_pathNumber].Add(gridPosition);
        }
        
        
        // && binds before ||, so previews are made for non-empty decorations and every path click.
        // Without a TowersHelper the method returns here, after path data is stored but before
        // tower tracking.
        if(_buildMode == 2 && type != BlockType.EmptyBlock || _buildMode == 1)
        {
            if (_towersHelper == null)
                return;
            GameObject placedObject;
            if (_buildMode == 2)
            {
                placedObject = Instantiate(_towersHelper.GetTowerBySecondaryTextureType(type), cellPosition, Quaternion.identity);
            }
            else
            {
                placedObject = Instantiate(_temporaryObjectPrefab, cellPosition, Quaternion.identity);
                _temporaryObjects.Add(placedObject);
            }
            placedObject.GetComponent<SpriteRenderer>().sortingOrder = 1;

            if (_buildMode == 2)
                _decorationObjects.Add(placedObject);
        }

        // A tower-type placement is tracked both as a decoration and as a tower, using the object
        // just added to _decorationObjects.
        if (type == BlockType.TowerCellTop || type == BlockType.TowerCellRight || type == BlockType.TowerCellBottom || type == BlockType.TowerCellLeft || type == BlockType.WeaponInMayanFirst || type == BlockType.WeaponInMayanSecond)
            _towerObjects.Add(_decorationObjects[_decorationObjects.Count - 1]);
    }

    public void GridClickedOutside()
    {
        // Leaving decoration mode undoes the last decoration and clears its cell; path markers are
        // destroyed but path points kept.
        if(_buildMode == 2)
            this.RemoveLastDecorationObject();
        _buildMode = 0;
        this.RemoveTemporaryObjects();

        if (_towersHelper != null)
        {
            TowerInfo info = _towersHelper.GetTowerInfoByButtonType(this._currentBlockType);
            if (info != null)
            {
                LevelBuilder2d.WeaponType type = LevelBuilder2d.WeaponType.Default;
                // Weapon type comes from the two Mayan block types; any other tower type gets
                // Default.
                if (_currentBlockType == BlockType.WeaponInMayanFirst)
                    type = LevelBuilder2d.WeaponType.MayanFirst;
                else if (_currentBlockType == BlockType.WeaponInMayanSecond)
                    type = LevelBuilder2d.WeaponType.MayanSecond;

                this._builder.AddTowerAndLevelData(info.tower, type);
            }
        }
    }

    public bool IsCellEmpty(Vector2Int gridPosition)
    {
        // Out-of-range positions throw.
        return _levelData.block[gridPosition.y, gridPosition.x] == (int)BlockType.EmptyBlock;
    }

    public void Save()
    {
        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(LevelData));

        // One file per level number, overwritten on each save.
        System.IO.StreamWriter writer = new System.IO.StreamWriter(Application.persistentDataPath + "/" + "MyLevel" + _levelData.level + ".xml");

        LevelData data = new LevelData();
        data.path = new List<List<Vector2Int>>();

        for (int i = 0; i < _levelData.path.Count; i++)
        {
            if (_levelData.path[i].Count >= 2)
                data.path.Add(_levelData.path[i]);
        }

        data.gridSize = _levelSize;
        data.level = _levelData.level;
        data.time = _levelData.time;
        data.autocompleteFinish = _autocompleteLevel;
        // Arrays are assigned by reference, so the live grid is what gets serialized.
        data.block = this._levelData.block;

        serializer.Serialize(writer, data);
        writer.Close();
    }


    private void RemoveTemporaryObjects()
    {
        for (int i = 0; i < _temporaryObjects.Count; i++)
            Destroy(_temporaryObjects[i]);
        _temporaryObjects = new List<GameObject>();
    }

    private void RemoveAllDecorationObjects()
    {
        for (int i = 0; i < _decorationObjects.Count; i++)
        {
            Destroy(_decorationObjects[i]);
            // Destroy is deferred to the end of the frame, so the transform is still readable
            // here. For grid 10 × 8 at position (2, 3), the row is 8 - 3 = 5 and the column is 2 +
            // 5 = 7.
            _levelData.block[_levelData.gridSize.y - (int)_decorationObjects[i].transform.position.y, (int)_decorationObjects[i].transform.position.x + _levelData.gridSize.x / 2] = (int)BlockType.EmptyBlock;
        }
        _decorationObjects = new List<GameObject>();
    }

    private void RemoveLastDecorationObject()
    {
        if (_decorationObjects.Count > 0)
        {
            Destroy(_decorationObjects[_decorationObjects.Count - 1]);
            // This mapping divides by a 3.2 cell size and rounds: for grid 10 × 8 at position
            // (6.4, -3.2), the row is 4 - 1 = 3 and the column is 2 + 5 = 7.
            _levelData.block[_levelData.gridSize.y / 2 + Mathf.RoundToInt(_decorationObjects[_decorationObjects.Count - 1].transform.position.y / 3.2f), Mathf.RoundToInt(_decorationObjects[_decorationObjects.Count - 1].transform.position.x / 3.2f) + _levelData.gridSize.x / 2] = (int)BlockType.EmptyBlock;


            _decorationObjects.RemoveAt(_decorationObjects.Count - 1);

        }
    }

    private void RemoveAllTowers()
    {
        for (int i = 0; i < _towerObjects.Count; i++)
        {
            Destroy(_towerObjects[i]);
            // Same truncating mapping as RemoveAllDecorationObjects.
            _levelData.block[_levelData.gridSize.y - (int)_towerObjects[i].transform.position.y, (int)_towerObjects[i].transform.position.x + _levelData.gridSize.x / 2] = (int)BlockType.EmptyBlock;
        }
        _towerObjects = new List<GameObject>();
    }

    private void RemoveLastTower()
    {
        if (_towerObjects.Count > 0)
        {
            Destroy(_towerObjects[_towerObjects.Count - 1]);
            _levelData.block[_levelData.gridSize.y - (int)_towerObjects[_towerObjects.Count - 1].transform.position.y, (int)_towerObjects[_towerObjects.Count - 1].transform.position.x + _levelData.gridSize.x / 2] = (int)BlockType.EmptyBlock;


            _towerObjects.RemoveAt(_towerObjects.Count - 1);

        }
    }
}
