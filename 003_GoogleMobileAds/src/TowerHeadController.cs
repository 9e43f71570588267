using UnityEngine;

public class TowerHeadController : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Shot()
	{
	}

	private void BringBack()
	{
	}

	public void SetLevel(int level)
	{
	}

	public void RotateTo(float angle)
	{
	}

	/// <summary>
	/// Sprites and objects are chosen by level through SetLevel.
	/// </summary>
	[SerializeField]
	private Sprite[] _sprites;

	[SerializeField]
	private GameObject[] _objects;

	[SerializeField]
	private bool _rotating;

	[SerializeField]
	private bool _recoil;

	private int _level;

	private Animator _animator;

	private Transform _tr;

	private float _changeDirectionTime;

	private bool _rotateLeft;

	private Vector3 _startPosition;
}
