/*
 * Looks up tower stats for four tower types from static per-level tables and hands out the tower
 * and decoration prefabs set in the scene. Each stat getter switches on the type and indexes that
 * type's table by level, and a type outside the four yields 0. Static state is shared by every
 * instance: a level cap, which SetTowerUpgradeLevelOpened sets and MaxLevel reports, and a count
 * of upgrade towers, which PrepareTowers zeroes and UpgradeTowerBuilt and UpgradeTowerSold move.
 */
using UnityEngine;

public class TowersHelper : MonoBehaviour
{
	/// <summary>
	/// Level indexes a three-entry table, so only 0 to 2 are valid and anything else throws; Rocket
	/// at level 1 gives 45.
	/// </summary>
	public static float GetDamage(TowerTypes type, int level)
	{
		float result = 0f;
		switch (type)
		{
		case TowerTypes.Simple:
			result = TowersHelper.SIMPLE_DAMAGES[level];
			break;
		case TowerTypes.Rocket:
			result = TowersHelper.ROCKET_DAMAGES[level];
			break;
		case TowerTypes.Laser:
			result = TowersHelper.LASER_DAMAGES[level];
			break;
		case TowerTypes.Energy:
			result = TowersHelper.ENERGY_DAMAGES[level];
			break;
		}
		return result;
	}

	/// <summary>
	/// Same lookup as GetDamage over the range tables; Laser at level 2 gives 3.
	/// </summary>
	public static float GetRange(TowerTypes type, int level)
	{
		float result = 0f;
		switch (type)
		{
		case TowerTypes.Simple:
			result = TowersHelper.SIMPLE_RANGES[level];
			break;
		case TowerTypes.Rocket:
			result = TowersHelper.ROCKET_RANGES[level];
			break;
		case TowerTypes.Laser:
			result = TowersHelper.LASER_RANGES[level];
			break;
		case TowerTypes.Energy:
			result = TowersHelper.ENERGY_RANGES[level];
			break;
		}
		return result;
	}

	/// <summary>
	/// Delays shrink as the level rises: Simple goes 0.8, 0.7, 0.6.
	/// </summary>
	public static float GetFireDelay(TowerTypes type, int level)
	{
		float result = 0f;
		switch (type)
		{
		case TowerTypes.Simple:
			result = TowersHelper.SIMPLE_FIRE_DELAYS[level];
			break;
		case TowerTypes.Rocket:
			result = TowersHelper.ROCKET_FIRE_DELAYS[level];
			break;
		case TowerTypes.Laser:
			result = TowersHelper.LASER_FIRE_DELAYS[level];
			break;
		case TowerTypes.Energy:
			result = TowersHelper.ENERGY_FIRE_DELAYS[level];
			break;
		}
		return result;
	}

	public static float GetSlowRatio(TowerTypes type, int level)
	{
		// Only lasers get a ratio below 1, with 0.7 at level 0 and 0.5 at level 2; every other
		// type returns 1.
		return type == TowerTypes.Laser ? 0.7f - 0.1f * level : 1f;
	}

	/// <summary>
	/// Only Energy towers have lights, 2, 3 or 4 for levels 0 to 2; any other type or level gives
	/// 0.
	/// </summary>
	public static int GetLightsCount(TowerTypes type, int level)
	{
		int result = 0;
		if (type == TowerTypes.Energy)
		{
			switch (level)
			{
			case 0:
				result = 2;
				break;
			case 1:
				result = 3;
				break;
			case 2:
				result = 4;
				break;
			}
		}
		return result;
	}

	public static int GetPrice(TowerTypes type, int level)
	{
		int result = 0;
		switch (type)
		{
		case TowerTypes.Simple:
			result = TowersHelper.SIMPLE_PRICES[level];
			break;
		case TowerTypes.Rocket:
			result = TowersHelper.ROCKET_PRICES[level];
			break;
		case TowerTypes.Laser:
			result = TowersHelper.LASER_PRICES[level];
			break;
		case TowerTypes.Energy:
			result = TowersHelper.ENERGY_PRICES[level];
			break;
		}
		return result;
	}

	public static int GetSellPrice(TowerTypes type, int level)
	{
		// Sixty percent of the buy price at that level, truncated: Simple at level 0 sells for 25
		// × 0.6 = 15.
		return (int)(TowersHelper.GetPrice(type, level) * 0.6f);
	}

	/// <summary>
	/// Every type takes one cell by one, whatever the type.
	/// </summary>
	public static Vector2Int GetSize(TowerTypes type)
	{
		return new Vector2Int(1, 1);
	}

	/// <summary>
	/// An unassigned prefab field or a type outside the four gives null.
	/// </summary>
	public GameObject GetTowerPrefab(TowerTypes type)
	{
		GameObject result = null;
		switch (type)
		{
		case TowerTypes.Simple:
			result = this.simpleTower;
			break;
		case TowerTypes.Rocket:
			result = this.rocketTower;
			break;
		case TowerTypes.Laser:
			result = this.laserTower;
			break;
		case TowerTypes.Energy:
			result = this.energyTower;
			break;
		}
		return result;
	}

	/// <summary>
	/// The tower prefab behind a type, or null for a type this scene does not offer.
	/// </summary>
	public TowerController GetPrefabOfTower(TowerTypes type)
	{
		var prefab = this.GetTowerPrefab(type);
		return prefab == null ? null : prefab.GetComponent<TowerController>();
	}

	public void PrepareTowers()
	{
		TowersHelper.ResetUpgradeTowersCount();
	}

	public void SetTowerDelegate(EditorGrid grid)
	{
		this._towerDelegate = grid;
	}

