/*
 * Receives each tower that was built with its grid position, and a notice when level building
 * finishes.
 */
using UnityEngine;

public interface ILevelBuilderDelegate {
    void TowerWasBuilt(TowerController tower, Vector2Int gridPosition);
    void LevelBuildingFinished();
}
