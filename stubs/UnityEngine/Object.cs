// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform (not Unity's code; only the members this game calls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    [NonSerialized] internal bool destroyed;
    [NonSerialized] internal bool dying;
    [NonSerialized] private string _name = "";

    public virtual string name
    {
        get => _name;
        set => _name = value;
    }

    private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

    // A destroyed object compares equal to null and is false, as in Unity.
    public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !IsNull(o);

    public override bool Equals(object o) => o == null ? destroyed : ReferenceEquals(this, o);
    public override int GetHashCode() => base.GetHashCode();
    public override string ToString() => name + " (" + GetType().FullName + ")";

    internal Object CloneAsset()
    {
        Object o = (Object)MemberwiseClone();
        o.name = name + "(Clone)";
        return o;
    }

    public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, false, default, default);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, false, default, default);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, null, true, position, rotation);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Clone(original, parent, true, position, rotation);

    public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
    public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
    public static void DontDestroyOnLoad(Object target) => Engine.KeepOnLoad(target);

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
}

public sealed class GameObject : Object
{
    [NonSerialized] internal readonly List<Component> components = new List<Component>();
    [NonSerialized] internal bool selfActive = true;
    [NonSerialized] internal bool prefab;
    [NonSerialized] internal bool keep;
    [NonSerialized] internal int order;

    public string tag = "Untagged";

    public GameObject() : this("New Game Object")
    {
    }

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform();
        transform.go = this;
        components.Add(transform);
        Engine.Register(this);
    }

    public GameObject(string name, params Type[] components) : this(name)
    {
        foreach (Type t in components)
        {
            AddComponent(t);
        }
    }

    public Transform transform { get; }
    public bool activeSelf => selfActive;
    public bool activeInHierarchy => selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    internal bool IsPrefab => prefab || (transform.parent != null && transform.parent.gameObject.IsPrefab);

    public void SetActive(bool value)
    {
        if (selfActive != value)
        {
            selfActive = value;
            Engine.Refresh(this);
        }
    }

    public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
    public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
    public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
    public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        return includeInactive || activeInHierarchy
            ? GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray()
            : new T[0];
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type) => Engine.AddComponent(this, type);

    public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

    public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    /// <summary>
    /// An undefined tag gives an empty result here, unlike Unity, which throws for a tag missing
    /// from the tag manager.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
}

public class Component : Object
{
    [NonSerialized] internal GameObject go;

    public GameObject gameObject => go;
    public Transform transform => go.transform;

    public override string name
    {
        get => go.name;
        set => go.name = value;
    }

    public T GetComponent<T>() => go.GetComponent<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
}

public class Behaviour : Component
{
    private bool _enabled = true;

    public bool enabled
    {
        get => _enabled;
        set
        {
            if (_enabled != value)
            {
                _enabled = value;
                if (this is MonoBehaviour b)
                {
                    Engine.Refresh(b);
                }
            }
        }
    }

    public bool isActiveAndEnabled => _enabled && go.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    [NonSerialized] internal bool awoken;
    [NonSerialized] internal bool started;
    [NonSerialized] internal bool on;

    public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
    public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);

    public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
}

// World position = parent's world position + local position (parent rotation and scale do not move children).
public class Transform : Component
{
    [NonSerialized] internal Transform parentT;
    [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
    [NonSerialized] internal Vector3 localPos;
    [NonSerialized] internal Quaternion localRot = Quaternion.identity;
    [NonSerialized] internal Vector3 scale = Vector3.one;

    internal Transform()
    {
    }

    public Vector3 localPosition
    {
        get => localPos;
        set => localPos = value;
    }

    public Vector3 position
    {
        get => parentT == null ? localPos : parentT.position + localPos;
        set => localPos = parentT == null ? value : value - parentT.position;
    }

    public Quaternion rotation
    {
        get => parentT == null ? localRot : parentT.rotation * localRot;
        set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
    }

    public Vector3 eulerAngles
    {
        get => rotation.eulerAngles;
        set => rotation = Quaternion.Euler(value);
    }

    public Vector3 localScale
    {
        get => scale;
        set => scale = value;
    }

    public Vector3 lossyScale => parentT == null ? scale : Vector3.Scale(parentT.lossyScale, scale);
    public Transform root => parentT == null ? this : parentT.root;
    public int childCount => children.Count;

    public Transform parent
    {
        get => parentT;
        set => SetParent(value, true);
    }

    public void SetParent(Transform p) => SetParent(p, true);

    public void SetParent(Transform p, bool worldPositionStays)
    {
        for (Transform t = p; t != null; t = t.parentT)
        {
            if (t == this)
            {
                return;
            }
        }
        Vector3 pos = position;
        Quaternion rot = rotation;
        parentT?.children.Remove(this);
        parentT = p;
        p?.children.Add(this);
        if (worldPositionStays)
        {
            position = pos;
            rotation = rot;
        }
        Engine.Refresh(go);
    }

    /// <summary>
    /// An index out of range throws the list's ArgumentOutOfRangeException here; Unity throws a
    /// UnityException for a child out of bounds.
    /// </summary>
    public Transform GetChild(int index) => children[index];

    public Transform Find(string n)
    {
        Transform t = this;
        foreach (string part in n.Split('/'))
        {
            t = t.children.Find(c => c.name == part);
            if (t == null)
            {
                return null;
            }
        }
        return t;
    }
}