	public void SetTowerUpgradeLevelOpened(int level)
	{
		// Caps the level at the last table index: passing 5 stores 2, and passing -1 stores -1,
		// which MaxLevel reads as no cap.
		TowersHelper.TOWER_MAX_LEVEL = Mathf.Min(level, TowersHelper.SIMPLE_DAMAGES.Length - 1);
	}

	/// <summary>
	/// Tower prefabs in interface button order; a type without a prefab is left out.
	/// </summary>
	public TowerController[] GetTowersForInterface()
	{
		return this.GetTowers();
	}

	public TowerController[] GetTowers()
	{
		var towers = new System.Collections.Generic.List<TowerController>();
		// Because a missing prefab is skipped, positions in the result need not match the type
		// positions in this list.
		foreach (var type in new[] { TowerTypes.Simple, TowerTypes.Rocket, TowerTypes.Laser, TowerTypes.Energy })
		{
			var tower = this.GetPrefabOfTower(type);
			if (tower != null)
				towers.Add(tower);
		}
		return towers.ToArray();
	}

	/// <summary>
	/// The tower an editor tower or weapon block stands for, or null for other blocks.
	/// </summary>
	public TowerInfo GetTowerInfoByButtonType(BlockType type)
	{
		if (type == BlockType.TowerCellTop || type == BlockType.TowerCellRight || type == BlockType.TowerCellBottom || type == BlockType.TowerCellLeft)
			return new TowerInfo { tower = TowerTypes.Simple };
		if (type == BlockType.WeaponInMayanFirst || type == BlockType.WeaponInMayanSecond)
			return new TowerInfo { tower = TowerTypes.Energy };
		return null;
	}

	/// <summary>
	/// The object the editor shows for a block: the decoration prefab for that block type.
	/// </summary>
	public GameObject GetTowerBySecondaryTextureType(BlockType type)
	{
		foreach (var pair in this.decorations)
			if (pair.type == type)
				return pair.prefab;
		// With no matching entry the first decoration is returned, and an empty array gives null.
		return this.decorations.Length > 0 ? this.decorations[0].prefab : null;
	}

	public static bool IsDistanceCircle()
	{
		return false;
	}

	public static int MaxLevel()
	{
		// -1 means uncapped and returns the top index 2; the field starts at 0, so before any cap
		// is set this returns 0.
		return TowersHelper.TOWER_MAX_LEVEL == -1 ? TowersHelper.SIMPLE_DAMAGES.Length - 1 : TowersHelper.TOWER_MAX_LEVEL;
	}

	public static void ResetUpgradeTowersCount()
	{
		TowersHelper.s_UpgradeTowersCount = 0;
	}

	public static void UpgradeTowerBuilt()
	{
		TowersHelper.s_UpgradeTowersCount++;
	}

	public static void UpgradeTowerSold()
	{
		// Clamped so more sales than builds leave the count at 0 rather than negative.
		TowersHelper.s_UpgradeTowersCount--;
		if (TowersHelper.s_UpgradeTowersCount < 0)
		{
			TowersHelper.s_UpgradeTowersCount = 0;
		}
	}

	[Header(":::")]
	[Header("::Simple::")]
	[SerializeField]
	private GameObject simpleTower;

	/// <summary>
	/// Each table holds one entry per level; MaxLevel and the cap use the length of SIMPLE_DAMAGES
	/// for every type, so all tables must keep the same length.
	/// </summary>
	private static float[] SIMPLE_DAMAGES = new float[] { 10f, 18f, 30f };

	private static float[] SIMPLE_RANGES = new float[] { 2f, 2.5f, 3f };

	private static float[] SIMPLE_FIRE_DELAYS = new float[] { 0.8f, 0.7f, 0.6f };

	private static int[] SIMPLE_PRICES = new int[] { 25, 30, 45 };

	[SerializeField]
	[Header("::Bomb::")]
	private GameObject rocketTower;

	private static float[] ROCKET_DAMAGES = new float[] { 25f, 45f, 70f };

	private static float[] ROCKET_RANGES = new float[] { 2.5f, 3f, 3.5f };

	private static float[] ROCKET_FIRE_DELAYS = new float[] { 2f, 1.8f, 1.6f };

	private static int[] ROCKET_PRICES = new int[] { 40, 50, 70 };

	[SerializeField]
	[Header("::Laser::")]
	private GameObject laserTower;

	private static float[] LASER_DAMAGES = new float[] { 6f, 10f, 15f };

	private static float[] LASER_RANGES = new float[] { 2f, 2.5f, 3f };

	private static float[] LASER_FIRE_DELAYS = new float[] { 0.5f, 0.45f, 0.4f };

	private static int[] LASER_PRICES = new int[] { 35, 45, 60 };

	[Header("::Laser::")]
	[SerializeField]
	private GameObject energyTower;

	private static float[] ENERGY_DAMAGES = new float[] { 15f, 25f, 40f };

	private static float[] ENERGY_RANGES = new float[] { 2f, 2.5f, 3f };

	private static float[] ENERGY_FIRE_DELAYS = new float[] { 1.5f, 1.3f, 1.1f };

	private static int[] ENERGY_PRICES = new int[] { 50, 60, 80 };

	/// <summary>
	/// Shared by all instances and changed only through the three static upgrade-count methods.
	/// </summary>
	private static int s_UpgradeTowersCount;

	[SerializeField]
	private LevelObjectPrefabAndIDPair[] decorations = new LevelObjectPrefabAndIDPair[0];

	private EditorGrid _towerDelegate;

	private static int TOWER_MAX_LEVEL;
}
