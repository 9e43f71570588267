// Stand-in for the Unity engine: UnityEngine.SceneManagement, Networking, Bindings and Events (not Unity's code; only the members this game calls).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>LoadScene asks Engine.SceneLoader to build the scene (at the end of the frame when called inside one).</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(Engine.BuildScenes[sceneBuildIndex]);
    }
}

namespace UnityEngine.Networking
{
    /// <summary>
    /// This stub's class has no members, whereas Unity's UnityWebRequest carries the URL, method,
    /// handlers and send operation.
    /// </summary>
    public class UnityWebRequest
    {
    }
}

namespace UnityEngine.Bindings
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class NativeHeaderAttribute : Attribute
    {
        public NativeHeaderAttribute(string header)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected List<Delegate> calls = new List<Delegate>();

        public void RemoveAllListeners() => calls.Clear();

        internal UnityEventBase Copy()
        {
            UnityEventBase e = (UnityEventBase)MemberwiseClone();
            e.calls = new List<Delegate>(calls);
            return e;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}
