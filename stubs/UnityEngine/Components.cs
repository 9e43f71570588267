// Stand-in for the Unity engine: Camera, renderers, Animator, assets, audio and 2D colliders (not Unity's code; only the members this game calls).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>Orthographic only: world = position + (screen - screen centre) * 2 * orthographicSize / pixelHeight; z passes through.</summary>
public class Camera : Behaviour
{
    public float orthographicSize = 5f;

    /// <summary>The first active, enabled camera tagged "MainCamera".</summary>
    public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

    public int pixelWidth => Screen.width;
    public int pixelHeight => Screen.height;
    private float UnitsPerPixel => 2f * orthographicSize / pixelHeight;

    public Vector3 ScreenToWorldPoint(Vector3 p)
    {
        Vector3 c = transform.position;
        return new Vector3(c.x + (p.x - pixelWidth / 2f) * UnitsPerPixel, c.y + (p.y - pixelHeight / 2f) * UnitsPerPixel, p.z);
    }

    public Vector3 WorldToScreenPoint(Vector3 p)
    {
        Vector3 c = transform.position;
        return new Vector3((p.x - c.x) / UnitsPerPixel + pixelWidth / 2f, (p.y - c.y) / UnitsPerPixel + pixelHeight / 2f, p.z);
    }
}

public class Renderer : Component
{
    public bool enabled = true;
    public int sortingOrder;
    public string sortingLayerName = "Default";
}

public class SpriteRenderer : Renderer
{
    public Sprite sprite;
    public Color color = Color.white;
    public bool flipX;
    public Vector2 size = Vector2.one;
}

public class LineRenderer : Renderer
{
    private Vector3[] _positions = new Vector3[0];

    public Color startColor = Color.white;
    public Color endColor = Color.white;
    public float widthMultiplier = 1f;

    public int positionCount
    {
        get => _positions.Length;
        set => Array.Resize(ref _positions, Math.Max(0, value));
    }

    public void SetPosition(int index, Vector3 position)
    {
        if (index < 0 || index >= _positions.Length)
        {
            Debug.LogError("LineRenderer.SetPosition index out of bounds!");
            return;
        }
        _positions[index] = position;
    }

    public void SetPositions(Vector3[] positions)
    {
        Array.Copy(positions, _positions, Math.Min(positions.Length, _positions.Length));
    }
}

/// <summary>Records parameters; plays nothing.</summary>
public class Animator : Behaviour
{
    [NonSerialized] public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

    public void SetTrigger(string name) => parameters[name] = true;
}

/// <summary>A named blank placeholder.</summary>
public class Sprite : Object
{
    public Sprite(string name) => this.name = name;
}

/// <summary>A named blank placeholder.</summary>
public class Material : Object
{
    public Color color = Color.white;

    public Material(string name) => this.name = name;

    /// <summary>
    /// This always returns true; Unity's SetPass returns false when the pass cannot be used.
    /// </summary>
    public bool SetPass(int pass) => true;
}

/// <summary>Draws nothing: keeps the vertices and colour of the last shape drawn (Begin ... End).</summary>
public static class GL
{
    public const int QUADS = 7;
    public static readonly List<Vector3> Vertices = new List<Vector3>();
    public static Color LastColor;

    public static void PushMatrix() { }
    public static void PopMatrix() { }
    public static void LoadOrtho() { }
    public static void Begin(int mode) => Vertices.Clear();
    public static void Color(Color c) => LastColor = c;
    public static void Vertex3(float x, float y, float z) => Vertices.Add(new Vector3(x, y, z));
    public static void End() { }
}

/// <summary>A named blank placeholder.</summary>
public class AudioClip : Object
{
    public AudioClip(string name) => this.name = name;
}

/// <summary>Plays nothing; every sound played prints "[sound] clip name".</summary>
public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool loop;
    public bool mute;

    private bool Ready()
    {
        if (!enabled || !gameObject.activeInHierarchy)
        {
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }
        return true;
    }

    public void Play()
    {
        if (Ready() && clip != null)
        {
            if (!mute)
            {
                Engine.Print("[sound] " + clip.name);
            }
        }
    }

    public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
    {
        if (Ready() && clip != null && !mute)
        {
            Engine.Print("[sound] " + clip.name);
        }
    }

    /// <summary>
    /// The body is empty here; in Unity, Stop halts the clip that Play started.
    /// </summary>
    public void Stop()
    {
    }

    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
    {
        // The clip name is printed at once and position and volume are ignored. Unity instead
        // creates a temporary object with an AudioSource at that position to play the clip.
        if (clip != null)
        {
            Engine.Print("[sound] " + clip.name);
        }
    }
}

/// <summary>Shapes follow the transform's position and lossy scale; rotation is ignored.</summary>
public abstract class Collider2D : Behaviour
{
    public bool isTrigger;
    public Vector2 offset;

    internal Vector2 Scale => new Vector2(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
    internal Vector2 Center => (Vector2)transform.position + new Vector2(offset.x * transform.lossyScale.x, offset.y * transform.lossyScale.y);
    internal abstract Vector2 HalfSize { get; }
    internal virtual float Radius => -1f;

    public bool OverlapPoint(Vector2 p) => Radius >= 0f ? (p - Center).sqrMagnitude <= Radius * Radius
        : Math.Abs(p.x - Center.x) <= HalfSize.x && Math.Abs(p.y - Center.y) <= HalfSize.y;

    internal bool Overlaps(Collider2D o)
    {
        if (Radius >= 0f && o.Radius >= 0f)
        {
            return (Center - o.Center).magnitude <= Radius + o.Radius;
        }
        if (Radius >= 0f || o.Radius >= 0f)
        {
            Collider2D circle = Radius >= 0f ? this : o, box = Radius >= 0f ? o : this;
            Vector2 d = circle.Center - box.Center;
            Vector2 near = new Vector2(Mathf.Clamp(d.x, -box.HalfSize.x, box.HalfSize.x), Mathf.Clamp(d.y, -box.HalfSize.y, box.HalfSize.y));
            return (d - near).magnitude <= circle.Radius;
        }
        return Math.Abs(Center.x - o.Center.x) <= HalfSize.x + o.HalfSize.x && Math.Abs(Center.y - o.Center.y) <= HalfSize.y + o.HalfSize.y;
    }
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = Vector2.one;

    internal override Vector2 HalfSize => new Vector2(size.x * Scale.x, size.y * Scale.y) * 0.5f;
}

public class CircleCollider2D : Collider2D
{
    public float radius = 0.5f;

    internal override float Radius => radius * Math.Max(Scale.x, Scale.y);
    internal override Vector2 HalfSize => new Vector2(Radius, Radius);
}
