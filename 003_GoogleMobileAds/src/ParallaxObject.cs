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
	}

	/// <summary>
	/// Runs after every Update, so this frame's camera movement is already applied.
	/// </summary>
	private void LateUpdate()
	{
	}

	public void SetParallaxFactor(float value)
	{
	}
}
