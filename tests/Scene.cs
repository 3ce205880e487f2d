using System;
using System.IO;
using UnityEngine;

/// <summary>Builds the scene objects a job reads, and drives input at them. Each area adds its builders in Scene.Area.cs.</summary>
static partial class Scene
{
	/// <summary>Empties the engine's world; saved data starts empty in a fresh folder unless one is given.</summary>
	public static string Reset(string dataPath = null)
	{
		dataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Host.Reset(dataPath);
		return dataPath;
	}

	public static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3), params Type[] components)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = position;
		foreach (var t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>The main camera at pos looking along +Z.</summary>
	public static Camera Camera(Vector3 pos)
	{
		var go = Obj("Main Camera", null, pos, typeof(Camera));
		go.tag = "MainCamera";
		return go.GetComponent<Camera>();
	}

	/// <summary>A button as the menus hold it: a named collider with a renderer.</summary>
	public static GameObject Button(string name, Vector3 pos, Transform parent = null)
	{
		var go = Obj(name, parent, pos, typeof(BoxCollider), typeof(MeshRenderer));
		go.GetComponent<Renderer>().material = new Material(Shader.Find("Unlit/Texture"));
		return go;
	}

	public static Vector2 ScreenPoint(GameObject go, Camera cam = null)
	{
		return (cam ?? UnityEngine.Camera.main).WorldToScreenPoint(go.transform.position);
	}

	/// <summary>Presses at the object's screen point for a frame and releases it the next.</summary>
	public static void Click(GameObject go, Camera cam = null) { Host.Tap(ScreenPoint(go, cam)); }
	public static void Click(string name, Camera cam = null) { Click(GameObject.Find(name), cam); }

	public static Texture Tex(string name) { return new Texture2D(4, 4) { name = name }; }
	public static AudioClip Clip(string name, float seconds = 1f) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false); }
}
