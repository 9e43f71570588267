using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A HUD button that can be switched off; it tracks whether a press on it is still held, which
/// DragButton reads when the drag is released.
/// </summary>
public class GameButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool isActive = true;

    public bool IsPointerOver { get; private set; }

    public void OnPointerDown(PointerEventData eventData)
    {
        IsPointerOver = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        IsPointerOver = false;
    }
}
