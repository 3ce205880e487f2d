// Stand-in for Unity's state-keeping components and assets (renderers, materials, textures, audio, lights, particles, TextMesh, GUITexture, NavMeshAgent).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		/// <summary>
		/// Any name gives a shader in this stub, made on the first request and reused after that.
		/// Unity's Shader.Find returns null for a name it has no shader for.
		/// </summary>
		public static Shader Find(string name)
		{
			if (!s_Shaders.TryGetValue(name, out var s)) s_Shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		public Shader shader;

		internal Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader; name = source.name;
			foreach (var kv in source.m_Colors) m_Colors[kv.Key] = kv.Value;
			foreach (var kv in source.m_Floats) m_Floats[kv.Key] = kv.Value;
			foreach (var kv in source.m_Textures) m_Textures[kv.Key] = kv.Value;
		}
		internal override Object CloneAsset() { return new Material(this); }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string propertyName, Color value) { m_Colors[propertyName] = value; }
		public Color GetColor(string propertyName) { return m_Colors.TryGetValue(propertyName, out var c) ? c : (propertyName == "_Color" ? Color.white : Color.clear); }
		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
		public float GetFloat(string propertyName) { return m_Floats.TryGetValue(propertyName, out var f) ? f : 0f; }
		public void SetTexture(string propertyName, Texture value) { m_Textures[propertyName] = value; }
		public Texture GetTexture(string propertyName) { return m_Textures.TryGetValue(propertyName, out var t) ? t : null; }
	}

	public class Texture : Object
	{
		internal int m_Width, m_Height;
		protected Texture() { }
		public virtual int width { get { return m_Width; } }
		public virtual int height { get { return m_Height; } }
	}

	public class Texture2D : Texture
	{
		internal Texture2D() { }
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
	}

	public class Sprite : Object
	{
		/// <summary>
		/// Only the texture's name is kept; rect and pivot are ignored in this stub, unlike Unity's
		/// sprites, which keep both.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { name = texture != null ? texture.name : "" };
		}
	}

	// Renderer: a Component with its own enabled flag; `material` makes and keeps a per-renderer copy as Unity does.
	public class Renderer : Component
	{
		Material[] m_Materials = new Material[0];
		readonly List<Material> m_Instances = new List<Material>();
		public bool enabled = true;

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}
		public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); } }
		public Material material
		{
			get { if (m_Materials.Length == 0) return null; Instance(0); return m_Materials[0]; }
			set { sharedMaterial = value; }
		}
		public Material[] materials
		{
			get { for (int i = 0; i < m_Materials.Length; i++) Instance(i); return (Material[])m_Materials.Clone(); }
			set { sharedMaterials = value; }
		}
		void Instance(int i)
		{
			var m = m_Materials[i];
			if ((object)m == null || m_Instances.Contains(m)) return;
			var copy = new Material(m);
			copy.name = m.name + " (Instance)";
			m_Instances.Add(copy);
			m_Materials[i] = copy;
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_Positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			m_Positions[index] = position;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		// Unity's TextMesh requires a MeshRenderer, which draws (and hides) the text
		internal override void OnAdded() { if (GetComponent<MeshRenderer>() == null) gameObject.AddComponent<MeshRenderer>(); }
	}

	public class Light : Behaviour { }

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class AudioClip : Object
	{
		int m_Samples, m_Frequency = 44100;
		internal AudioClip() { }
		public float length { get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; } }
		/// <summary>
		/// channels and stream are ignored in this stub. length is samples over frequency, as in
		/// Unity: for example, 88200 samples at 44100 Hz give 2 seconds.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, m_Samples = lengthSamples, m_Frequency = frequency };
		}
	}

	// AudioSource: no sound; isPlaying follows Time.time from Play() for clip.length seconds (forever when looping).
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, playOnAwake = true;
		bool m_Playing;
		float m_StartTime;

		float Elapsed { get { return (Time.time - m_StartTime) * Mathf.Abs(pitch); } }
		public bool isPlaying
		{
			get
			{
				if (!m_Playing || clip == null) return false;
				return loop || Time.time <= m_StartTime || Elapsed < clip.length;
			}
		}
		public void Play()
		{
			if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
			m_Playing = true; m_StartTime = Time.time;
		}
		public void Stop() { m_Playing = false; }
		internal override void OnAdded() { m_Playing = false; }
		internal override void OnEngineEnable() { if (playOnAwake && clip != null) Play(); }
		internal override void OnEngineDisable() { Stop(); }
	}

	public class ParticleSystem : Component
	{
		public float duration = 5f, playbackSpeed = 1f;
		public bool loop = true, playOnAwake = true;
		bool m_Playing;
		float m_StartTime;

		float Elapsed { get { return (Time.time - m_StartTime) * playbackSpeed; } }
		public bool isPlaying { get { return m_Playing && (loop || Elapsed < duration); } }
		public void Play()
		{
			if (!isPlaying) { m_Playing = true; m_StartTime = Time.time; }
		}
		internal override void OnAdded() { m_Playing = false; if (playOnAwake) Play(); }
	}

	// NavMeshAgent: the NavMesh is taken as flat at the agent's height; the agent walks straight to its destination.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, angularSpeed = 120f, stoppingDistance;
		public bool updateRotation = true;
		Vector3 m_Destination;
		bool m_HasPath, m_HasDestination, m_Stopped;

		public Vector3 destination { get { return m_HasDestination ? m_Destination : transform.position; } }
		public float remainingDistance { get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; } }
		public Vector3 desiredVelocity
		{
			get
			{
				if (!m_HasPath || m_Stopped) return Vector3.zero;
				Vector3 to = m_Destination - transform.position;
				return to.magnitude <= stoppingDistance || to.magnitude < 1e-5f ? Vector3.zero : to.normalized * speed;
			}
		}
		bool Active(string what)
		{
			if (isActiveAndEnabled) return true;
			Debug.LogError("\"" + what + "\" can only be called on an active agent that has been placed on a NavMesh.");
			return false;
		}
		/// <summary>
		/// In this stub the path is ready at once and runs straight to the target, with y kept at
		/// the agent's height. Unity may compute the path over several frames, with pathPending
		/// true meanwhile, and it routes the path along the NavMesh.
		/// </summary>
		public bool SetDestination(Vector3 target)
		{
			if (!Active("SetDestination")) return false;
			m_Destination = new Vector3(target.x, transform.position.y, target.z);
			m_HasDestination = m_HasPath = true;
			return true;
		}
		// Unity 5: Stop() pauses movement along the path; SetDestination does not resume it.
		public void Stop() { if (Active("Stop")) m_Stopped = true; }

		// Unity puts an agent on the NavMesh under it when it starts (a spawned enemy dropped from the camera's height);
		// here the NavMesh is the top of the solid colliders below.
		bool m_Placed;
		void PlaceOnNavMesh()
		{
			m_Placed = true;
			RaycastHit hit;
			if (Physics.Raycast(transform.position, Vector3.down, out hit, 100f, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore))
				transform.position = hit.point;
		}

		internal override void EngineUpdate()
		{
			if (!m_Placed) PlaceOnNavMesh();
			float dt = Time.deltaTime;
			if (!m_HasPath || m_Stopped || dt <= 0f) return;
			Vector3 pos = transform.position, to = m_Destination - pos;
			float step = Mathf.Min(speed * dt, to.magnitude - stoppingDistance);
			if (step <= 0f) return;
			Vector3 dir = to.normalized;
			transform.position = pos + dir * step;
			if (updateRotation)
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir), angularSpeed * dt);
		}
	}
}
