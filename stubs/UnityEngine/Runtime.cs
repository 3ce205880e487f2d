// Stand-in for Unity's runtime services: Time, Input, Debug, Screen, Application, PlayerPrefs, Resources,
// SceneManager and the script attributes. Time and input come from the host (see Host).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Keeps logs, screen and app settings, preferences and assets as static state, most of it
	/// cleared by the Reset methods. Where Unity would act on the device it mostly records instead.
	/// </summary>
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; private set; }
		internal static void Reset() { deltaTime = 0f; time = 0f; frameCount = 0; timeSinceLevelLoad = 0f; }
		internal static void Advance(float dt) { frameCount++; deltaTime = dt; time += dt; timeSinceLevelLoad += dt; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
	}
	/// <summary>
	/// Only a few keys are defined, with Unity's numeric values; Unity's enum has many more.
	/// </summary>
	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow = 273, DownArrow, RightArrow, LeftArrow }

	public static class Input
	{
		internal static Vector3 s_MousePosition;
		static readonly bool[] s_Held = new bool[3], s_Down = new bool[3], s_Up = new bool[3];
		internal static Touch[] s_Touches = new Touch[0];
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_KeysDown = new HashSet<KeyCode>(), s_KeysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static bool GetMouseButton(int button) { return s_Held[button]; }
		public static bool GetMouseButtonDown(int button) { return s_Down[button]; }
		public static bool GetMouseButtonUp(int button) { return s_Up[button]; }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }
		// Unity's key names ("escape", "space", "a") are the KeyCode names in lower case.
		public static bool GetKeyUp(string name) { KeyCode key; return Enum.TryParse(name, true, out key) && GetKeyUp(key); }

		internal static void Press(Vector2 pos, int button, bool down)
		{
			s_MousePosition = pos;
			if (down) { s_Down[button] = !s_Held[button]; s_Held[button] = true; }
			else { s_Up[button] = s_Held[button]; s_Held[button] = false; }
		}
		internal static void Key(KeyCode key, bool down)
		{
			if (down) { if (s_Keys.Add(key)) s_KeysDown.Add(key); }
			else if (s_Keys.Remove(key)) s_KeysUp.Add(key);
		}
		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++) { s_Down[i] = false; s_Up[i] = false; }
			s_KeysDown.Clear(); s_KeysUp.Clear();
			// a touch that ended is gone next frame; a touch that began is stationary next frame
			s_Touches = s_Touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
				.Select(t => { if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved) t.phase = TouchPhase.Stationary; return t; }).ToArray();
		}
		internal static void Reset()
		{
			s_MousePosition = Vector3.zero; s_Touches = new Touch[0];
			for (int i = 0; i < 3; i++) { s_Held[i] = s_Down[i] = s_Up[i] = false; }
			s_Keys.Clear(); s_KeysDown.Clear(); s_KeysUp.Clear();
		}
	}

	public static class Debug
	{
		static void Write(string kind, object message)
		{
			string line = kind + message;
			Host.Log.Add(line);
			if (kind != "") Host.Errors.Add(line);
			if (Host.EchoLog) Console.WriteLine(line);
		}
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("", "Warning: " + message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Write("Exception: ", e); }
		/// <summary>
		/// Does nothing here; Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed values; Unity reports the real display size.
		/// </summary>
		public static int width = 800, height = 480;
		public static float dpi = 160f;
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, WSAPlayerX = 18 }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static int levelCount { get { return Host.BuildOrder.Count; } }
		public static string persistentDataPath { get; internal set; }
		/// <summary>Stand-in record: every level requested, every URL opened, and whether Quit was called.</summary>
		public static readonly List<string> LoadedLevels = new List<string>();
		public static readonly List<string> OpenedURLs = new List<string>();
		public static bool QuitRequested { get; private set; }

		public static void LoadLevel(string name) { Host.s_PendingLevel = name; }
		public static void LoadLevel(int index) { Host.s_PendingLevel = index; }
		/// <summary>
		/// Records and logs the URL instead of opening it as Unity does. Quit likewise only sets a
		/// flag and does not close the app.
		/// </summary>
		public static void OpenURL(string url) { OpenedURLs.Add(url); Debug.Log("OpenURL " + url); }
		public static void Quit() { QuitRequested = true; Debug.Log("Application.Quit"); }
		internal static void Reset()
		{
			loadedLevel = -1; loadedLevelName = ""; LoadedLevels.Clear(); OpenedURLs.Clear(); QuitRequested = false;
			platform = RuntimePlatform.Android;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_Values = new Dictionary<string, JsonElement>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		internal static void Load()
		{
			s_Values = File.Exists(FilePath)
				? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
				: new Dictionary<string, JsonElement>();
		}
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Values));
		}
		/// <summary>
		/// Each set writes the whole JSON file at once, while Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { s_Values[key] = JsonSerializer.SerializeToElement(value); Save(); }
		public static void SetString(string key, string value) { s_Values[key] = JsonSerializer.SerializeToElement(value); Save(); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			return s_Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			return s_Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
	}

	public class TextAsset : Object
	{
		readonly string m_Text;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Text = text; }
		public string text { get { return m_Text; } }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			if (Host.Assets.TryGetValue(path, out var asset) && type.IsInstanceOfType(asset)) return asset;
			string file = Path.Combine(Host.ResourcesFolder, path + ".txt");
			if ((type == typeof(Object) || type == typeof(TextAsset)) && File.Exists(file))
				return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			// missing art: a blank placeholder of the type asked for (a prefab GameObject when no type is given)
			Object placeholder = type == typeof(Object) || type == typeof(GameObject)
				? Host.NewAsset(Path.GetFileName(path))
				: (Object)Activator.CreateInstance(type, true);
			// Unity returns null for a path it cannot find; here the placeholder is cached and
			// returned instead.
			placeholder.name = Path.GetFileName(path);
			Host.Assets[path] = placeholder;
			return placeholder;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }
	public struct Scene { }
	public static class SceneManager
	{
		public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
		internal static void Reset() { sceneLoaded = null; }
		/// <summary>
		/// Passes an empty Scene, while Unity passes the loaded scene.
		/// </summary>
		internal static void RaiseLoaded() { sceneLoaded?.Invoke(new Scene(), LoadSceneMode.Single); }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);
}
