// Stand-in for the Unity engine: the stand-in's own frame loop and host API (Engine is not a Unity API; not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

/// <summary>
/// The stand-in's own frame loop, driven by the host (start program, tests); not part of Unity.
/// Frame(dt): time advances; Start; the host's input action; Update; Invoke timers; coroutines;
/// LateUpdate; OnPostRender (on a Camera's object); 2D triggers; WaitForEndOfFrame coroutines;
/// Destroy is carried out; a pending LoadScene runs. Outside a frame, Destroy and LoadScene act at once.
/// Unity messages are found by reflection, private ones too; a game exception is printed and counted.
/// Objects made while SceneLoader runs get Awake/OnEnable after it returns, so it may set fields first.
/// Prefabs are templates: never found, updated or messaged; Instantiate of one gives a live object.
/// </summary>
public static class Engine
{
    /// <summary>Every printed line goes here (default Console.WriteLine).</summary>
    public static Action<string> Output = Console.WriteLine;
    /// <summary>Builds the named scene; SceneManager.LoadScene calls it once the old scene is gone.</summary>
    public static Action<string> SceneLoader;
    /// <summary>Scene names by build index.</summary>
    public static readonly List<string> BuildScenes = new List<string>();
    /// <summary>While true, EventSystem.RaycastAll reports one hit: the pointer is over UI.</summary>
    public static bool PointerOverUI;
    public static readonly List<string> Exceptions = new List<string>();
    public static string ActiveScene { get; private set; } = "";

    private static readonly List<GameObject> objects = new List<GameObject>();
    private static readonly List<Object> doomed = new List<Object>();
    private static readonly List<(Object o, float time)> doomedLater = new List<(Object, float)>();
    private static readonly List<Invocation> invokes = new List<Invocation>();
    private static readonly List<Coroutine> routines = new List<Coroutine>();
    private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
    private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
    private static int nextOrder;
    private static bool inFrame;
    private static bool loading;
    private static string pendingScene;

    internal static Vector3 mouse;
    internal static bool mouseHeld;
    internal static bool mouseDown;
    internal static bool mouseUp;
    internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

    private sealed class Invocation
    {
        public MonoBehaviour target;
        public string name;
        public float time;
        public float rate;
    }

    internal static void Print(string line) => Output?.Invoke(line);

    public static void Frame(float dt) => Frame(dt, null);

