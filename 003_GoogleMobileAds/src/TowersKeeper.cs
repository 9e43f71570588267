using UnityEngine;

public class TowersKeeper : MonoBehaviour
{
	public TowerController SpawnTower(TowerController towerPrefab)
	{
		return Instantiate(towerPrefab.gameObject).GetComponent<TowerController>();
	}

	public void AddTowerToTowersArray(TowerController tower, Vector2Int arrayIndex)
	{
		if (_gameObjectsGrid == null || _gameObjectsGrid.GetLength(0) <= arrayIndex.x || _gameObjectsGrid.GetLength(1) <= arrayIndex.y)
		{
			var grown = new TowerController[Mathf.Max(arrayIndex.x + 1, _gameObjectsGrid == null ? 0 : _gameObjectsGrid.GetLength(0)), Mathf.Max(arrayIndex.y + 1, _gameObjectsGrid == null ? 0 : _gameObjectsGrid.GetLength(1))];
			if (_gameObjectsGrid != null)
				for (int i = 0; i < _gameObjectsGrid.GetLength(0); i++)
					for (int j = 0; j < _gameObjectsGrid.GetLength(1); j++)
						grown[i, j] = _gameObjectsGrid[i, j];
			_gameObjectsGrid = grown;
		}
		_gameObjectsGrid[arrayIndex.x, arrayIndex.y] = tower;
	}

	public void RemoveTowerFromTowersArray(TowerController towerToRemove)
	{
		if (_gameObjectsGrid == null)
			return;
		for (int i = 0; i < _gameObjectsGrid.GetLength(0); i++)
			for (int j = 0; j < _gameObjectsGrid.GetLength(1); j++)
				if (_gameObjectsGrid[i, j] == towerToRemove)
					_gameObjectsGrid[i, j] = null;
	}

	public TowerController GetTower(Vector2Int gridPosition)
	{
		if (_gameObjectsGrid == null || gridPosition.x < 0 || gridPosition.y < 0 || gridPosition.x >= _gameObjectsGrid.GetLength(0) || gridPosition.y >= _gameObjectsGrid.GetLength(1))
			return null;
		return _gameObjectsGrid[gridPosition.x, gridPosition.y];
	}

	protected virtual void UpdateTowers()
	{
	}

	/// <summary>
	/// Towers are held by grid cell, so a grid position indexes this array directly.
	/// </summary>
	protected TowerController[,] _gameObjectsGrid;
}
