/*
 * Moves the object by a fixed fraction of each frame's camera movement to create parallax.
 */
using UnityEngine;

public class ParallaxObject : MonoBehaviour
{
	private Transform _cameraTransform;

	private Vector3 _cameraPreviousPosition;

	private Transform _selfTransform;

	[SerializeField]
	private float _parallaxFactor;

	private void Start()
	{
		_cameraTransform = Camera.main.transform;
		_cameraPreviousPosition = _cameraTransform.position;
		_selfTransform = transform;
	}

	private void LateUpdate()
	{
		// With a factor of 0.5 and a camera move of 2 units, the object moves 1 unit. LateUpdate
		// runs after every Update, so camera moves made this frame are included.
		_selfTransform.position += (_cameraTransform.position - _cameraPreviousPosition) * _parallaxFactor;
		_cameraPreviousPosition = _cameraTransform.position;
	}

	public void SetParallaxFactor(float value)
	{
		_parallaxFactor = value;
	}
}
