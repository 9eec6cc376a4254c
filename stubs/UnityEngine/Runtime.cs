// Stand-in for the Unity engine's runtime services as the scripts use them: Time, Input, coroutine waits,
// the editor attributes (empty here), PlayerPrefs in memory, Resources placeholders and Application.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return Engine.time; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        // Each frame here is one fixed step long.
        public static float deltaTime { get { return fixedDeltaTime; } }
    }

    public enum KeyCode { Escape, J, K, L, O, F10 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.IsDown(key); }
        public static float GetAxis(string axisName) { return Engine.Axis(axisName); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate { }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    // A blank placeholder asset named by its path: the game ships no art or sound here.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
    }

    public class RuntimeAnimatorController : Object { }
    public class AudioClip : Object { }
    public class Sprite : Object { }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public static class Application
    {
        // The stand-in plays the Android player that the game ships for.
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string identifier { get; set; }
        public static void OpenURL(string url) { Console.WriteLine("open: " + url); }
    }

    // Stands in for the Android player's activity: the package name comes from Application.identifier and any
    // other call is printed.
    public class AndroidJavaObject : IDisposable
    {
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(); }

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "getApplicationContext") return (T)(object)new AndroidJavaObject();
            if (methodName == "getPackageName") return (T)(object)Application.identifier;
            Call(methodName, args);
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("activity: " + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
