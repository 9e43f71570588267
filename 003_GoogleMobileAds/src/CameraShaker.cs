using UnityEngine;

public class CameraShaker : MonoBehaviour
{
    	/// <summary>
    	/// Public, so it is serialized and set in the Inspector despite the underscore prefix.
    	/// </summary>
    	public bool _movableCamera;

    	/// <summary>
    	/// Public static field: any script can read or overwrite it.
    	/// </summary>
    	public  static CameraShaker Instance;

    	private Transform _camTransform;

    	private float _shake;

    	private float _shakeAmount;

    	private float _decreaseFactor;

    	private Vector3 _cameraDefaultPosition;

    	private Vector2 _cameraDeltaPosition;

    	private void Start()
    	{
    	}

    	private void Update()
    	{
    	}

    	private void SetCameraInitialPosition()
    	{
    	}

    	public void ShakeInstance()
    	{
    	}

    	public static void Shake()
    	{
    	}
}