    /// <summary>One frame; input (if given) runs after Start and before Update, as UI events do.</summary>
    public static void Frame(float dt, Action input)
    {
        if (inFrame)
        {
            throw new InvalidOperationException("Engine.Frame called inside a frame");
        }
        inFrame = true;
        try
        {
            Time.Step(dt);
            for (int pass = 0; pass < 100 && Behaviours().Any(b => b.on && !b.started); pass++)
            {
                foreach (MonoBehaviour b in Behaviours().Where(b => b.on && !b.started))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            if (input != null)
            {
                Try("input", input);
            }
            Each("Update");
            RunInvokes();
            RunCoroutines(false);
            Each("LateUpdate");
            // Nothing is rendered. OnPostRender is only sent as a message to the scripts on each
            // enabled camera's object, and no other render message, OnGUI included, is ever sent.
            foreach (Camera cam in Object.FindObjectsOfType<Camera>().Where(c => c.enabled))
            {
                SendMessageTo(cam.gameObject, "OnPostRender");
            }
            // Trigger contacts are found once per frame here, after LateUpdate, from the current
            // positions. Unity finds them in its fixed-rate physics step, and this loop never
            // calls FixedUpdate.
            Triggers();
            RunCoroutines(true);
            foreach ((Object o, float time) d in doomedLater.Where(d => d.time <= Time.time).ToList())
            {
                doomedLater.Remove(d);
                Destroy(d.o, 0f);
            }
            for (int i = 0; i < doomed.Count; i++)
            {
                DestroyNow(doomed[i]);
            }
            doomed.Clear();
        }
        finally
        {
            inFrame = mouseDown = mouseUp = false;
            keys.Clear();
        }
        if (pendingScene != null)
        {
            string s = pendingScene;
            pendingScene = null;
            DoLoad(s);
        }
    }

    /// <summary>Marks a template object (and its children). Mark it before adding components.</summary>
    public static GameObject MakePrefab(GameObject go)
    {
        go.prefab = true;
        return go;
    }

    public static GameObject NewPrefab(string name) => MakePrefab(new GameObject(name));

    /// <summary>The live scene objects (no prefabs), active or not, in creation order.</summary>
    public static List<GameObject> SceneObjects => Live().ToList();

    public static void SetPointer(Vector2 screenPosition) => mouse = new Vector3(screenPosition.x, screenPosition.y, 0f);

    /// <summary>GetMouseButtonDown(0) during the next frame, GetMouseButton(0) until PointerUp; PointerUp: GetMouseButtonUp(0).</summary>
    public static void PointerDown() => mouseDown = mouseHeld = true;

    public static void PointerUp()
    {
        mouseUp = true;
        mouseHeld = false;
    }

    public static void PressKey(KeyCode key) => keys.Add(key);

    /// <summary>Active objects whose enabled Collider2D holds the point, topmost (lowest z, then newest) first.</summary>
    public static List<GameObject> ObjectsWithColliderAt(Vector2 worldPoint)
    {
        return Live().Where(g => g.activeInHierarchy && g.GetComponents<Collider2D>().Any(k => k.enabled && k.OverlapPoint(worldPoint)))
            .OrderBy(g => g.transform.position.z).ThenByDescending(g => g.order).ToList();
    }

    /// <summary>Calls a Unity message (any visibility) on each behaviour of the object; false if none has it.</summary>
    public static bool SendMessageTo(GameObject go, string method, params object[] args)
    {
        bool any = false;
        foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
        {
            any |= Call(b, method, args);
        }
        return any;
    }

    /// <summary>Runs host code as a game message runs: an exception is printed and counted.</summary>
    public static void Try(string where, Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            ReportException(where, e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
        }
    }

    public static void ReportException(string where, Exception e)
    {
        string line = where + ": " + e.GetType().Name + ": " + e.Message;
        Exceptions.Add(line);
        Print("[exception] " + line);
        string first = e.StackTrace?.Split('\n').Select(s => s.Trim()).FirstOrDefault(s => s.Length > 0);
        if (first != null)
        {
            Print("[exception]   " + first);
        }
    }

    /// <summary>Destroys everything (prefabs too); clears prefs cache, invokes, coroutines, input, time, counts.</summary>
    public static void Reset()
    {
        inFrame = loading = false;
        objects.Where(g => g.transform.parent == null).ToList().ForEach(DestroyNow);
        objects.Clear();
        doomed.Clear();
        doomedLater.Clear();
        invokes.Clear();
        routines.Clear();
        touching.Clear();
        pendingScene = null;
        ActiveScene = "";
        nextOrder = 0;
        Exceptions.Clear();
        mouse = default;
        mouseHeld = mouseDown = mouseUp = PointerOverUI = false;
        keys.Clear();
        Time.Restart();
        Random.Restart();
        Application.Restart();
        PlayerPrefs.Forget();
        GoogleMobileAds.Api.RewardBasedVideoAd.Restart();
    }

    internal static void Register(GameObject go)
    {
        go.order = nextOrder++;
        objects.Add(go);
    }

    internal static GameObject[] Live() => objects.Where(g => !g.destroyed && !g.IsPrefab).ToArray();

    private static List<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

    private static void Each(string message)
    {
        foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
        {
            if (b.on)
            {
                Call(b, message);
            }
        }
    }

    internal static Component AddComponent(GameObject go, Type type)
    {
        foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
        {
            foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 }.Where(t => t != null && go.GetComponent(t) == null))
            {
                AddComponent(go, need);
            }
        }
        Component c = (Component)Activator.CreateInstance(type, true);
        c.go = go;
        go.components.Add(c);
        if (c is MonoBehaviour b)
        {
            Refresh(b);
        }
        return c;
    }

    // Awake on first activation; OnEnable/OnDisable when "active and enabled" changes.
    internal static void Refresh(GameObject go)
    {
        if (!loading && !go.destroyed)
        {
            go.components.OfType<MonoBehaviour>().ToList().ForEach(Refresh);
            go.transform.children.ToList().ForEach(t => Refresh(t.gameObject));
        }
    }

    internal static void Refresh(MonoBehaviour b)
    {
        if (loading || b.destroyed || b.dying || b.go.IsPrefab)
        {
            return;
        }
        if (b.go.activeInHierarchy && !b.awoken)
        {
            b.awoken = true;
            Call(b, "Awake");
        }
        bool on = !b.destroyed && b.enabled && b.go.activeInHierarchy;
        if (on != b.on)
        {
            b.on = on;
            if (!b.go.activeInHierarchy)
            {
                StopCoroutines(b, null);
            }
            Call(b, on ? "OnEnable" : "OnDisable");
        }
    }

    // The most derived method of that name taking argc parameters (or none), below MonoBehaviour.
    private static MethodInfo FindMethod(Type type, string name, int argc)
    {
        if (!methods.TryGetValue((type, name, argc), out MethodInfo found))
        {
            for (Type k = type; k != typeof(MonoBehaviour) && found == null; k = k.BaseType)
            {
                found = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition && (m.GetParameters().Length == argc || m.GetParameters().Length == 0))
                    .OrderBy(m => m.GetParameters().Length == argc ? 0 : 1).FirstOrDefault();
            }
            methods[(type, name, argc)] = found;
        }
        return found;
    }

    internal static bool Call(MonoBehaviour b, string name, params object[] args)
    {
        MethodInfo m = FindMethod(b.GetType(), name, args.Length);
        if (m != null && !b.destroyed)
        {
            Try(b.GetType().Name + "." + name, () =>
            {
                // Any message that returns an IEnumerator is started as a coroutine, Update
                // included. Unity does this for Start and some other messages but reports an error
                // for an Update written as a coroutine.
                if (m.Invoke(b, m.GetParameters().Length == 0 ? null : args) is IEnumerator e)
                {
                    StartCoroutine(b, e);
                }
            });
        }
        return m != null;
    }

    internal static void Destroy(Object o, float delay)
    {
        if (ReferenceEquals(o, null) || o.destroyed)
        {
            return;
        }
        if (delay > 0f)
        {
            doomedLater.Add((o, Time.time + delay));
        }
        else if (!inFrame)
        {
            DestroyNow(o);
        }
        else if (!doomed.Contains(o))
        {
            doomed.Add(o);
        }
    }

    // OnDisable, then OnDestroy (for behaviours that woke), then the object is gone.
    internal static void DestroyNow(Object o)
    {
        if (ReferenceEquals(o, null) || o.destroyed || o.dying)
        {
            return;
        }
        if (o is Transform)
        {
            Print("[error] Destroying the transform component is not permitted. Destroy the GameObject instead.");
            return;
        }
        GameObject go = o as GameObject;
        List<GameObject> all = new List<GameObject>();
        if (go != null)
        {
            Subtree(go, all);
        }
        List<Object> parts = go == null ? new List<Object> { o } : all.SelectMany(g => g.components).Cast<Object>().Concat(all).ToList();
        parts.ForEach(p => p.dying = true);
        List<MonoBehaviour> bs = parts.OfType<MonoBehaviour>().ToList();
        foreach (MonoBehaviour b in bs.Where(b => b.on))
        {
            b.on = false;
            Call(b, "OnDisable");
        }
        bs.Where(b => b.awoken).ToList().ForEach(b => Call(b, "OnDestroy"));
        if (go != null)
        {
            go.transform.parent?.children.Remove(go.transform);
            all.ForEach(g => objects.Remove(g));
        }
        else if (o is Component c)
        {
            c.go.components.Remove(c);
        }
        foreach (Object p in parts)
        {
            p.destroyed = true;
            if (p is MonoBehaviour b)
            {
                invokes.RemoveAll(i => ReferenceEquals(i.target, b));
                StopCoroutines(b, null);
            }
        }
    }

    private static void Subtree(GameObject go, List<GameObject> all)
    {
        all.Add(go);
        go.transform.children.ForEach(t => Subtree(t.gameObject, all));
    }

    internal static void KeepOnLoad(Object target)
    {
        GameObject go = target as GameObject ?? (target as Component)?.go;
        if (go != null)
        {
            // The root of the given object is marked, so passing a child keeps its whole
            // hierarchy. Unity's DontDestroyOnLoad logs a warning that it only works for root
            // GameObjects.
            go.transform.root.gameObject.keep = true;
        }
    }

    internal static void LoadScene(string name)
    {
        if (inFrame)
        {
            pendingScene = name;
        }
        else
        {
            DoLoad(name);
        }
    }

    private static void DoLoad(string name)
    {
        objects.Where(g => g.transform.parent == null && !g.prefab && !g.keep).ToList().ForEach(DestroyNow);
        Print("[scene] " + name);
        ActiveScene = name;
        loading = true;
        try
        {
            SceneLoader?.Invoke(name);
        }
        catch (Exception e)
        {
            ReportException("SceneLoader(" + name + ")", e);
        }
        loading = false;
        objects.Where(g => g.transform.parent == null).ToList().ForEach(Refresh);
    }

    internal static void AddInvoke(MonoBehaviour b, string name, float delay, float rate)
    {
        invokes.Add(new Invocation { target = b, name = name, time = Time.time + delay, rate = rate });
    }

    internal static void CancelInvoke(MonoBehaviour b, string name) => invokes.RemoveAll(i => ReferenceEquals(i.target, b) && (name == null || i.name == name));

    // Scaled time; a repeating invoke fires as often as its rate fits into the frame.
    private static void RunInvokes()
    {
        foreach (Invocation i in invokes.ToArray())
        {
            while (invokes.Contains(i) && i.time <= Time.time)
            {
                if (i.rate > 0f)
                {
                    i.time += i.rate;
                }
                else
                {
                    invokes.Remove(i);
                }
                if (!Call(i.target, i.name))
                {
                    Print("[error] Trying to Invoke method: " + i.target.GetType().Name + "." + i.name + " couldn't be called.");
                }
            }
        }
    }

    internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
    {
        if (routine == null)
        {
            throw new NullReferenceException("routine is null");
        }
        if (!b.go.activeInHierarchy)
        {
            Print("[error] Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
            return null;
        }
        Coroutine c = new Coroutine(b, routine);
        routines.Add(c);
        Step(c);
        return c;
    }

    internal static void StopCoroutines(MonoBehaviour b, object which)
    {
        foreach (Coroutine c in routines.Where(c => ReferenceEquals(c.owner, b) && (which == null || which == c || which == c.routine)).ToList())
        {
            c.done = true;
            routines.Remove(c);
        }
    }

    // Runs the coroutine to its next yield: null waits a frame, WaitForSeconds scaled time,
    // WaitForSecondsRealtime unscaled time, a Coroutine its end; an IEnumerator runs nested.
    private static void Step(Coroutine c)
    {
        c.frame = Time.frameCount;
        c.wait = 0f;
        c.real = c.endOfFrame = false;
        c.waitFor = null;
        while (c.stack.Count > 0 && !c.done)
        {
            IEnumerator top = c.stack.Peek();
            try
            {
                if (!top.MoveNext())
                {
                    c.stack.Pop();
                    continue;
                }
            }
            catch (Exception e)
            {
                string n = c.routine.GetType().Name;
                ReportException(c.owner.GetType().Name + "." + (n.StartsWith("<") ? n.Substring(1, n.IndexOf('>') - 1) : n), e);
                c.stack.Clear();
                break;
            }
            object y = top.Current;
            if (y is IEnumerator nested)
            {
                c.stack.Push(nested);
                continue;
            }
            if (y is Coroutine other && other.done)
            {
                continue;
            }
            c.waitFor = y as Coroutine;
            c.endOfFrame = y is WaitForEndOfFrame;
            c.real = y is WaitForSecondsRealtime;
            c.wait = y is WaitForSeconds w ? Time.time + w.seconds : y is WaitForSecondsRealtime r ? Time.unscaledTime + r.seconds : 0f;
            return;
        }
        c.done = true;
        routines.Remove(c);
    }

    private static void RunCoroutines(bool endOfFrame)
    {
        foreach (Coroutine c in routines.ToArray())
        {
            if (!c.done && c.endOfFrame == endOfFrame && (endOfFrame || c.frame != Time.frameCount) && (c.waitFor == null || c.waitFor.done)
                && (c.real ? Time.unscaledTime : Time.time) >= c.wait)
            {
                Step(c);
            }
        }
    }

    // Pairs of active enabled colliders on different objects, at least one a trigger.
    private static void Triggers()
    {
        List<Collider2D> cols = Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(k => k.enabled).ToList();
        HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < cols.Count; i++)
        {
            for (int j = i + 1; j < cols.Count; j++)
            {
                // No Rigidbody2D is needed here. In Unity a trigger message needs a Rigidbody2D on
                // at least one of the two objects.
                if (!ReferenceEquals(cols[i].go, cols[j].go) && (cols[i].isTrigger || cols[j].isTrigger) && cols[i].Overlaps(cols[j]))
                {
                    now.Add((cols[i], cols[j]));
                }
            }
        }
        // A pair whose collider has been destroyed, disabled or deactivated is dropped without
        // OnTriggerExit2D. Unity's 2D physics by default sends the exit message when a collider is
        // disabled.
        List<(Collider2D, Collider2D)> exited = touching.Where(p => !now.Contains(p) && cols.Contains(p.Item1) && cols.Contains(p.Item2)).ToList();
        List<(Collider2D, Collider2D)> entered = now.Where(p => !touching.Contains(p)).ToList();
        touching = now;
        // Only exit and enter messages are sent, exits first. Unity also sends OnTriggerStay2D
        // while a pair keeps touching.
        foreach ((string message, List<(Collider2D, Collider2D)> pairs) in new[] { ("OnTriggerExit2D", exited), ("OnTriggerEnter2D", entered) })
        {
            foreach ((Collider2D a, Collider2D b) in pairs)
            {
                SendMessageTo(a.go, message, b);
                SendMessageTo(b.go, message, a);
            }
        }
    }

    // Instantiate: a copy of the object tree with its components; serialised fields are copied and
    // references into the copied tree point at the copies.
    internal static T Clone<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation) where T : Object
    {
        if (ReferenceEquals(original, null) || original.destroyed)
        {
            throw new ArgumentException("The Object you want to instantiate is null.");
        }
        GameObject src = original as GameObject ?? (original as Component)?.go;
        if (src == null)
        {
            return (T)original.CloneAsset();
        }
        Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        GameObject root = CopyTree(src, map);
        root.name = src.name + "(Clone)";
        foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
        {
            CopyFields(pair.Key, pair.Value, map, 0);
        }
        Transform t = root.transform;
        if (parent != null)
        {
            t.parentT = parent;
            parent.children.Add(t);
        }
        if (placed || parent == null)
        {
            t.position = placed ? position : src.transform.position;
            t.rotation = placed ? rotation : src.transform.rotation;
        }
        Refresh(root);
        return (T)map[original];
    }

    private static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
    {
        GameObject go = new GameObject(src.name) { tag = src.tag, selfActive = src.selfActive };
        Transform s = src.transform, t = go.transform;
        (t.localPos, t.localRot, t.scale) = (s.localPos, s.localRot, s.scale);
        map[src] = go;
        map[s] = t;
        foreach (Component c in src.components.Where(c => !(c is Transform) && !c.destroyed))
        {
            Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
            copy.go = go;
            go.components.Add(copy);
            map[c] = copy;
        }
        foreach (Transform child in s.children)
        {
            Transform ct = CopyTree(child.gameObject, map).transform;
            ct.parentT = t;
            t.children.Add(ct);
        }
        return go;
    }

    // As Unity serialises: public or [SerializeField] fields (any field of the stand-in's own types),
    // not static, readonly or [NonSerialized], of a serialisable type.
    private static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
    {
        for (Type k = from.GetType(); k != typeof(Component) && k != typeof(object); k = k.BaseType)
        {
            bool own = k.Assembly == typeof(Engine).Assembly;
            foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (own || f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                    && Serialisable(f.FieldType))
                {
                    f.SetValue(to, CopyValue(f.GetValue(from), map, depth + 1));
                }
            }
        }
    }

    private static bool Serialisable(Type t)
    {
        if (t.IsArray)
        {
            return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serialisable(t.GetElementType());
        }
        if (t.IsGenericType)
        {
            return t.GetGenericTypeDefinition() == typeof(List<>) && Serialisable(t.GetGenericArguments()[0]);
        }
        return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t)
            || (t.IsValueType && t.Assembly == typeof(Engine).Assembly)
            || (!t.IsInterface && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false));
    }

    private static object CopyValue(object v, Dictionary<object, object> map, int depth)
    {
        Type t = v?.GetType();
        if (v == null || t.IsPrimitive || t.IsEnum || v is string || (t.IsValueType && t.Assembly == typeof(Engine).Assembly))
        {
            return v;
        }
        if (v is Object u)
        {
            return map.TryGetValue(u, out object m) ? m : u;
        }
        if (v is Events.UnityEventBase e)
        {
            return e.Copy();
        }
        if (v is Array a)
        {
            Array b = Array.CreateInstance(t.GetElementType(), a.Length);
            for (int i = 0; i < a.Length; i++)
            {
                b.SetValue(CopyValue(a.GetValue(i), map, depth), i);
            }
            return b;
        }
        if (v is IList list)
        {
            IList l = (IList)Activator.CreateInstance(t);
            foreach (object x in list)
            {
                l.Add(CopyValue(x, map, depth));
            }
            return l;
        }
        if (depth > 10)
        {
            return null;
        }
        object copy = t.IsValueType ? v : t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        CopyFields(v, copy, map, depth);
        return copy;
    }
}
