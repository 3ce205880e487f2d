// Stand-in for Unity's Mecanim Animator (parameters, current state per layer, AnimatorStateInfo, StateMachineBehaviour); no clips.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal int m_FullPath;
		public int nameHash { get { return m_FullPath; } }
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour
	{
		static readonly uint[] s_Crc = MakeCrcTable();

		readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
		readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
		readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
		readonly HashSet<int> m_Triggers = new HashSet<int>();
		readonly Dictionary<int, int> m_States = new Dictionary<int, int>(); // layer -> full-path hash of its current state
		public float speed = 1f;
		public bool applyRootMotion;

		// ---- hashes: CRC32 of the UTF-8 name, as Unity ----
		static uint[] MakeCrcTable()
		{
			var t = new uint[256];
			for (uint i = 0; i < 256; i++) { uint c = i; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; t[i] = c; }
			return t;
		}
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? "")) crc = s_Crc[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return (int)~crc;
		}

		// ---- parameters ----
		public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
		public void SetFloat(int id, float value) { m_Floats[id] = value; }
		public void SetFloat(int id, float value, float dampTime, float deltaTime)
		{
			float cur = GetFloat(id);
			m_Floats[id] = dampTime > 0f ? cur + (value - cur) * deltaTime / (dampTime + deltaTime) : value;
		}
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { return m_Floats.TryGetValue(id, out var v) ? v : 0f; }
		public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
		public void SetInteger(int id, int value) { m_Ints[id] = value; }
		public int GetInteger(int id) { return m_Ints.TryGetValue(id, out var v) ? v : 0; }
		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public void SetBool(int id, bool value) { m_Bools[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { return m_Bools.TryGetValue(id, out var v) ? v : m_Triggers.Contains(id); }
		// a trigger stays set until a state is played (the state machine consumes it)
		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
		public void SetTrigger(int id) { m_Triggers.Add(id); }
		// stand-in only: whether a trigger is set and not yet consumed
		public bool IsTriggerSet(string name) { return m_Triggers.Contains(StringToHash(name)); }

		// ---- layers ----
		public void SetLayerWeight(int layerIndex, float weight) { }
		static string LayerName(int layer) { return layer == 0 ? "Base Layer" : "Layer " + layer; }

		// ---- states ----
		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime) { Enter(stateName, layer); }

		// A name with a dot is a full path ("Layer.State" or "SubStateMachine.State"); a plain name gets the layer's name in front.
		void Enter(string name, int layer)
		{
			if (layer < 0) layer = 0;
			m_Triggers.Clear();
			m_States[layer] = StringToHash(name == null || name.Contains(".") ? name : LayerName(layer) + "." + name);
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			m_States.TryGetValue(layerIndex, out var hash);
			return new AnimatorStateInfo { m_FullPath = hash };
		}
	}
}
