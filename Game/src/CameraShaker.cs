/*
 * Shakes the camera for half a second after each Shake call by offsetting it randomly around a
 * stored rest position. Start registers the component as the static Instance, so Shake depends on
 * Start having run first.
 */
using UnityEngine;

public class CameraShaker : MonoBehaviour
{
    	public bool _movableCamera;

    	public  static CameraShaker Instance;

    	private Transform _camTransform;

    	private float _shake;

    	private float _shakeAmount;

    	private float _decreaseFactor;

    	private Vector3 _cameraDefaultPosition;

    	private Vector2 _cameraDeltaPosition;

    	private void Start()
    	{
    		Instance = this;
    		_camTransform = transform;
    		_shakeAmount = 0.3f;
    		_decreaseFactor = 1f;
    		SetCameraInitialPosition();
    	}

    	private void Update()
    	{
    		if (_shake <= 0f)
    			return;
    		_shake -= Time.deltaTime * _decreaseFactor;
    		// Each axis offset stays within ±0.3. On the frame the timer crosses zero, the offset
    		// is zero, so the camera lands exactly back at rest.
    		_cameraDeltaPosition = _shake > 0f ? new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * _shakeAmount : Vector2.zero;
    		_camTransform.position = _cameraDefaultPosition + (Vector3)_cameraDeltaPosition;
    	}

    	private void SetCameraInitialPosition()
    	{
    		_cameraDefaultPosition = _camTransform.position;
    	}

    	public void ShakeInstance()
    	{
    		// A movable camera settles back where it was when the shake began.
    		if (_movableCamera && _shake <= 0f)
    			SetCameraInitialPosition();
    		_shake = 0.5f;
    	}

    	public static void Shake()
    	{
    		Instance.ShakeInstance();
    	}
}
