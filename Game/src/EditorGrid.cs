/*
 * Tracks which cells of a level-editor grid are taken and turns mouse releases into cell clicks
 * for a delegate. GenerateGrid must run first: it sizes the int grid, fixes its centre and draws
 * the grid lines, and until then the cursor, the conversions and the availability check fall back
 * to no-ops, (-1, -1) or false. While the left button is held, Update snaps the cursor transform
 * to the nearest cell centre. On release, OnMouseUp converts that cursor position to grid indices,
 * checks that the footprint set by SetCursorSizeAndRange is empty and not under UI, and then calls
 * the delegate's GridClicked; otherwise it reports GridClickedOutside. FillCell and ClearCell edit
 * the occupancy that this check reads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public partial class EditorGrid : MonoBehaviour, ILevelGridGeneratable
{
    private Transform _cursorTransform;
    private Transform _cursorTowerTransform;
    private Transform _cursorTowerRangeCircleTransform;
    private SpriteRenderer _cursorSpriteRenderer;
    private SpriteRenderer _cursorTowerSpriteRenderer;
    private Sprite _defaultTowerCursorSprite;
    /// <summary>
    /// Footprint of the current cursor in cells, set by SetCursorSizeAndRange. It drives both the
    /// availability check and the block-type adjustment in OnMouseUp.
    /// </summary>
    private Vector2Int _cellSize;

    /// <summary>
    /// Indexed [row, column], sized [size.y, size.x] by GenerateGrid. Every position passed to it
    /// comes from ConvertWorldPositionToGridPositionInCells, which already returns that order.
    /// </summary>
    private int[,] _grid;
    private Vector2Int _gridCenter;

    private ILevelGridDelegate _delegate;
    private LineRenderer _lineRenderer;
    private float _timeToHideLineRenderer;

    private void Start()
    {
        
    }

    private void Update()
    {
        // The cursor moves only while the button is held, so OnMouseUp reads the last snapped cell
        // rather than the raw release point. The raw point is passed to the delegate separately.
        if (_cursorTransform != null && _grid != null && Input.GetMouseButton(0))
            _cursorTransform.position = ConvertWorldPositionToCenterCellPosition(Camera.main.ScreenToWorldPoint(Input.mousePosition));
    }

    private void OnMouseDown()
    {
    }

    private void OnMouseUp()
    {
        // Any failed condition is routed to GridClicked. That includes a position off the grid, an
        // occupied cell in the footprint, a missing delegate or cursor, or a release over UI.
        if(_cursorTransform != null && _grid != null && _delegate != null && IsCellsAvaliableForBuild(ConvertWorldPositionToGridPositionInCells(_cursorTransform.position), _cellSize) &&!IsPointerOverUIObject())
        {
            // The grid stores [x, y] while the delegate gets the converted position. The block
            // type is decremented by 1 for multi-cell cursors.
            _delegate.GridClicked(_cursorTransform.position, Camera.main.ScreenToWorldPoint(Input.mousePosition), ConvertWorldPositionToGridPositionInCells(_cursorTransform.position), (BlockType)_grid[ConvertWorldPositionToGridPositionInCells(_cursorTransform.position).x, ConvertWorldPositionToGridPositionInCells(_cursorTransform.position).y] - (_cellSize.x < 2 ? 0 : 1));
        }
        else
            GridClicked();
    }

    /// <summary>
    /// With no delegate set, the outside click is silently dropped.
    /// </summary>
    private void GridClicked()
    {
        if (_delegate != null)
            _delegate.GridClickedOutside();
    }

    private bool IsCellsAvaliableForBuild(Vector2Int position, Vector2Int size)
    {
        // Also catches the (-1, -1) that the conversion returns before GenerateGrid.
        if (_grid == null || position.x < 0 || position.y < 0 || position.x >= _grid.GetLength(0) || position.y >= _grid.GetLength(1))
            return false;

        // Checks the size.x by size.y cells centred on position; cells past the grid's edges are
        // skipped.
        for(int i = Mathf.Max(0, position.x - size.x / 2); i < position.x - size.x / 2 + size.x && i < _grid.GetLength(0); i++)
        {
            // For a 2x2 footprint at (3, 7), i runs 2..3 and j runs 6..7, so the cell sits at the
            // lower-right of the block. For 1x1, only (3, 7) itself is checked.
            for(int j = Mathf.Max(0, position.y - size.y / 2); j < position.y - size.y / 2 + size.y && j < _grid.GetLength(1); j++)
            {
                if (_grid[i, j] != (int)BlockType.EmptyBlock)
                    return false;
            }
        }

        return true;
    }

    private Vector2 ConvertWorldPositionToCenterCellPosition(Vector3 worldPoint)
    {
        if (_grid == null)
            return Vector2.zero;

        // Cells are 3.2 world units apart. For example, x = 7 gives round(2.19) = 2, which snaps
        // to 6.4.
        int x = Mathf.RoundToInt(worldPoint.x / 3.2f);
        int y = Mathf.RoundToInt(worldPoint.y / 3.2f);

        return new Vector2(x * 3.2f, y * 3.2f);
    }

    public Vector2Int ConvertWorldPositionToGridPositionInCells(Vector3 worldPoint)
    {
        // Negative indices make IsCellsAvaliableForBuild reject the click.
        if (_grid == null)
            return new Vector2Int(-1, -1);

        int x = Mathf.RoundToInt(worldPoint.x / 3.2f);
        // For a 10x8 grid the centre is (5, 4), and the world point (6.4, -3.2) gives x = 2 and y
        // = -1, so the result is (4 - 1, 5 + 2) = (3, 7). That is row 3 and column 7, which are
        // valid because the grid is 8 by 10.
        int y = Mathf.RoundToInt(worldPoint.y / 3.2f);
        // Components are swapped: x gets row centre + y, and y gets column centre + x.
        return new Vector2Int(_gridCenter.y + y, _gridCenter.x + x);
    }

    private bool IsPointerOverUIObject()
    {
        // Any EventSystem raycast hit counts, so a release over any UI element is treated as
        // outside the grid.
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }

    public void SetDelegate(ILevelGridDelegate newDelegate)
    {
        this._delegate = newDelegate;
    }


    #region ILevelGridGeneratable


    public void GenerateGrid(Vector2Int size)
    {
        // A new int array is all zeros, so the explicit fill below is what makes every cell
        // EmptyBlock, whatever that value is.
        _grid = new int[size.y, size.x];
        // Integer division, so an odd width of 7 puts the centre at column 3.
        _gridCenter = new Vector2Int(size.x / 2, size.y / 2);
        for(int i = 0; i < size.y; i++)
        {
            for(int j = 0; j < size.x; j++)
            {
                _grid[i, j] = (int)BlockType.EmptyBlock;
            }
        }

        AddLineRenderer(size);
    }

    private void AddLineRenderer(Vector2Int size)
    {
        _lineRenderer = GetComponent<LineRenderer>();
        if (_lineRenderer == null)
            _lineRenderer = gameObject.AddComponent<LineRenderer>();

        // Two endpoints per line: one horizontal line per row and one vertical line per column.
        Vector3[] positions = new Vector3[size.y * 2 + size.x * 2];

        for(int i = 0; i < size.y; i++)
        {
            // Horizontal lines sit at i * 3.2. For 8 rows that gives 0 to 22.4, which the shift
            // below moves to -12.8 to 9.6.
            positions[2 * i] = new Vector3(-size.x * 3.2f, i * 3.2f, 0);
            positions[2 * i + 1] = new Vector3(size.x * 3.2f, i * 3.2f, 0);
        }

        for (int i = 0; i < size.x; i++)
        {
            positions[2 * size.y + 2 * i] = new Vector3(i * 3.2f, -size.y * 3.2f, 0);
            positions[2 * size.y + 2 * i + 1] = new Vector3(i * 3.2f, size.y * 3.2f, 0);
        }

        // The loop steps by two because each line is a pair of consecutive endpoints.
        for(int i = 0; i < positions.Length;)
        {
            // Shifts all lines by half the grid so the grid is centred on the origin.
            positions[i] = new Vector3(positions[i].x - size.x * 3.2f / 2, positions[i].y - size.y * 3.2f / 2, 0);
            positions[i + 1] = new Vector3(positions[i + 1].x - size.x * 3.2f / 2, positions[i + 1].y - size.y * 3.2f / 2, 0);
            i += 2;
        }
        
        _lineRenderer.positionCount = positions.Length;
        _lineRenderer.SetPositions(positions);
    }

    public void AddLineRendererPermanent(Vector2Int size)
    {
        // Moves the object to the origin only if it stays inside the bounds for all offsets from 0
        // to 99. Otherwise it is left where it is.
        for (int i = 0; i < 100; i++)
        {
            // The check adds the same offset i to both axes, so a single axis leaving the bounds
            // stops the move.
            if (!(_gameObject.transform.position.x + i >= -size.x * 3.2f / 2
                && _gameObject.transform.position.x + i <= size.x * 3.2f / 2
                && _gameObject.transform.position.y + i >= -size.y * 3.2f / 2
                && _gameObject.transform.position.y + i <= size.y * 3.2f / 2))
            {
                break;
            }
            if (i == 99)
            {
                _gameObject.transform.position = Vector2.zero;
            }
        }
        // The grid sprite goes on the Grid sorting layer and the lines on GridLines. This keeps
        // the two layers' draw order independent.
        _gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Grid";
        _gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1;

        _lineRenderer = GetComponent<LineRenderer>();
        if (_lineRenderer != null)
            GameObject.DestroyImmediate(_lineRenderer);
        // The old LineRenderer is destroyed and a new one added, so repeat calls start from fresh
        // settings.
        _lineRenderer = gameObject.AddComponent<LineRenderer>();

        _lineRenderer.widthMultiplier = 0.05f;
        // Faint white at 15% alpha. ShowLineRenderer switches the same renderer to opaque red.
        _lineRenderer.startColor = _lineRenderer.endColor = new Vector4(1, 1, 1, 0.15f);
        _lineRenderer.sortingLayerName = "GridLines";

        Vector3[] positions = new Vector3[size.y * 2 + size.x * 2];

        for (int i = 0; i < size.y; i++)
        {
            positions[2 * i] = new Vector3(-size.x * 3.2f, i * 3.2f, 0);
            positions[2 * i + 1] = new Vector3(size.x * 3.2f, i * 3.2f, 0);
        }

        for (int i = 0; i < size.x; i++)
        {
            positions[2 * size.y + 2 * i] = new Vector3(i * 3.2f, -size.y * 3.2f, 0);
            positions[2 * size.y + 2 * i + 1] = new Vector3(i * 3.2f, size.y * 3.2f, 0);
        }

        for (int i = 0; i < positions.Length;)
        {
            positions[i] = new Vector3(positions[i].x - size.x * 3.2f / 2, positions[i].y - size.y * 3.2f / 2, 0);
            positions[i + 1] = new Vector3(positions[i + 1].x - size.x * 3.2f / 2, positions[i + 1].y - size.y * 3.2f / 2, 0);
            i += 2;
        }

        _lineRenderer.positionCount = positions.Length;
        _lineRenderer.SetPositions(positions);
    }

    private void ShowLineRenderer()
    {
        // Highlights the grid in red and sets the time to hide it, 3 seconds ahead.
        _timeToHideLineRenderer = Time.time + 3;
        // The width and layer are reapplied here because ShowLineRenderer may run on a renderer
        // created by AddLineRenderer, which sets neither.
        _lineRenderer.widthMultiplier = 0.05f;
        _lineRenderer.startColor = _lineRenderer.endColor = new Vector4(1, 0, 0, 1);
        _lineRenderer.sortingLayerName = "GridLines";
    }

    public void ClearCell(Vector2Int position)
    {
        // Freed cells pass the footprint check on the next release.
        _grid[position.x, position.y] = (int)BlockType.EmptyBlock;
    }

    public void FillCell(Vector2Int position, int type)
    {
        // The stored type is what OnMouseUp casts to BlockType for the delegate, less 1 for
        // multi-cell cursors.
        _grid[position.x, position.y] = type;
    }

    public void SetCursorTransform(Transform tr)
    {
        this._cursorTransform = tr;
    }

    public void SetCursorRangeTransform(Transform tr)
    {
        this._cursorTowerRangeCircleTransform = tr;
    }

    public void SetTowerCursorTransform(Transform tr)
    {
        this._cursorTowerTransform = tr;
    }

    public void SetCursorActive(bool isActive)
    {
        // All three cursor transforms must already be set through their setters, or this call
        // fails.
        this._cursorTransform.gameObject.SetActive(isActive);
        this._cursorTowerTransform.gameObject.SetActive(isActive);
        this._cursorTowerRangeCircleTransform.gameObject.SetActive(isActive);
    }

    public void SetCursorSprite(Sprite sprite)
    {
        this._cursorTowerSpriteRenderer.sprite = sprite != null ? sprite : this._defaultTowerCursorSprite;
    }

    public void SetCursorSizeAndRange(Vector2Int size, float range)
    {
        this._cursorSpriteRenderer.transform.localScale = new Vector3(size.x, size.y, 1);
        // Any width of 2 or more uses the 2x2 sprite, while the scale still follows the full size.
        if (size.x < 2)
        {
            this._cursorSpriteRenderer.sprite = SpriteGrid1x1;
        }
        else
        {
            this._cursorSpriteRenderer.sprite = SpriteGrid2x2;
        }
        this._cellSize = size;
        // Range is a radius, so the circle's scale is twice the range.
        this._cursorTowerRangeCircleTransform.localScale = new Vector3(range * 2, range * 2, 1);
    }
    #endregion
}
