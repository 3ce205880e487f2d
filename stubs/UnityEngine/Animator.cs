// Stand-in for Unity's Mecanim Animator (parameters, current state per layer, AnimatorStateInfo, StateMachineBehaviour); no clips.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal int m_FullPath, m_ShortName;
		internal float m_NormalizedTime, m_Length;
		internal bool m_Loop;
		public int nameHash { get { return m_FullPath; } }
		public int fullPathHash { get { return m_FullPath; } }
		public int shortNameHash { get { return m_ShortName; } }
		public float normalizedTime { get { return m_NormalizedTime; } }
		public float length { get { return m_Length; } }
		public bool loop { get { return m_Loop; } }
		public bool IsName(string name) { int h = Animator.StringToHash(name); return h == m_FullPath || h == m_ShortName; }
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour
	{
		const float k_StateLength = 1f;
		static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();
		static readonly uint[] s_Crc = MakeCrcTable();

		class State { internal string m_Name; internal int m_FullPath, m_ShortName; internal float m_Time; }
		readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
		readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
		readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
		readonly HashSet<int> m_Triggers = new HashSet<int>();
		readonly Dictionary<int, State> m_States = new Dictionary<int, State>();
		readonly Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();
		List<KeyValuePair<string, StateMachineBehaviour>> m_StateBehaviours = new List<KeyValuePair<string, StateMachineBehaviour>>();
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
			int hash = (int)~crc;
			lock (s_Names) s_Names[hash] = name;
			return hash;
		}

		// ---- parameters ----
		public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
		public void SetFloat(int id, float value) { m_Floats[id] = value; }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(StringToHash(name), value, dampTime, deltaTime); }
		public void SetFloat(int id, float value, float dampTime, float deltaTime)
		{
			float cur = GetFloat(id);
			m_Floats[id] = dampTime > 0f ? cur + (value - cur) * deltaTime / (dampTime + deltaTime) : value;
		}
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { return m_Floats.TryGetValue(id, out var v) ? v : 0f; }
		public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
		public void SetInteger(int id, int value) { m_Ints[id] = value; }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id) { return m_Ints.TryGetValue(id, out var v) ? v : 0; }
		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public void SetBool(int id, bool value) { m_Bools[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { return m_Bools.TryGetValue(id, out var v) ? v : m_Triggers.Contains(id); }
		// a trigger stays set until ResetTrigger or until a state is played (the state machine consumes it)
		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
		public void SetTrigger(int id) { m_Triggers.Add(id); }
		public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
		public void ResetTrigger(int id) { m_Triggers.Remove(id); }
		// stand-in only: whether a trigger is set and not yet consumed
		public bool IsTriggerSet(string name) { return m_Triggers.Contains(StringToHash(name)); }
		public bool IsTriggerSet(int id) { return m_Triggers.Contains(id); }

		// ---- layers ----
		public void SetLayerWeight(int layerIndex, float weight) { m_LayerWeights[layerIndex] = weight; }
		public float GetLayerWeight(int layerIndex) { return layerIndex == 0 ? 1f : m_LayerWeights.TryGetValue(layerIndex, out var w) ? w : 0f; }
		static string LayerName(int layer) { return layer == 0 ? "Base Layer" : "Layer " + layer; }

		// ---- states ----
		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime) { Enter(stateName, StringToHash(stateName), layer, normalizedTime); }
		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			string name;
			lock (s_Names) s_Names.TryGetValue(stateNameHash, out name);
			Enter(name, stateNameHash, layer, normalizedTime);
		}
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName, -1, float.NegativeInfinity); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		public void CrossFade(int stateNameHash, float transitionDuration) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void CrossFade(int stateNameHash, float transitionDuration, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }

		// A name with a dot is a full path ("Layer.State" or "SubStateMachine.State"); a plain name gets the layer's name in front.
		void Enter(string name, int hash, int layer, float normalizedTime)
		{
			if (layer < 0) layer = 0;
			var next = new State { m_Name = name };
			if (name == null) next.m_FullPath = next.m_ShortName = hash;
			else if (name.Contains(".")) { next.m_FullPath = StringToHash(name); next.m_ShortName = StringToHash(name.Substring(name.LastIndexOf('.') + 1)); }
			else { next.m_FullPath = StringToHash(LayerName(layer) + "." + name); next.m_ShortName = StringToHash(name); }
			m_Triggers.Clear();
			m_States.TryGetValue(layer, out var cur);
			bool same = cur != null && cur.m_FullPath == next.m_FullPath;
			if (same && float.IsNegativeInfinity(normalizedTime)) return;
			next.m_Time = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * k_StateLength;
			if (cur != null) CallBehaviours(cur, layer, (b, i) => b.OnStateExit(this, i, layer));
			m_States[layer] = next;
			CallBehaviours(next, layer, (b, i) => b.OnStateEnter(this, i, layer));
		}
		static AnimatorStateInfo Info(State s)
		{
			if (s == null) return new AnimatorStateInfo { m_Length = k_StateLength };
			return new AnimatorStateInfo { m_FullPath = s.m_FullPath, m_ShortName = s.m_ShortName, m_NormalizedTime = s.m_Time / k_StateLength, m_Length = k_StateLength };
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			m_States.TryGetValue(layerIndex, out var s);
			return Info(s);
		}
		public bool IsInTransition(int layerIndex) { return false; }

		// stand-in only: attaches a StateMachineBehaviour to the state of that name (short name or full path), as the
		// controller asset would; it gets OnStateEnter/Exit when the host plays states and OnStateUpdate each frame
		public void AddStateBehaviour(string stateName, StateMachineBehaviour behaviour)
		{
			m_StateBehaviours.Add(new KeyValuePair<string, StateMachineBehaviour>(stateName, behaviour));
		}
		void CallBehaviours(State s, int layer, Action<StateMachineBehaviour, AnimatorStateInfo> call)
		{
			var info = Info(s);
			foreach (var kv in m_StateBehaviours.ToArray())
				if (info.IsName(kv.Key)) call(kv.Value, info);
		}

		internal override void OnAdded() { m_StateBehaviours = new List<KeyValuePair<string, StateMachineBehaviour>>(m_StateBehaviours); }
		internal override void EngineUpdate()
		{
			foreach (var kv in new List<KeyValuePair<int, State>>(m_States))
			{
				kv.Value.m_Time += Time.deltaTime * speed;
				CallBehaviours(kv.Value, kv.Key, (b, i) => b.OnStateUpdate(this, i, kv.Key));
			}
		}
	}
}
