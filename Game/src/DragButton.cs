/*
 * Turns a press-drag-release on a button into calls on an IDragButtonsDelegate. A press asks the
 * delegate to start; only if it agrees does OnDrag forward world positions, shifted by
 * FingerOffset, while the point stays on screen and off UI. The release arrives through an
 * EventTrigger PointerUp entry added in Start, which reports a drop and then a stop. Success or
 * fail sounds follow each answer from the delegate.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(GameButton))]
public class DragButton : MonoBehaviour, IDragHandler, IPointerDownHandler
{
    [SerializeField] private int _type;
    [SerializeField] private AudioClip _successSound;
    [SerializeField] private AudioClip _failSound;

    [NonSerialized]
    public IDragButtonsDelegate Delegate;

    private bool _dragActive;
    private GameButton _gameButton;

    /// <summary>
    /// The release handler is hooked to an EventTrigger on this object only if the GameButton is
    /// active at Start; a button inactive then never handles releases.
    /// </summary>
    private void Start()
    {
        EventTrigger trigger = GetComponent<EventTrigger>();

        _gameButton = GetComponent<GameButton>();

        if (_gameButton.isActive)
        {
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerUp;
            entry.callback.AddListener((data) => { OnPointerUpDelegate((PointerEventData)data); });
            trigger.triggers.Add(entry);
        }
    }

    public void OnPointerUpDelegate(PointerEventData data)
    {
        Vector3 position;

        if (Delegate == null)
            return;

        // If the conversion throws, for example with no main camera, the method returns before
        // DraggedButtonStopped and leaves _dragActive unchanged.
        try
        {
            // Unlike press and drag, the drop point is the raw pointer position, not shifted by
            // FingerOffset.
            position = Camera.main.ScreenToWorldPoint(data.position);
        }
        catch
        {
            return;
        }
        
        // A drop counts only while the press on this button is held, and a release over the UI is
        // a tap on the button, not a drop on the map.
        if (this._gameButton.isActive && this._gameButton.IsPointerOver && !IsPointerOverUIObject(data.position))
        {
            if (Delegate.DraggedButtonDropped(_type, position))
            {
                if(this._successSound != null)
                    AudioSource.PlayClipAtPoint(_successSound, position);
            }
            else
            {
                if (this._failSound != null)
                    AudioSource.PlayClipAtPoint(_failSound, position);
            }
        }

        // Runs for every release that got past the conversion, whether or not a drag had been
        // accepted.
        Delegate.DraggedButtonStopped(_type);
        _dragActive = false;
    }

    private bool IsPointerOverUIObject(Vector2 position)
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = position;
        var results = new System.Collections.Generic.List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        // A hit from any raycaster registered with the current EventSystem counts as UI.
        return results.Count > 0;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (_dragActive)
        {
            // Leaving the screen or passing over UI ends the drag without DraggedButtonStopped,
            // and later drag events are ignored until a new press. On a 2272-pixel-high screen the
            // shift is 1.2 pixels in y.
            if(eventData.position.x - Constants.FingerOffset.x * Camera.main.pixelHeight / 1136f < Camera.main.pixelWidth
                && eventData.position.x - Constants.FingerOffset.x * Camera.main.pixelHeight / 1136f >= 0
                && eventData.position.y - Constants.FingerOffset.y * Camera.main.pixelHeight / 1136f < Camera.main.pixelHeight
                && eventData.position.y - Constants.FingerOffset.y * Camera.main.pixelHeight / 1136f >= 0)
            {
                if (!IsPointerOverUIObject(eventData.position - (Vector2)(Constants.FingerOffset * Camera.main.pixelHeight / 1136f)))
                {
                    Vector3 position = Camera.main.ScreenToWorldPoint(eventData.position - (Vector2)(Constants.FingerOffset * Camera.main.pixelHeight / 1136f));
                    // The delegate's answer decides whether the drag continues.
                    _dragActive = Delegate == null ? false : Delegate.DraggedButtonMoved(_type, position);
                    return;
                }
            }
            
            _dragActive = false;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A press during an active drag is ignored.
        if (!_dragActive)
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(eventData.position - (Vector2)(Constants.FingerOffset * Camera.main.pixelHeight / 1136f));
            _dragActive = Delegate == null ? false : Delegate.DraggedButtonStarted(_type, position);
            if (this._dragActive)
            {
                if (this._successSound != null)
                    AudioSource.PlayClipAtPoint(_successSound, position);
            }
            else
            {
                if (this._failSound != null)
                    AudioSource.PlayClipAtPoint(_failSound, position);
            }
        }
    }
}
