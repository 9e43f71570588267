/*
 * Moves a projectile straight at a target transform and applies damage when it arrives. A spawner
 * must call SetTarget and set Damage and SlowRatio. Update destroys the bullet whenever the target
 * is missing or inactive, so a bullet with no target is removed on its first frame. Within hit
 * distance it damages either the single target or every enemy inside the splash range, spawns the
 * effect, and destroys itself.
 */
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
		this._tr = base.transform;
	}

	private void Update()
	{
		if (this._target == null || !this._target.gameObject.activeInHierarchy)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		Vector3 direction = this._target.position - this._tr.position;
		if (direction.magnitude <= this._hitDistance)
		{
			this.HitTarget();
			return;
		}
		this.MoveToTarget(this.speed * Time.deltaTime, direction);
	}

	private void MoveToTarget(float distance, Vector3 direction)
	{
		// Min stops overshoot: at speed 10 and a 0.02 s frame the step is 0.2, but with 0.1 left
		// the bullet moves only 0.1.
		this._tr.position += direction.normalized * Mathf.Min(distance, direction.magnitude);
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
		// Any positive splash range replaces the single-target hit, so even the target is damaged
		// only if it passes the range check.
		if (this._splashRange > 0f)
		{
			this.HitSplash(this._splashRange);
		}
		else
		{
			this._target.GetComponent<EnemyController>().SetDamage(this.Damage, this.SlowRatio);
		}
		if (this._explosionEffect != null)
		{
			// The spawned effect instance is destroyed after one second.
			UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate<GameObject>(this._explosionEffect, this._tr.position, Quaternion.identity), 1f);
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void HitSplash(float range)
	{
		foreach (EnemyController enemy in UnityEngine.Object.FindObjectsOfType<EnemyController>())
		{
			// Distance uses only x and y, so z depth never excludes an enemy from the splash.
			if (Vector2.Distance(enemy.transform.position, this._tr.position) <= range)
			{
				enemy.SetDamage(this.Damage, this.SlowRatio);
			}
		}
	}

	public void SetTarget(Transform target)
	{
		this._target = target;
	}
}
