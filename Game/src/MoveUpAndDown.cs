/*
 * Bobs the object around its starting local height. It accelerates toward that height and
 * overshoots it, and its speed is capped at the acceleration value, so an acceleration of 2 allows
 * at most 2 units per second.
 */
using UnityEngine;

public class MoveUpAndDown : MonoBehaviour
{
	/// <summary>
	/// Only this field is serialized; the other fields are runtime state.
	/// </summary>
	[SerializeField]
	private float _acceleration;

	private Transform _tr;

	private float _startY;

	private bool _movingUp;

	private float _speed;

	private float _maxSpeed;

	private void Start()
	{
		this._tr = base.transform;
		this._startY = this._tr.localPosition.y;
		this._maxSpeed = this._speed = this._acceleration;
	}

	private void Update()
	{
		this._movingUp = this._tr.localPosition.y < this._startY;
		this._speed = Mathf.Clamp(this._speed + (this._movingUp ? this._acceleration : -this._acceleration) * Time.deltaTime, -this._maxSpeed, this._maxSpeed);
		this._tr.localPosition += new Vector3(0f, this._speed * Time.deltaTime, 0f);
	}
}
