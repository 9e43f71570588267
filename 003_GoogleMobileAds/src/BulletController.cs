using System;
using UnityEngine;

public class BulletController : MonoBehaviour
{
	[SerializeField]
	private GameObject _explosionEffect;

	[SerializeField]
	private BulletMoveType _moveType;

	[SerializeField]
	private float _splashRange;

	[SerializeField]
	private float _hitDistance;

	[SerializeField]
	private AudioClip _audio;

	/// <summary>
	/// Not serialized, so prefab values never apply; it stays zero until code assigns it.
	/// </summary>
	[NonSerialized]
	public float Damage;

	/// <summary>
	/// Unlike Damage, this is serialized, so the prefab's value applies.
	/// </summary>
	public float speed;

	/// <summary>
	/// Like Damage, it is never read from the prefab and stays zero until assigned.
	/// </summary>
	[NonSerialized]
	public float SlowRatio;

	private float _angle;

	private Transform _target;

	private Vector3 _movePosition;

	private float _rotateSpeed;

	private float _flyTime;

	private const float c_DefaultRocketRotateSpeed = 62.5f;

	private const float _startRocketFlyTime = 0.5f;

	private Transform _tr;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void MoveToTarget(float distance, Vector3 direction)
	{
	}

	private float GetSignedAngle()
	{
		return 0f;
	}

	private float UnsignedAngleFromSigned(float signed)
	{
		return 0f;
	}

	private float CalculateDifferenceBetweenSignedAngles(float angle1, float angle2)
	{
		return 0f;
	}

	private void HitTarget()
	{
	}

	private void HitSplash(float range)
	{
	}

	public void SetTarget(Transform target)
	{
	}
}
