using UnityEngine;

public class MoveByDrag : MonoBehaviour
{
    public float speed;

    private bool _isActive;

    private bool _touchCollidedWithUI;

    private Vector2 _boundsBottomLeft;

    private Vector2 _boundsTopRight;

    private Transform _tr;

    private bool _hasBounds;

    private bool _leaveStartDragArea;

    public void UpdateLimits()
    {
    }

    public void ShowUnlockedFlightTowers()
    {
    }
}
