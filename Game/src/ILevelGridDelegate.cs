/*
 * Handles clicks on or outside the grid and reports whether a cell is empty.
 */
using UnityEngine;

public interface ILevelGridDelegate {
    void GridClicked(Vector3 cellPosition, Vector3 clickPosition, Vector2Int gridPosition, BlockType type);
    void GridClickedOutside();

    bool IsCellEmpty(Vector2Int gridPosition);
}
