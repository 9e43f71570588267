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
	}

	private void Update()
	{
	}
}
