/*
 * Builds a grid of a given size and clears or fills its cells by type.
 */
using UnityEngine;

public interface ILevelGridGeneratable {
    void GenerateGrid(Vector2Int size);
    void ClearCell(Vector2Int position);
    void FillCell(Vector2Int position, int type);
}
