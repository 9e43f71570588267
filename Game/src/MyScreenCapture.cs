/*
 * Keeps a file name prefix string set in the Unity inspector.
 */
using UnityEngine;

public class MyScreenCapture : MonoBehaviour
{
    [SerializeField]
    private string filenamePrefix;
}
