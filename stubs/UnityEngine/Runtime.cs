// Stand-in for the Unity engine: Time, Random, Debug, PlayerPrefs, Application, Screen, Input, coroutine yields, attributes (not Unity's code; only the members this game calls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine;

public static class Time
{
    private static float _timeScale = 1f;

    public static float deltaTime { get; private set; }
    public static float unscaledDeltaTime { get; private set; }
    public static float time { get; private set; }
    public static float unscaledTime { get; private set; }
    public static int frameCount { get; private set; }

    public static float timeScale
    {
        get => _timeScale;
        set => _timeScale = Math.Max(0f, value);
    }

    internal static void Step(float dt)
    {
        unscaledDeltaTime = dt;
        deltaTime = dt * _timeScale;
        time += deltaTime;
        unscaledTime += dt;
        frameCount++;
    }

    internal static void Restart()
    {
        deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
        frameCount = 0;
        _timeScale = 1f;
    }
}

/// <summary>Seeded from the environment variable GAME_SEED when set (else from the clock).</summary>
public static class Random
{
    private static System.Random _rng;

    private static System.Random Rng => _rng ??= int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out int s) ? new System.Random(s) : new System.Random();

    internal static void Restart() => _rng = null;

    /// <summary>
    /// The value is always below 1 here, while Unity's Random.value can return 1.
    /// </summary>
    public static float value => (float)Rng.NextDouble();
    public static int Range(int min, int max) => max <= min ? min : Rng.Next(min, max);
    /// <summary>
    /// max is never returned here because NextDouble is below 1; Unity's float Range includes max.
    /// </summary>
    public static float Range(float min, float max) => min + (float)Rng.NextDouble() * (max - min);
}

public static class Debug
{
    private static string Text(object message) => (message?.ToString() ?? "Null").TrimEnd('\r', '\n');

    public static void Log(object message) => Engine.Print("[log] " + Text(message));
    public static void LogWarning(object message) => Engine.Print("[warning] " + Text(message));
    public static void LogError(object message) => Engine.Print("[error] " + Text(message));
}

/// <summary>Kept in PlayerPrefs.txt (JSON: key -> [kind, value]) under Application.persistentDataPath; loaded lazily, written on every change.</summary>
public static class PlayerPrefs
{
    private static Dictionary<string, object> _values;
    private static string _file;

