using UnityEngine;

public class TowersKeeper
{
	public void AddTowerToTowersArray(TowerController tower, Vector2Int arrayIndex)
	{
	}

	public void RemoveTowerFromTowersArray(TowerController towerToRemove)
	{
	}

	public TowerController GetTower(Vector2Int gridPosition)
	{
		return null;
	}

	protected virtual void UpdateTowers()
	{
	}

	/// <summary>
	/// Towers are held by grid cell, so a grid position indexes this array directly.
	/// </summary>
	protected TowerController[,] _gameObjectsGrid;
}
