/*
 * Moves an enemy sprite along a path of points taken from an IMovePointsKeeper, keeps a separate
 * health-bar object over it, and applies damage and slowing. The spawner has to call
 * SetMovePointsKeeper, SetInitialMovePointPosition, SetDelegate and SetInitial before the enemy's
 * first Update, because Update reads the keeper and SetDamage reports through the delegate. Each
 * frame, Update measures the distance to the current target, adds the progress to _passedDistance,
 * and then either steers toward the target or takes the next point. Death and reaching the end
 * both report to the delegate and hand the transform back to EnemiesKeeper.
 */
using UnityEngine;

public partial class EnemyController : MonoBehaviour
{
    [SerializeField] private GameObject _hitEffect;
    [SerializeField] private GameObject _deadEffect;
    [SerializeField] private GameObject _healthBarPrefab;
    /// <summary>
    /// Height of the bar above the enemy's pivot; Start adds half the sprite height to it once.
    /// </summary>
    [SerializeField] private float _healthAdditionalY = 0;

    private Vector3 _targetMovePosition;
    private Vector3 _moveVector;
    /// <summary>
    /// Stays -1 until the first numbered point is taken from the keeper.
    /// </summary>
    private int _currentMovePointNumber;
    
    private float _speed;
    private bool _slowResist;
    /// <summary>
    /// 1 is full speed and lower values slow the enemy; ChangeSpeedRatio only ever lowers it.
    /// </summary>
    private float _speedRatio = 1;
    private float _slowDuration;

    private IMovePointsKeeper _movePointsKeeper;
    private IEnemyDelegate _delegate;

    private float _initialHealthScale;
    private float _initialRotation;
    
    private Transform _healthBar;

    private float _health;
    private float _maxHealth;

    /// <summary>
    /// Total distance the enemy has closed on its targets, returned by GetPassedDistance.
    /// </summary>
    private float _passedDistance;

    private int _damage;
    private int _price;

    private Renderer _renderer;
    private SpriteRenderer _spriteRenderer;

    private Vector3 _lastNormalizedMoveVector;
    private const float c_GoOutDistanceBeforeLastPoint = 0.5f;
    private const float c_GoOutDistanceAfterLastPoint = 0.5f;
    private const float c_GoInDistance = 1f;
    
    /// <summary>
    /// Distance to the target in the previous frame; it is reset whenever the target changes, so
    /// the jump to a new point adds nothing to _passedDistance.
    /// </summary>
    private float _lastDistance;
    
    /// <summary>
    /// Once set, FindNextMovePoint returns false and Update stops moving the enemy.
    /// </summary>
    private bool _collidedWithEndPoint;

    /// <summary>
    /// Starts at 0 and becomes c_GoOutDistanceAfterLastPoint once the next-to-last point is
    /// reached.
    /// </summary>
    private float _moveShift;

    private Color _defaultColor;

    private bool _simplePathFindingMode;

    private Transform _tr;

    /// <summary>
    /// Runs on each enable and clears the state left from an earlier life: health, the hidden
    /// sprite, the end-point flag and any slow.
    /// </summary>
    private void OnEnable(){

        _moveVector = Vector3.zero;

        _healthBar.localPosition = new Vector3(0, _healthAdditionalY, 0);
        _health = _maxHealth;
        _spriteRenderer.enabled = true;
        _collidedWithEndPoint = false;
        // ChangeSpeedRatio keeps the smaller of old and new ratio, so the old one is dropped first.
        _speedRatio = 1;
        ChangeSpeedRatio(1);
    }

    private void Awake(){
            
        _tr = transform;
        _moveVector = Vector3.zero;
        _targetMovePosition = Vector3.zero;
        
        _currentMovePointNumber = -1;

        _renderer = GetComponent<Renderer>();
        _spriteRenderer = GetComponent<SpriteRenderer>();
        _defaultColor = _spriteRenderer.color;
        // The bar is parented to the enemy's parent, not to the enemy, so Update has to set its
        // world position every frame.
        _healthBar = Instantiate(_healthBarPrefab, Vector3.zero, Quaternion.identity, transform.parent).transform;
        _healthBar.localPosition = new Vector3(0, _healthAdditionalY, 0);
        _initialRotation = transform.eulerAngles.z;

        _initialHealthScale = _healthBar.transform.localScale.x;
        _health = _maxHealth;

        _collidedWithEndPoint = false;
    }

