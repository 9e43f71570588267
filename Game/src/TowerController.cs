using Landetor.Code.Shared.Constants;
using UnityEngine;

/// <summary>
/// A built tower: it aims at the enemy in range that has walked furthest and fires a bullet, rocket
/// or lightning every attack delay. Values per level come from TowersHelper.
/// </summary>
public class TowerController : MonoBehaviour, ITower
{
    [SerializeField] private TowerTypes _type;
    [SerializeField] private GameObject _bulletPrefab;
    [SerializeField] private TowerHeadController _head;
    [SerializeField] private Sounds _buildSound = Sounds.TowerBuild;
    [SerializeField] private int _width = 1;
    [SerializeField] private int _height = 1;
    /// <summary>
    /// Defaults to this object's own transform in Awake.
    /// </summary>
    [SerializeField] protected Transform _towerTransform;

    protected TowerController _rightTower;
    protected TowerController _upTower;
    protected TowerController _leftTower;
    protected TowerController _downTower;
    protected TowerController _upRightTower;
    protected TowerController _upLeftTower;
    protected TowerController _downRightTower;
    protected TowerController _downLeftTower;

    private int _level;
    private bool _activated;
    private bool _selected;
    private float _fireTimer;
    private Vector2Int _gridPosition;

    private void Awake()
    {
        if (_towerTransform == null)
            _towerTransform = transform;
    }

    private void Update()
    {
        if (!_activated)
            return;

        // Scaled time, so towers speed up and pause with the game. With no target the timer stays
        // at or below zero, so the tower fires in the first frame an enemy comes in range.
        _fireTimer -= Time.deltaTime;
        if (_fireTimer > 0)
            return;

        var target = FindTarget();
        if (target == null)
            return;

        // The delay restarts only when a shot is actually fired.
        _fireTimer = GetAttackDelay();
        Fire(target);
    }

    /// <summary>
    /// The enemy in range that has walked furthest along its path, or null.
    /// </summary>
    private EnemyController FindTarget()
    {
        // Range is in cells and is turned into world units by the cell width. For example, range 3
        // with cells 2 wide gives 6. With no grid the cell counts as 1.
        var range = GetRange() * GetCellWorldSize();
        EnemyController best = null;
        // Every enemy in the scene is checked on each firing attempt.
        foreach (var enemy in FindObjectsOfType<EnemyController>())
        {
            // Measured in 2D, ignoring z. An enemy exactly at the range still counts.
            if (Vector2.Distance(enemy.transform.position, transform.position) > range)
                continue;
            // Strictly greater, so on a tie the enemy found first stays the target.
            if (best == null || enemy.GetPassedDistance() > best.GetPassedDistance())
                best = enemy;
        }
        return best;
    }

    private void Fire(EnemyController target)
    {
        if (_head != null)
        {
            var direction = target.transform.position - transform.position;
            _head.RotateTo(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
            _head.Shot();
        }

        // With no shot prefab the damage and slow land on the target at once.
        if (_bulletPrefab == null)
        {
            target.SetDamage(GetAttackDamage(), GetSlowRatio());
            return;
        }

        var shot = Instantiate(_bulletPrefab, transform.position, Quaternion.identity);
        var lightning = shot.GetComponent<Lightning>();
        // A lightning shot takes damage and jump count but no slow ratio. The return keeps it from
        // being treated as a bullet.
        if (lightning != null)
        {
            lightning.Damage = GetAttackDamage();
            lightning.Jumps = TowersHelper.GetLightsCount(_type, _level);
            lightning.SetTarget(target.transform, transform.position);
            return;
        }

        // Any other shot prefab must carry a BulletController.
        var bullet = shot.GetComponent<BulletController>();
        bullet.Damage = GetAttackDamage();
        bullet.SlowRatio = GetSlowRatio();
        bullet.SetTarget(target.transform);
    }

    private static float GetCellWorldSize()
    {
        // Reads the x size only, so cells are taken as square for range.
        return LevelBuilder2d.Instance != null && LevelBuilder2d.Instance.Grid != null ? LevelBuilder2d.Instance.Grid.CellSize.x : 1f;
    }

    public int GetStartPrice()
    {
        return TowersHelper.GetPrice(_type, 0);
    }

    public float GetRange()
    {
        return TowersHelper.GetRange(_type, _level);
    }

    public int GetWidth()
    {
        return _width;
    }

    public int GetHeight()
    {
        return _height;
    }

    public void InitializeGridPosition(Vector2Int gridPosition)
    {
        _gridPosition = gridPosition;
        // Needs LevelBuilder2d.Instance and its grid. Placing also activates the tower, so it can
        // fire from the next Update.
        transform.position = LevelBuilder2d.Instance.Grid.GetRealPositionFromCellPosition(gridPosition);
        Activate();
    }

    public Vector2Int GetGridPosition()
    {
        return _gridPosition;
    }

    public int GetSellPrice()
    {
        return TowersHelper.GetSellPrice(_type, _level);
    }

    /// <summary>
    /// Price of the level above the current one, or 0 at the top level.
    /// </summary>
    public int GetPriceForNextUpgrade()
    {
        return CanUpgrade() ? TowersHelper.GetPrice(_type, _level + 1) : 0;
    }

    public Sounds GetBuildSound()
    {
        return _buildSound;
    }

    public void Sell()
    {
        // Removed from the keeper and its cell freed before the object goes, so neither keeps a
        // reference to it.
        FindObjectOfType<TowersKeeper>().RemoveTowerFromTowersArray(this);
        LevelBuilder2d.Instance.Grid.ClearCell(_gridPosition);
        Destroy();
    }

    public float GetAttackDamage()
    {
        return TowersHelper.GetDamage(_type, _level);
    }

    public float GetAttackDelay()
    {
        return TowersHelper.GetFireDelay(_type, _level);
    }

    public float GetSlowRatio()
    {
        return TowersHelper.GetSlowRatio(_type, _level);
    }

    public void Activate()
    {
        _activated = true;
    }

    public bool IsActivated()
    {
        return _activated;
    }

    public int GetLevel()
    {
        return _level;
    }

    public TowerTypes GetTowerType()
    {
        return _type;
    }

    public void SetSelected(bool selected)
    {
        _selected = selected;
    }

    public bool CanUpgrade()
    {
        return _level < TowersHelper.MaxLevel();
    }

    public void Upgrade(int level = 0)
    {
        // A positive level is set directly. 0 or less raises the level by one.
        _level = level > 0 ? level : _level + 1;
        if (_head != null)
            _head.SetLevel(_level);
    }

    public void Destroy()
    {
        // Unity destroys the whole GameObject at the end of the frame, not at once.
        Destroy(gameObject);
    }

    public bool IsGameObjectActive()
    {
        return gameObject.activeSelf;
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }
}
