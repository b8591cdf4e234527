// Stand-in for Unity's input, time, cursor, application, logging and JsonUtility. The host sets the
// input and the save folder; there are no devices, no editor and no input manager file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Space, Return, Escape, LeftControl, RightControl, LeftShift, RightShift, Mouse0, Mouse1, Mouse2
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public static class Time
    {
        /// <summary>Every frame is 1/60 s long.</summary>
        public static float deltaTime => 1f / 60f;
        public static float time => Engine.frame * deltaTime;
    }

    public static class Application
    {
        /// <summary>Set by the host: the folder that saved files go into.</summary>
        public static string persistentDataPath { get; set; } = "save";
        public static bool isEditor => false;
    }

    /// <summary>Keys and axes as the host set them; "Jump" is Space held, mouse button n is KeyCode.Mouse n.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), tapped = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetButton(string buttonName) => buttonName == "Jump" && held.Contains(KeyCode.Space);
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;

        /// <summary>The key goes down and up within the next frame.</summary>
        public static void Tap(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
            up.Add(key);
            tapped.Add(key);
        }

        public static void Hold(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key)) up.Add(key);
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame()
        {
            held.ExceptWith(tapped);
            tapped.Clear();
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            held.Clear();
            axes.Clear();
        }
    }

    /// <summary>Logs go to standard error; drawing debug rays is the editor's and does nothing.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogFormat(string format, params object[] args) => Console.Error.WriteLine(format, args);
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    /// <summary>Editor drawing: does nothing.</summary>
    public static class Gizmos
    {
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    /// <summary>
    /// Public and [SerializeField] fields, as Unity's JsonUtility writes them, handed on to System.Text.Json.
    /// References to engine objects (sprites, materials, prefabs) are left out.
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { SerializedFieldsOnly } }
        };

        static void SerializedFieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            if (info.CreateObject == null && !info.Type.IsValueType) info.CreateObject = () => RuntimeHelpers.GetUninitializedObject(info.Type);
            info.Properties.Clear();
            foreach (var field in Serialization.Fields(info.Type).Where(f => !typeof(Object).IsAssignableFrom(f.FieldType)))
            {
                var property = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
                property.Get = field.GetValue;
                property.Set = field.SetValue;
                info.Properties.Add(property);
            }
        }

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