    private void Start(){
        
        // Runs only once per object, so the offset does not grow when the object is enabled again.
        _healthAdditionalY += _spriteRenderer.size.y / 2;
    }

    private void Update(){

        _healthBar.position = _tr.position + new Vector3(0, _healthAdditionalY, 0);
        // Scales the bar with sprite size: a sprite 3 units wide adds 0.1 * (3 - 1) = 0.2 to the
        // initial scale. Its width follows the health left.
        _healthBar.localScale = new Vector3((_initialHealthScale + 0.1f * (_spriteRenderer.size.x - 1f)) * _health / _maxHealth, _initialHealthScale + 0.1f * (_spriteRenderer.size.y - 1f), 1);

        var currentDistance = Vector3.Distance(_tr.position, _targetMovePosition);
        // Adds how much closer to the current target the enemy came since the last frame.
        _passedDistance += _lastDistance - currentDistance;
        _lastDistance = currentDistance;

        // Если до следующей точки осталось меньше чем - ищем следующую
        var distanceBetweenLastPointAndEndPoint = _movePointsKeeper.GetLastMovePointDistance();
        // With _moveShift 0.5, the enemy steers in while it is more than 1.5 units from the
        // target; within 1.5 units the else branch moves the target on to the next point.
        if (currentDistance > distanceBetweenLastPointAndEndPoint + c_GoOutDistanceAfterLastPoint && currentDistance < _moveShift - c_GoInDistance)
        {
            GoOutMoving(distanceBetweenLastPointAndEndPoint);
        }
        else if (currentDistance > _moveShift + c_GoInDistance)
        {
            GoInMoving();
        }
        else
        {
            // False only after the end point is hit; the enemy then stays where it is until it is
            // despawned.
            if (FindNextMovePoint() == false)
                return;
        }

        // With speed 2, ratio 0.5, both coefficients at 1 and a deltaTime of 0.02, the enemy moves
        // 0.02 units; normalizing makes the length of _moveVector irrelevant.
        _tr.position += _moveVector.normalized * _speed * _speedRatio * EnemiesKeeper.Instance.GetDifficultyCoefficient() * EnemiesKeeper.Instance.GetGameSpeedCoefficient() * Time.deltaTime;

        if (_moveVector == Vector3.zero)
            return;
        
        var normalizedMoveVector = _moveVector.normalized;

        // The sprite is re-oriented only when the direction changes.
        if (normalizedMoveVector == _lastNormalizedMoveVector)
            return;

        _lastNormalizedMoveVector = normalizedMoveVector;
        
        RotateToDirection(normalizedMoveVector);
    }

    private void GoOutMoving(float distance)
    {
        var additional = new Vector3(_moveShift, _moveShift, 0);

        // Blends between the directions to the target shifted by (+shift, +shift) and by (-shift,
        // -shift); Lerp clamps the weight, so a target 0.25 beyond distance gives a weight of 0.5,
        // halfway between them.
        _moveVector = Vector3.Lerp(((_targetMovePosition + additional) - _tr.position).normalized,
            ((_targetMovePosition - additional) - _tr.position).normalized,
            ((_targetMovePosition - _tr.position).magnitude - distance) / c_GoOutDistanceBeforeLastPoint);
    }

    private void RotateToDirection(Vector3 direction)
    {
        // Same-sign components, such as (1, 1) or (-1, -1), keep the sprite unflipped; opposite
        // signs, such as (-1, 1), flip it and mirror the bar's angle.
        if (direction.y / direction.x >= 0)
        {
            _spriteRenderer.flipX = false;
            _healthBar.eulerAngles = new Vector3(0, 0, _initialRotation);
        }
        else
        {
            _spriteRenderer.flipX = true;
            _healthBar.eulerAngles = new Vector3(0, 0, -_initialRotation);
        }
    }

