// The start program: dotnet run --project example -- SCENE. Builds the scene, then runs commands from standard
// input, echoing each as "> command": frames N | press OBJECT [METHOD [ARG]] (no METHOD: the Button's onClick) |
// click X Y | drag OBJECT|- X Y [X Y ...] | key NAME | show | quit. "Quoted names" may hold spaces; # comments.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each frame advances 1/30 s, about 0.033 s, so "frames 30" is one second.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        // Invariant culture so numbers read and print with a dot whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        return Run(args, Console.In);
    }

    public static int Run(string[] args, TextReader input)
    {
        // Builders must be registered before the first load. The build list follows their
        // registration order.
        Engine.SceneLoader = Scenes.Build;
        Engine.BuildScenes.Clear();
        Engine.BuildScenes.AddRange(Scenes.Builders.Keys);
        // With no argument the first registered scene is loaded.
        string scene = args.Length > 0 ? args[0] : Scenes.Builders.Keys.FirstOrDefault();
        if (scene == null)
        {
            Say("[error] no scenes registered");
            return 1;
        }
        SceneManager.LoadScene(scene);
        string line;
        // Stops at the end of input or at "quit".
        while ((line = input.ReadLine()) != null && Execute(line))
        {
        }
        return 0;
    }

    public static bool Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return true;
        }
        Say("> " + line);
        // A quoted run becomes one token without its quotes; otherwise tokens split on whitespace.
        // For example, press "Play Button" Go gives press, Play Button, Go. A quoted name cannot
        // hold a quote.
        List<string> a = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
        // A missing optional argument reads as null.
        string Arg(int i) => i < a.Count ? a[i] : null;
        try
        {
            // A trimmed, non-empty line always yields at least one token.
            switch (a[0])
            {
                case "quit":
                    return false;
                case "frames":
                    Enumerable.Range(0, int.Parse(a[1])).ToList().ForEach(i => Engine.Frame(FrameTime));
                    break;
                case "press":
                    Press(a[1], Arg(2), Arg(3));
                    break;
                case "click":
                    Click(new Vector2(Number(a[1]), Number(a[2])));
                    break;
                case "drag":
                    // Numbers are taken in x,y pairs, and an odd last number is dropped. For
                    // example, drag - 0 0 5 5 gives two points.
                    Drag(a[1], Enumerable.Range(0, (a.Count - 2) / 2).Select(i => new Vector2(Number(a[2 + 2 * i]), Number(a[3 + 2 * i]))).ToList());
                    break;
                case "key":
                    // Key names match KeyCode without regard to case. The key takes effect over
                    // one frame.
                    Engine.PressKey(Enum.Parse<KeyCode>(a[1], true));
                    Engine.Frame(FrameTime);
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Say("[error] unknown command " + a[0]);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
        {
            Say("[error] bad command: " + e.Message);
        }
        return true;
    }

    private static void Say(string text) => Engine.Output(text);
    private static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    private static GameObject FindActive(string name)
    {
        // Exact, case-sensitive name. With duplicates the first active one in scene order is used.
        GameObject go = Engine.SceneObjects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        if (go == null)
        {
            Say("[error] no active object " + name);
        }
        return go;
    }

    /// <summary>
    /// With no main camera every point maps to the screen origin.
    /// </summary>
    private static Vector2 ScreenPoint(Vector3 world) => Camera.main?.WorldToScreenPoint(world) ?? Vector3.zero;

    // As the event system sends it: to active, enabled handlers.
    private static void Send<T>(GameObject go, Action<T> send)
    {
        // A null object gets nothing. Disabled or inactive handlers are skipped, as the event
        // system does.
        foreach (T h in go == null ? new T[0] : go.GetComponents<T>().Where(h => h is Behaviour b && b.isActiveAndEnabled).ToArray())
        {
            // The label strips "I" and "Handler" from the interface name. For example,
            // IPointerDownHandler gives "Button.OnPointerDown".
            Engine.Try(h.GetType().Name + ".On" + typeof(T).Name[1..^7], () => send(h));
        }
    }

    private static void Press(string objectName, string method, string arg)
    {
        GameObject go = FindActive(objectName);
        if (go == null)
        {
            return;
        }
        PointerEventData data = new PointerEventData(EventSystem.current) { position = ScreenPoint(go.transform.position) };
        // The pointer counts as over UI only during the tap's frame.
        Engine.PointerOverUI = true;
        Engine.Frame(FrameTime, () =>
        {
            // A tap: pointer down and up over the object, then the click.
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Button button = go.GetComponent<Button>();
            // A Button that is not interactable reports this and gets neither its onClick nor
            // METHOD. The down and up events have already been sent.
            if (button != null && !(button.interactable && button.isActiveAndEnabled))
            {
                Say("[press] " + objectName + " is not interactable");
            }
            else if (method == null)
            {
                button?.onClick.Invoke();
            }
            else
            {
                Call(go, method, arg);
            }
        });
        Engine.PointerOverUI = false;
    }

    // The first public METHOD (of a component or the GameObject) that ARG fits.
    private static void Call(GameObject go, string method, string arg)
    {
        // Components are tried in order, then the GameObject itself. Only the first method whose
        // argument converts is called.
        foreach (object target in go.GetComponents<Component>().Append<object>(go))
        {
            foreach (MethodInfo m in target.GetType().GetMethods()
                .Where(m => m.Name == method && m.GetParameters().Length <= 1 && (arg == null || m.GetParameters().Length == 1)).OrderBy(m => m.GetParameters().Length))
            {
                object[] args = m.GetParameters().Select(p => Argument(p, arg, go)).ToArray();
                // DBNull marks an argument that could not be made, so the next candidate is tried.
                if (!args.Contains(DBNull.Value))
                {
                    Engine.Try(target.GetType().Name + "." + method, () => m.Invoke(target, args));
                    return;
                }
            }
        }
        Say("[error] no public method " + method + "(" + arg + ") on " + go.name);
    }

    // ARG as the parameter type (number, string, bool, enum, a named object's component), else DBNull.
    private static object Argument(ParameterInfo p, string arg, GameObject own)
    {
        Type t = p.ParameterType;
        if (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject))
        {
            // Without ARG a component or GameObject parameter refers to the pressed object itself.
            GameObject source = arg == null ? own : FindActive(arg);
            object found = source == null ? null : t == typeof(GameObject) ? source : source.GetComponent(t);
            return found ?? DBNull.Value;
        }
        try
        {
            // Numbers use invariant culture and enums ignore case. With no ARG the parameter's
            // default is used, else the method is rejected.
            return arg == null ? (p.HasDefaultValue ? p.DefaultValue : DBNull.Value) : t.IsEnum ? Enum.Parse(t, arg, true) : Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            return DBNull.Value;
        }
    }

    private static void Click(Vector2 world)
    {
        // Only the first object with a collider at the point gets the mouse messages.
        GameObject[] target = Engine.ObjectsWithColliderAt(world).Take(1).ToArray();
        Engine.SetPointer(ScreenPoint(world));
        Engine.PointerDown();
        // Down and up fall in separate frames, like a real click.
        Engine.Frame(FrameTime, () => target.Where(g => g != null).ToList().ForEach(g => Engine.SendMessageTo(g, "OnMouseDown")));
        Engine.PointerUp();
        Engine.Frame(FrameTime, () => target.Where(g => g != null).ToList().ForEach(g => Engine.SendMessageTo(g, "OnMouseUp")));
    }

    private static void Drag(string objectName, List<Vector2> points)
    {
        // "-" moves the pointer alone: no object, so no handler events are sent.
        GameObject go = objectName == "-" ? null : FindActive(objectName);
        if ((go == null && objectName != "-") || points.Count == 0)
        {
            return;
        }
        List<Vector2> screen = points.Select(p => ScreenPoint(p)).ToList();
        PointerEventData data = new PointerEventData(EventSystem.current) { position = screen[0] };
        // Over UI only when an object is dragged, and only for the press frame.
        Engine.PointerOverUI = go != null;
        Engine.SetPointer(screen[0]);
        Engine.PointerDown();
        Engine.Frame(FrameTime, () => Send<IPointerDownHandler>(go, h => h.OnPointerDown(data)));
        Engine.PointerOverUI = false;
        foreach (Vector2 s in screen)
        {
            (data.delta, data.position) = (s - data.position, s);
            Engine.SetPointer(s);
            Engine.Frame(FrameTime, () => Send<IDragHandler>(go, h => h.OnDrag(data)));
        }
        Engine.PointerUp();
        Engine.Frame(FrameTime, () => Send<IPointerUpHandler>(go, h => h.OnPointerUp(data)));
    }

    private static void Show()
    {
        List<GameObject> active = Engine.SceneObjects.Where(g => g.activeInHierarchy).ToList();
        // Newlines are escaped so each text stays on one output line.
        active.Where(g => g.GetComponent<Text>() != null).ToList().ForEach(g => Say(g.name + ": " + g.GetComponent<Text>().text.Replace("\n", "\\n")));
        // Objects whose names contain these words are listed as open.
        active.Where(g => new[] { "Panel", "Window", "Screen", "Popup" }.Any(g.name.Contains)).ToList().ForEach(g => Say("[open] " + g.name));
    }
}
