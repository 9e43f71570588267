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
    }
    private void Update()
    {
    }

    private void RemoveSelfAndAllLightnings()
    {
       
    }

    private void SetDamageToTarget()
    {
       
    }

    private bool JumpNext()
    {
        return false;
    }

    private bool FindNextTarget()
    {
        return false;
    }

    private void StartLightning(Vector3 startPoint, Vector3 endPoint)
    {
        
    }

    private void ContinueLightning(Vector3 previousPoint, Vector3 nextPoint)
    {
        
    }
    
    public void SetTarget(Transform target, Vector3 startPoint)
    {
       
    }
}