    private bool FindNextMovePoint()
    {
        if (_collidedWithEndPoint)
            return false;

        if (_simplePathFindingMode)
        {
            FindNextMovePointSimple();
            return true;
        }
        
        FindNextMovePointUsingDeviation();
        
        return true;
    }

    private void FindNextMovePointUsingDeviation()
    {
        var nextPoint = _movePointsKeeper.GetNextMovePoint(_currentMovePointNumber);
        _currentMovePointNumber = nextPoint.number;
        _targetMovePosition = nextPoint.position;
        
        // With 5 points, this fires when point number 3 is taken.
        if (_currentMovePointNumber == _movePointsKeeper.GetPointsCount() - 2)
            _moveShift = c_GoOutDistanceAfterLastPoint;
        
        _lastDistance = Vector3.Distance(_tr.position, _targetMovePosition);
        
        EnemiesKeeper.Instance.RotateNavPointerTowards(_targetMovePosition);
    }

    private void FindNextMovePointSimple()
    {
        _targetMovePosition = _movePointsKeeper.GetNextMovePosition(_targetMovePosition);
        
        _lastDistance = Vector3.Distance(_tr.position, _targetMovePosition);
        
        EnemiesKeeper.Instance.RotateNavPointerTowards(_targetMovePosition);
    }

    public void SetMovePointsKeeper(IMovePointsKeeper movePointsKeeper)
    {
        _movePointsKeeper = movePointsKeeper;
    }
    
    /// <summary>
    /// Health at or below zero reports the death with the price and despawns the enemy; otherwise
    /// the enemy is slowed unless it resists, and the bar is shrunk.
    /// </summary>
    public void SetDamage(float damage, float slowRatio)
    {
        _health -= damage;

        if (_health <= 0)
        {
            _delegate.EnemyDead(transform.position, _price);
            EnemiesKeeper.Instance.DespawnEnemy(transform);
        }
        else
        {
            if (!_slowResist)
                ChangeSpeedRatio(slowRatio);
            _healthBar.localScale = new Vector3(_health / _maxHealth * _initialHealthScale, _initialHealthScale, 1);
        }
    }

    private void ChangeSpeedRatio(float newRatio)
    {
        // Keeps the stronger slow: from 0.7, a new 0.5 becomes 0.5, while a new 0.8 stays at 0.7;
        // only a result of exactly 1 restores the default color.
        var actualNewRatio = Mathf.Min(_speedRatio, newRatio);

        if (actualNewRatio == 1)
        {
            _speedRatio = 1;
            _spriteRenderer.color = _defaultColor;
        }
        else
        {
            _speedRatio = actualNewRatio;
            _spriteRenderer.color = Color.blue;
        }
    }

    public void SetDelegate(IEnemyDelegate newDelegate)
    {
        _delegate = newDelegate;
    }

    public void SetInitialMovePointPosition(Vector3 position)
    {
        // The target starts at the spawn position, so the first Update finds it within range and
        // moves on to the next point.
        _targetMovePosition = position;
        _currentMovePointNumber = -1;
        _passedDistance = 0;
        _lastDistance = Vector3.Distance(transform.position, _targetMovePosition);
    }

    /// <summary>
    /// Also refills health, as the spawner calls it after the enemy is enabled.
    /// </summary>
    public void SetInitial(float health, float speed, bool slowResist, int damage, int price)
    {
        _maxHealth = health;
        _health = health;
        _speed = speed;
        _slowResist = slowResist;
        _price = price;
        _damage = damage;
    }

    public void ReachEndPoint()
    {
        // The flag is set first so Update stops moving the enemy even before the despawn takes
        // effect.
        _collidedWithEndPoint = true;
        _delegate.EnemyGone(_damage);
        EnemiesKeeper.Instance.DespawnEnemy(transform);
    }

    public float GetPassedDistance()
    {
        return _passedDistance;
    }
}
