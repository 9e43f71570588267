/*
 * Spawns towers from prefabs and tracks them in a 2D array indexed by grid position. SetGridSize
 * must run before any add, remove or lookup, since those index the array directly, and a position
 * outside the grid throws.
 */
using UnityEngine;

public class TowersKeeper : MonoBehaviour
{
	public TowerController SpawnTower(TowerController towerPrefab)
	{
		return Instantiate(towerPrefab.gameObject).GetComponent<TowerController>();
	}

	/// <summary>
	/// The towers array gets the grid's size, so every grid position indexes it.
	/// </summary>
	public void SetGridSize(Vector2Int size)
	{
		_gameObjectsGrid = new TowerController[size.x, size.y];
	}

	public void AddTowerToTowersArray(TowerController tower, Vector2Int arrayIndex)
	{
		_gameObjectsGrid[arrayIndex.x, arrayIndex.y] = tower;
	}

	public void RemoveTowerFromTowersArray(TowerController towerToRemove)
	{
		// The tower's own grid position picks the slot, so it must match the index the tower was
		// added with.
		var position = towerToRemove.GetGridPosition();
		_gameObjectsGrid[position.x, position.y] = null;
	}

	public TowerController GetTower(Vector2Int gridPosition)
	{
		return _gameObjectsGrid[gridPosition.x, gridPosition.y];
	}

	protected virtual void UpdateTowers()
	{
	}

	protected TowerController[,] _gameObjectsGrid;
}
