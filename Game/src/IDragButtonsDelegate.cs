/*
 * Callbacks for numbered drag buttons: selection and deselection, pointer movement, and a drag's
 * start, move, drop and stop, each with the button number.
 */
using UnityEngine;

public interface IDragButtonsDelegate
{
    void DragMovedTo(Vector2 position);

    void ButtonSelected(int number);

    void ButtonDeselected(int number);

    bool DraggedButtonStarted(int number, Vector3 position);
    bool DraggedButtonMoved(int number, Vector3 position);
    bool DraggedButtonDropped(int number, Vector3 position);
    void DraggedButtonStopped(int number);
}
