/*
 * Receives each built tower together with its array index in the keeper.
 */
using UnityEngine;

internal interface ITowersKeeper
{
    void TowerWasBuilt(TowerController tower, Vector2Int arrayIndex);
}
