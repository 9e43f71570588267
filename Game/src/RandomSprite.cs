/*
 * Holds inspector settings only: a sprite list and flags for position, X and Y flipping, and size.
 */
using UnityEngine;

public class RandomSprite : MonoBehaviour
{
    [SerializeField]
    private Sprite[] _sprites;

    [SerializeField]
    private bool _dontUpdatePos;

    [SerializeField]
    private bool _canFlipX;

    [SerializeField]
    private bool _canFlipY;

    [SerializeField]
    private bool _randomSize;
}
