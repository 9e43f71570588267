/*
 * Moves this object as the pointer drags, so the scene appears to follow the pointer. After
 * UpdateLimits runs, the position is also kept inside the level grid.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoveByDrag : MonoBehaviour
{
    public float speed;

    private bool _isActive;

    private bool _touchCollidedWithUI;

    private Vector2 _boundsBottomLeft;

    private Vector2 _boundsTopRight;

    private Transform _tr;

    private bool _hasBounds;

    private bool _leaveStartDragArea;

    private Vector3 _previousPointerPosition;

    private void Awake()
    {
        _tr = transform;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A press that starts over UI does not drag for its whole hold.
            _touchCollidedWithUI = EventSystem.current.IsPointerOverGameObject();
            _isActive = !_touchCollidedWithUI;
            _previousPointerPosition = Input.mousePosition;
        }
        if (!_isActive || !Input.GetMouseButton(0))
            return;
        // The world-space pointer move is applied reversed and scaled by speed: a pointer moving
        // from world x 2 to x 3 with speed 1 moves this object 1 to the left.
        var position = _tr.position + (Camera.main.ScreenToWorldPoint(_previousPointerPosition) - Camera.main.ScreenToWorldPoint(Input.mousePosition)) * speed;
        _previousPointerPosition = Input.mousePosition;
        if (_hasBounds)
            position = new Vector3(Mathf.Clamp(position.x, _boundsBottomLeft.x, _boundsTopRight.x), Mathf.Clamp(position.y, _boundsBottomLeft.y, _boundsTopRight.y), position.z);
        _tr.position = position;
    }

    /// <summary>
    /// The camera centre is kept over the level's grid, from its first cell to its last.
    /// </summary>
    public void UpdateLimits()
    {
        var grid = LevelBuilder2d.Instance.Grid;
        var size = grid.GetGridSize();
        _boundsBottomLeft = grid.GetRealPositionFromCellPosition(Vector2Int.zero);
        // For a 10 by 8 grid the bounds are the positions of cells (0, 0) and (9, 7); the level
        // grid must already exist when this runs.
        _boundsTopRight = grid.GetRealPositionFromCellPosition(new Vector2Int(size.x - 1, size.y - 1));
        _hasBounds = true;
    }

    public void ShowUnlockedFlightTowers()
    {
    }
}
