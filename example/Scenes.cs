// Scene registry of the start program. A scene file example/Scene<Name>.cs adds to this partial class a static
// method marked [Scene("Name")] (several allowed; it may take the name as a string); they are found by reflection,
// in declaration order, the first being the default. Awake/OnEnable run after the method returns.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();

    static Scenes()
    {
        var found = typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .SelectMany(m => m.GetCustomAttributes<SceneAttribute>().Select(a => (a, m)))
            .OrderBy(p => p.m.MetadataToken);
        foreach ((SceneAttribute a, MethodInfo m) in found)
        {
            string name = a.Name;
            Builders[name] = m.GetParameters().Length == 1 ? () => m.CreateDelegate<Action<string>>()(name) : m.CreateDelegate<Action>();
        }
    }

    public static void Build(string name)
    {
        if (Builders.TryGetValue(name, out Action build))
        {
            build();
        }
        else
        {
            Debug.LogError("unknown scene " + name);
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class SceneAttribute : Attribute
    {
        public SceneAttribute(string name) => Name = name;

        public string Name { get; }
    }
}
