using UnityEngine;

public partial class EditorGrid
{
    [SerializeField] private GameObject _gameObject;
    [SerializeField] private Sprite SpriteGrid1x1;
    [SerializeField] private Sprite SpriteGrid2x2;

    private GameObject _highlightCell;
    private GridCell[,] _cells;
    private TowersKeeper _towersKeeper;

    /// <summary>
    /// World size of one cell; ConvertWorldPositionToGridPositionInCells uses the same 3.2.
    /// </summary>
    public Vector2 CellSize
    {
        get { return new Vector2(3.2f, 3.2f); }
    }

    /// <summary>
    /// Rows and columns, in the order grid positions use.
    /// </summary>
    public Vector2Int GetGridSize()
    {
        return new Vector2Int(_grid.GetLength(0), _grid.GetLength(1));
    }

    public void Initialize(ILevelGridDelegate gridDelegate)
    {
        SetDelegate(gridDelegate);
    }

    public void SetHighlightCell(GameObject highlightCell)
    {
        _highlightCell = highlightCell;
    }

    public void Setup(TowersKeeper towersKeeper, TowerController[] towers)
    {
        _towersKeeper = towersKeeper;
        towersKeeper.SetGridSize(GetGridSize());
    }

    public GridCell GetCell(Vector2Int gridPosition)
    {
        if (_cells == null)
            _cells = new GridCell[_grid.GetLength(0), _grid.GetLength(1)];
        return _cells[gridPosition.x, gridPosition.y] ?? (_cells[gridPosition.x, gridPosition.y] = new GridCell());
    }

    public TowerController GetTowerInCell(Vector2Int gridPosition)
    {
        return _towersKeeper.GetTower(gridPosition);
    }

    public bool IsCellEmpty(Vector2Int gridPosition)
    {
        return gridPosition.x >= 0 && gridPosition.y >= 0 && gridPosition.x < _grid.GetLength(0) && gridPosition.y < _grid.GetLength(1) && _grid[gridPosition.x, gridPosition.y] == (int)BlockType.EmptyBlock;
    }

    public Vector3 GetSnappedPositionFromRealTowerPosition(Vector3 position)
    {
        Vector3 snapped = ConvertWorldPositionToCenterCellPosition(position);
        snapped.z = position.z;
        return snapped;
    }

    public void AddTowerToGrid(TowerController tower, Vector2Int gridPosition)
    {
        FillCell(gridPosition, (int)BlockType.Tower);
        _towersKeeper.AddTowerToTowersArray(tower, gridPosition);
    }

    /// <summary>
    /// Centre of a cell in the world: the inverse of ConvertWorldPositionToGridPositionInCells.
    /// </summary>
    public Vector3 GetRealPositionFromCellPosition(Vector2Int gridPosition)
    {
        return new Vector3((gridPosition.y - _gridCenter.x) * 3.2f, (gridPosition.x - _gridCenter.y) * 3.2f, 0);
    }

    /// <summary>
    /// Offset from a cell's real position to its centre; real positions are centres already.
    /// </summary>
    public Vector3 GetRealCellCenter()
    {
        return Vector3.zero;
    }
}
