/*
 * Draws a chain lightning that damages a first target and then jumps to nearby enemies. SetTarget
 * must be called first: it resets the hit list and timer, picks where the bolt starts (20 units
 * above the target when FromSky is set), draws the first segment and deals damage. Each Update
 * adds frame time, and once 0.1 seconds pass it tries a jump. The object destroys itself when the
 * jumps run out or no new enemy is in range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Lightning : MonoBehaviour
{
    [SerializeField]
    private GameObject _lightningPrefab;
    /// <summary>
    /// Damage and Jumps are NonSerialized, so the code spawning this object must set them.
    /// </summary>
    [NonSerialized]
    public float Damage;
    [SerializeField]
    private float JumpDistance;
    [NonSerialized]
    public int Jumps;
    [SerializeField]
    private bool FromSky;

    private Transform _targetTransform;
    private Vector3 _targetPosition;
    private Vector3 _previousPosition;
    private EnemyController _targetController;
    private float _currentTime;
    /// <summary>
    /// Each jump between targets is capped at 0.1 seconds.
    /// </summary>
    private const float _jumpMaxTime = 0.1f;
    private LineRenderer _lineRenderer1;
    private LineRenderer _lineRenderer2;
    private List<Transform> _hitTargets;
    /// <summary>
    /// Starts false, so no setup is pending until something requests it.
    /// </summary>
    private bool _needSetup = false;

    private void Setup()
    {
        _lineRenderer1 = GetComponent<LineRenderer>();
        _hitTargets = new List<Transform>();
        _currentTime = 0;
    }
    private void Update()
    {
        _currentTime += Time.deltaTime;
        if (_currentTime >= _jumpMaxTime && !JumpNext())
            RemoveSelfAndAllLightnings();
    }

    private void RemoveSelfAndAllLightnings()
    {
        Destroy(gameObject);
    }

    private void SetDamageToTarget()
    {
        _targetController.SetDamage(Damage, 1f);
    }

    private bool JumpNext()
    {
        _currentTime = 0;
        // Jumps counts the first hit too: with Jumps = 3, two further jumps happen and the third
        // timeout destroys the object, while Jumps = 1 allows none.
        Jumps--;
        if (Jumps <= 0 || !FindNextTarget())
            return false;
        ContinueLightning(_previousPosition, _targetPosition);
        SetDamageToTarget();
        return true;
    }

    private bool FindNextTarget()
    {
        EnemyController next = null;
        // Picks the nearest enemy not yet hit within JumpDistance. Distance is measured from the
        // stored position of the last target, not from where that target has moved since.
        foreach (var enemy in FindObjectsOfType<EnemyController>())
            if (!_hitTargets.Contains(enemy.transform) && Vector3.Distance(enemy.transform.position, _targetPosition) <= JumpDistance
                && (next == null || Vector3.Distance(enemy.transform.position, _targetPosition) < Vector3.Distance(next.transform.position, _targetPosition)))
                next = enemy;
        if (next == null)
            return false;
        // The old target position becomes the start of the next segment.
        _previousPosition = _targetPosition;
        _targetController = next;
        _targetTransform = next.transform;
        _targetPosition = _targetTransform.position;
        _hitTargets.Add(_targetTransform);
        return true;
    }

    private void StartLightning(Vector3 startPoint, Vector3 endPoint)
    {
        if (_lineRenderer1 == null)
            return;
        _lineRenderer1.positionCount = 2;
        _lineRenderer1.SetPosition(0, startPoint);
        _lineRenderer1.SetPosition(1, endPoint);
    }

    private void ContinueLightning(Vector3 previousPoint, Vector3 nextPoint)
    {
        if (_lineRenderer1 == null)
            return;
        // Each jump appends one point, so the line runs through every target hit, in order.
        _lineRenderer1.positionCount++;
        _lineRenderer1.SetPosition(_lineRenderer1.positionCount - 1, nextPoint);
    }
    
    public void SetTarget(Transform target, Vector3 startPoint)
    {
        Setup();
        _targetTransform = target;
        _targetController = target.GetComponent<EnemyController>();
        _targetPosition = target.position;
        _previousPosition = FromSky ? _targetPosition + Vector3.up * 20f : startPoint;
        _hitTargets.Add(target);
        StartLightning(_previousPosition, _targetPosition);
        SetDamageToTarget();
    }
}
