/*
 * Holds a camera, a scale value, a fit-by-height flag and orthographic size limits of 9.97 and
 * 12.38.
 */
using UnityEngine;

public class MyCameraWidthScale : MonoBehaviour
{
    [SerializeField]
    private Camera _camera;

    [SerializeField]
    private float _value;

    [SerializeField]
    private bool _fitByHeight;

    private const float MIN_CAMERA_ORTHOGRAPHIC_SIZE = 9.97f;

    private const float MAX_CAMERA_ORTHOGRAPHIC_SIZE = 12.38f;
}