    private static Dictionary<string, object> Values
    {
        get
        {
            if (_values == null)
            {
                _file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                _values = new Dictionary<string, object>();
                Dictionary<string, string[]> saved = File.Exists(_file) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(_file)) : null;
                foreach (KeyValuePair<string, string[]> p in saved ?? new Dictionary<string, string[]>())
                {
                    _values[p.Key] = p.Value[0] == "int" ? int.Parse(p.Value[1], CultureInfo.InvariantCulture)
                        : p.Value[0] == "float" ? float.Parse(p.Value[1], CultureInfo.InvariantCulture) : (object)p.Value[1];
                }
            }
            return _values;
        }
    }

    internal static void Forget() => _values = null;

    private static void Set(string key, object value)
    {
        Values[key] = value;
        Save();
    }

    public static void SetInt(string key, int value) => Set(key, value);
    public static void SetString(string key, string value) => Set(key, value ?? "");
    public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
    public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
    public static bool HasKey(string key) => Values.ContainsKey(key);

    public static void Save()
    {
        Dictionary<string, string[]> saved = Values.ToDictionary(p => p.Key, p => new[] { p.Value is int ? "int" : p.Value is float ? "float" : "string",
            p.Value is IFormattable n ? n.ToString(null, CultureInfo.InvariantCulture) : (string)p.Value });
        File.WriteAllText(_file, JsonSerializer.Serialize(saved, new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
    }
}

public enum RuntimePlatform
{
    OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer, tvOS
}

public enum SystemLanguage
{
    Belarusian, Chinese, English, French, German, Russian, Spanish, Ukrainian, Unknown
}

public enum NetworkReachability
{
    NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork
}

/// <summary>persistentDataPath: GAME_DATA_DIR or ./data; platform: GAME_PLATFORM (default Android); systemLanguage: GAME_LANGUAGE (default English).</summary>
public static class Application
{
    private static RuntimePlatform? _platform;
    private static SystemLanguage? _language;

    /// <summary>
    /// This is an assignable field with a fixed value here, while Unity reports the device's real
    /// network state.
    /// </summary>
    public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

    public static string persistentDataPath
    {
        get
        {
            string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? Path.Combine(Directory.GetCurrentDirectory(), "data") : dir);
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    /// <summary>Set by a test until Engine.Reset; else read from the environment each time.</summary>
    public static RuntimePlatform platform
    {
        get => _platform ?? (Enum.TryParse(Environment.GetEnvironmentVariable("GAME_PLATFORM"), true, out RuntimePlatform p) ? p : RuntimePlatform.Android);
        set => _platform = value;
    }

    public static SystemLanguage systemLanguage
    {
        get => _language ?? (Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.English);
        set => _language = value;
    }

    internal static void Restart() => (_platform, _language) = (null, null);

    /// <summary>
    /// Only prints the URL here; Unity opens it.
    /// </summary>
    public static void OpenURL(string url) => Engine.Print("[url] " + url);
    /// <summary>
    /// Only prints a line here; Unity closes the running player.
    /// </summary>
    public static void Quit() => Engine.Print("[quit]");
}

public static class Screen
{
    /// <summary>
    /// These are fixed, assignable fields here, while Unity reports the real screen size.
    /// </summary>
    public static int width = 640;
    public static int height = 1136;
}

public enum KeyCode
{
    None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow,
    A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
}

/// <summary>Set by the host through Engine.SetPointer / PointerDown / PointerUp / PressKey.</summary>
public static class Input
{
    public static Vector3 mousePosition => Engine.mouse;
    /// <summary>
    /// Only button 0 ever reports here; Unity also reports buttons 1 and 2.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
    public static bool GetMouseButtonUp(int button) => button == 0 && Engine.mouseUp;
    public static bool GetMouseButton(int button) => button == 0 && Engine.mouseHeld;
    public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
}

public class YieldInstruction
{
}

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public sealed class WaitForSecondsRealtime : YieldInstruction
{
    internal readonly float seconds;

    public WaitForSecondsRealtime(float time) => seconds = time;
}

public sealed class WaitForEndOfFrame : YieldInstruction
{
}

public sealed class Coroutine : YieldInstruction
{
    internal readonly MonoBehaviour owner;
    internal readonly IEnumerator routine;
    internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal int frame;
    internal float wait;
    internal bool real;
    internal bool endOfFrame;
    internal bool done;
    internal Coroutine waitFor;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        this.routine = routine;
        stack.Push(routine);
    }
}

/// <summary>A coroutine yielding this waits while keepWaiting is true.</summary>
public abstract class CustomYieldInstruction : IEnumerator
{
    public abstract bool keepWaiting { get; }
    public object Current => null;
    public bool MoveNext() => keepWaiting;
    public virtual void Reset()
    {
    }
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute
{
}

[AttributeUsage(AttributeTargets.Field)]
public abstract class PropertyAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class HeaderAttribute : PropertyAttribute
{
    /// <summary>
    /// The header text is dropped here, while Unity keeps it in the attribute's header field.
    /// </summary>
    public HeaderAttribute(string header)
    {
    }
}

public class SpaceAttribute : PropertyAttribute
{
    /// <summary>
    /// The height is dropped here, while Unity keeps it in the attribute's height field.
    /// </summary>
    public SpaceAttribute(float height = 8f)
    {
    }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public sealed class RequireComponent : Attribute
{
    public Type m_Type0;
    public Type m_Type1;
    public Type m_Type2;

    public RequireComponent(Type requiredComponent, Type requiredComponent2 = null, Type requiredComponent3 = null)
    {
        (m_Type0, m_Type1, m_Type2) = (requiredComponent, requiredComponent2, requiredComponent3);
    }
}

public class MissingComponentException : SystemException
{
    public MissingComponentException(string message) : base(message)
    {
    }
}
