// Stand-in for Unity's Camera: Camera.main, viewport rect, and real perspective/orthographic screen <-> world projection.

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f, nearClipPlane = 0.3f;
		public bool orthographic;
		internal Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get
			{
				foreach (var go in Host.SceneObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
						foreach (var c in go.m_Components) if (c is Camera cam && cam.enabled) return cam;
				return null;
			}
		}

		public Rect rect { get { return m_Rect; } set { m_Rect = value; } }
		// The viewport rect clamped to the screen, in pixels.
		public Rect pixelRect
		{
			get
			{
				float x0 = Mathf.Clamp01(m_Rect.xMin), x1 = Mathf.Clamp01(m_Rect.xMax), y0 = Mathf.Clamp01(m_Rect.yMin), y1 = Mathf.Clamp01(m_Rect.yMax);
				return new Rect(x0 * Screen.width, y0 * Screen.height, Mathf.Max(0f, x1 - x0) * Screen.width, Mathf.Max(0f, y1 - y0) * Screen.height);
			}
		}
		public int pixelWidth { get { return Mathf.RoundToInt(pixelRect.width); } }
		public int pixelHeight { get { return Mathf.RoundToInt(pixelRect.height); } }
		public float aspect { get { var r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; } }

		// Camera space here: x right, y up, z forward (distance along the view axis); no scale.
		Vector3 ToCamera(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
		Vector3 ToWorld(Vector3 local) { return transform.position + transform.rotation * local; }
		// Half extents of the view at distance z (perspective) or of the orthographic box.
		Vector2 HalfSize(float z)
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
			return new Vector2(h * aspect, h);
		}

		internal Vector3 WorldToViewportPoint(Vector3 position)
		{
			var p = ToCamera(position);
			var half = HalfSize(orthographic ? 1f : p.z);
			return new Vector3(0.5f + 0.5f * p.x / half.x, 0.5f + 0.5f * p.y / half.y, p.z);
		}
		internal Vector3 ViewportToWorldPoint(Vector3 position)
		{
			var half = HalfSize(position.z);
			return ToWorld(new Vector3((2f * position.x - 1f) * half.x, (2f * position.y - 1f) * half.y, position.z));
		}
		internal Vector3 ScreenToViewportPoint(Vector3 position)
		{
			var r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}
		internal Vector3 ViewportToScreenPoint(Vector3 position)
		{
			var r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		// The ray starts on the near plane; perspective rays go out from the camera position, orthographic ones along forward.
		public Ray ScreenPointToRay(Vector3 position)
		{
			var v = ScreenToViewportPoint(position);
			var origin = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			return new Ray(origin, orthographic ? transform.forward : ViewportToWorldPoint(new Vector3(v.x, v.y, 1f)) - transform.position);
		}
	}
}
