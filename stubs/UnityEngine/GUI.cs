// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin, GUIContent, Event) and the uGUI Text and Image
// components: controls are laid out simply (stacked) and recorded in GUI.Drawn; a button fires when the pointer goes up in it.
// OnGUI runs once a frame, as the repaint event.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Records immediate-mode GUI calls instead of drawing them. GUILayout places each control in a
	/// stack of groups (vertical, horizontal, or clipped scroll views). GUI.Record adds the
	/// control's visible rect to GUI.Drawn, and GUI.Clicked tests that rect against this frame's
	/// Input, so ScreenPointOf can find a control by its text.
	/// </summary>
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public enum EventType { Repaint = 7 }
	public sealed class Event
	{
		public static Event current { get; } = new Event();
		/// <summary>
		/// Always Repaint in this stub. Unity calls OnGUI several times a frame, with Layout,
		/// Repaint and input events, so code that branches on the type only ever sees Repaint here.
		/// </summary>
		public EventType type { get { return EventType.Repaint; } }
	}

	public class GUIContent
	{
		public string text { get; set; }
		public GUIContent(string text) { this.text = text ?? ""; }
	}

	public class GUIStyle
	{
		public string name { get; set; } = "";
		public int fontSize { get; set; }
		public override string ToString() { return name; }
	}

	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle label { get; } = new GUIStyle { name = "label" };
		public GUIStyle button { get; } = new GUIStyle { name = "button" };
	}

	public sealed class GUILayoutOption
	{
		internal enum Kind { Width, Height }
		internal readonly Kind m_Kind;
		internal readonly float m_Value;
		internal GUILayoutOption(Kind kind, float value) { m_Kind = kind; m_Value = value; }
	}

	public static class GUI
	{
		/// <summary>Stand-in only: one control drawn this frame (Rect in GUI coordinates, top-left origin, its visible part).</summary>
		public sealed class DrawnControl
		{
			public string Kind, Text;
			public Rect Rect;
			public override string ToString() { return Kind + " '" + Text + "' " + Rect; }
		}
		/// <summary>Stand-in only: every control drawn this frame, in drawing order.</summary>
		public static readonly List<DrawnControl> Drawn = new List<DrawnControl>();

		static GUISkin s_Skin;
		public static GUISkin skin { get { return s_Skin ?? (s_Skin = new GUISkin { name = "GameSkin" }); } }
		public static Color color = Color.white;
		public static bool enabled = true;

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill, true, 0f); }
		/// <summary>
		/// scaleMode, alphaBlend and imageAspect are ignored here; Unity uses them to fit and blend
		/// the texture in position.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			if (image == null) { Debug.LogWarning("null texture passed to GUI.DrawTexture"); return; }
			Record("Texture", position, null, null);
		}

		/// <summary>Stand-in only: the center, in screen coordinates (bottom-left origin), of the last control drawn with this text.</summary>
		public static Vector2 ScreenPointOf(string text)
		{
			var c = Drawn.LastOrDefault(d => d.Text == text);
			if (c == null) throw new InvalidOperationException("No GUI control with text '" + text + "' was drawn this frame; drawn: " + string.Join(", ", Drawn.Select(d => "'" + d.Text + "'")));
			return new Vector2(c.Rect.center.x, Screen.height - c.Rect.center.y);
		}

		// records a control (clipped to clip if given); returns its visible rect, or null when nothing of it shows
		internal static Rect? Record(string kind, Rect position, GUIContent content, Rect? clip)
		{
			var r = position;
			if (clip.HasValue)
			{
				var c = clip.Value;
				r = Rect.MinMaxRect(Mathf.Max(r.xMin, c.xMin), Mathf.Max(r.yMin, c.yMin), Mathf.Min(r.xMax, c.xMax), Mathf.Min(r.yMax, c.yMax));
				if (r.width <= 0f || r.height <= 0f) return null;
			}
			Drawn.Add(new DrawnControl { Kind = kind, Text = content?.text ?? "", Rect = r });
			return r;
		}
		// the pointer (mouse button 0 or a touch, as Unity feeds touches to IMGUI) went up inside r this frame
		internal static bool Clicked(Rect? visible)
		{
			if (!enabled || !visible.HasValue) return false;
			var r = visible.Value;
			Vector2 ToGUI(Vector2 p) { return new Vector2(p.x, Screen.height - p.y); }
			if (Input.GetMouseButtonUp(0) && r.Contains(ToGUI(Input.mousePosition))) return true;
			for (int i = 0; i < Input.touchCount; i++)
			{
				var t = Input.GetTouch(i);
				if (t.phase == TouchPhase.Ended && r.Contains(ToGUI(t.position))) return true;
			}
			return false;
		}

		/// <summary>Host: before each behaviour's OnGUI (the layout starts over).</summary>
		internal static void BeginOnGUI() { GUILayout.Begin(); }
		/// <summary>Host: at the start of each frame.</summary>
		internal static void BeginFrame() { Drawn.Clear(); }
		/// <summary>Host: on Reset.</summary>
		internal static void Reset()
		{
			Drawn.Clear(); s_Skin = null;
			color = Color.white; enabled = true;
			GUILayout.Begin();
		}
	}

	public static class GUILayout
	{
		const float k_DefaultWidth = 200f, k_DefaultHeight = 20f;
		sealed class Group
		{
			internal bool m_Horizontal, m_Scroll;
			internal float m_ContentX, m_ContentY; // origin of its content (differs by the scroll position)
			internal float m_Cursor, m_W, m_H;     // next offset along the axis, size of the content so far
			internal float m_FixedW = -1f, m_FixedH = -1f, m_Avail = -1f;
			internal Rect? m_Clip;
		}
		static readonly Stack<Group> s_Groups = new Stack<Group>();

		internal static void Begin()
		{
			s_Groups.Clear();
			s_Groups.Push(new Group());
		}
		static Group Top { get { if (s_Groups.Count == 0) Begin(); return s_Groups.Peek(); } }
		static Vector2 Next(Group g) { return g.m_Horizontal ? new Vector2(g.m_ContentX + g.m_Cursor, g.m_ContentY) : new Vector2(g.m_ContentX, g.m_ContentY + g.m_Cursor); }
		static void Advance(Group g, float w, float h)
		{
			if (g.m_Horizontal) { g.m_Cursor += w; g.m_W = Mathf.Max(g.m_W, g.m_Cursor); g.m_H = Mathf.Max(g.m_H, h); }
			else { g.m_Cursor += h; g.m_H = Mathf.Max(g.m_H, g.m_Cursor); g.m_W = Mathf.Max(g.m_W, w); }
		}
		static float? Option(GUILayoutOption[] options, GUILayoutOption.Kind kind)
		{
			if (options != null) foreach (var o in options) if (o != null && o.m_Kind == kind) return o.m_Value;
			return null;
		}
		/// <summary>
		/// style is ignored. Unity sizes a layout control from its content and style, while here it
		/// takes the Width and Height options, else the available width in a vertical group, else
		/// 200 by 20.
		/// </summary>
		static Rect Place(GUIStyle style, GUILayoutOption[] options)
		{
			var g = Top;
			float? w = Option(options, GUILayoutOption.Kind.Width), h = Option(options, GUILayoutOption.Kind.Height);
			if (w == null && g.m_Avail >= 0f && !g.m_Horizontal) w = g.m_Avail;
			var p = Next(g);
			var r = new Rect(p.x, p.y, w ?? k_DefaultWidth, h ?? k_DefaultHeight);
			Advance(g, r.width, r.height);
			return r;
		}
		static void BeginGroup(bool horizontal, bool scroll, Vector2 scrollPosition, GUILayoutOption[] options)
		{
			var parent = Top;
			var p = Next(parent);
			var g = new Group { m_Horizontal = horizontal, m_Scroll = scroll, m_ContentX = p.x - scrollPosition.x, m_ContentY = p.y - scrollPosition.y, m_Clip = parent.m_Clip };
			g.m_FixedW = Option(options, GUILayoutOption.Kind.Width) ?? -1f;
			g.m_FixedH = Option(options, GUILayoutOption.Kind.Height) ?? -1f;
			g.m_Avail = g.m_FixedW >= 0f ? g.m_FixedW : parent.m_Horizontal ? -1f : parent.m_Avail;
			if (scroll)
			{
				var c = new Rect(p.x, p.y, g.m_Avail >= 0f ? g.m_Avail : float.MaxValue / 4f, g.m_FixedH >= 0f ? g.m_FixedH : float.MaxValue / 4f);
				if (parent.m_Clip.HasValue)
				{
					var pc = parent.m_Clip.Value;
					c = Rect.MinMaxRect(Mathf.Max(c.xMin, pc.xMin), Mathf.Max(c.yMin, pc.yMin), Mathf.Min(c.xMax, pc.xMax), Mathf.Min(c.yMax, pc.yMax));
				}
				g.m_Clip = c;
			}
			s_Groups.Push(g);
		}
		static void EndGroup(bool scroll)
		{
			if (s_Groups.Count < 2 || s_Groups.Peek().m_Scroll != scroll) { Debug.LogError("GUI Error: You are pushing more GUIClips than you are popping. Make sure they are balanced."); return; }
			var g = s_Groups.Pop();
			Advance(Top, g.m_FixedW >= 0f ? g.m_FixedW : g.m_W, g.m_FixedH >= 0f ? g.m_FixedH : g.m_H);
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(GUILayoutOption.Kind.Width, width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(GUILayoutOption.Kind.Height, height); }

		public static void Space(float pixels) { Advance(Top, Top.m_Horizontal ? pixels : 0f, Top.m_Horizontal ? 0f : pixels); }
		public static void BeginVertical(params GUILayoutOption[] options) { BeginGroup(false, false, Vector2.zero, options); }
		public static void EndVertical() { EndGroup(false); }
		public static void BeginHorizontal(params GUILayoutOption[] options) { BeginGroup(true, false, Vector2.zero, options); }
		public static void EndHorizontal() { EndGroup(false); }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { BeginGroup(false, true, scrollPosition, options); return scrollPosition; }
		public static void EndScrollView() { EndGroup(true); }

		public static bool Button(string text, params GUILayoutOption[] options) { return Button(new GUIContent(text), GUI.skin.button, options); }
		/// <summary>
		/// Fires on any release inside the visible rect, wherever the press began; Unity's button
		/// returns true only when the press also started on it.
		/// </summary>
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Clicked(GUI.Record("Button", Place(style, options), content, Top.m_Clip));
		}

		public static void Label(string text, params GUILayoutOption[] options) { Label(new GUIContent(text), GUI.skin.label, options); }
		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record("Label", Place(style, options), content, Top.m_Clip);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		string m_Text = "";
		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class Image : Behaviour
	{
		float m_FillAmount = 1f;
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}
}
