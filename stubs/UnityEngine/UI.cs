// Stand-in for the Unity engine: UnityEngine.UI (not Unity's code; only the members this game calls).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Graphic : MonoBehaviour
{
    public Color color = Color.white;
}

public class MaskableGraphic : Graphic
{
}

public class Text : MaskableGraphic
{
    public string text = "";
}

public class Image : MaskableGraphic
{
    public Sprite sprite;
}

public class Selectable : MonoBehaviour
{
    public bool interactable = true;
}

public class Button : Selectable
{
    [Serializable]
    public class ButtonClickedEvent : UnityEvent
    {
    }

    public ButtonClickedEvent onClick = new ButtonClickedEvent();
}
