/*
 * Drives a tower's turret. SetLevel swaps the sprite and shows only the child object that matches
 * the level. RotateTo turns the head about z when rotation is enabled. Shot fires the animator
 * trigger and, with recoil on, pushes the head back along its facing for 0.1 seconds. Start caches
 * the transform and the rest position that recoil returns to, then applies the stored level again.
 */
using UnityEngine;

public class TowerHeadController : MonoBehaviour
{
	private void Start()
	{
		this._tr = base.transform;
		// The rest position is taken once, and BringBack always returns the head to it.
		this._startPosition = this._tr.localPosition;
		this._animator = base.GetComponent<Animator>();
		this.SetLevel(this._level);
	}

	private void Update()
	{
	}

	public void Shot()
	{
		if (this._animator != null)
		{
			this._animator.SetTrigger("Shot");
		}
		if (this._recoil)
		{
			float angle = this._tr.eulerAngles.z * Mathf.Deg2Rad;
			// Subtracting the facing vector times 0.1 moves the head 0.1 units backward; at 0
			// degrees it moves 0.1 toward negative x.
			this._tr.localPosition = this._startPosition - new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0f) * 0.1f;
			// Invoke finds BringBack by its name as a string, so renaming that method breaks the
			// recoil return.
			base.Invoke("BringBack", 0.1f);
		}
	}

	private void BringBack()
	{
		this._tr.localPosition = this._startPosition;
	}

	public void SetLevel(int level)
	{
		this._level = level;
		// A level past the sprite array keeps the current sprite, but the loop below still runs,
		// so every object is hidden.
		if (this._level < this._sprites.Length)
		{
			base.GetComponent<SpriteRenderer>().sprite = this._sprites[this._level];
		}
		for (int i = 0; i < this._objects.Length; i++)
		{
			this._objects[i].SetActive(i == this._level);
		}
	}

	public void RotateTo(float angle)
	{
		if (this._rotating)
		{
			// This sets the world rotation, not the local one.
			base.transform.eulerAngles = new Vector3(0f, 0f, angle);
		}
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
