/*
 * Declares a static instance field and a dictionary that groups bullet GameObjects into lists
 * keyed by tower type.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletsPool
{
	private static BulletsPool _instance;

	private Dictionary<TowerTypes, List<GameObject>> _pool;

	public static BulletsPool Instance()
	{
		return null;
	}

	public void Reset()
	{
	}

	public GameObject GetBullet(TowerTypes towerType)
	{
		return null;
	}

	public void AddToPool(GameObject bullet, TowerTypes towerType)
	{
	}
}
