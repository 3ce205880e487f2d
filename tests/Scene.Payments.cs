using System.Reflection;
using UnityEngine;

static partial class Scene
{
	/// <summary>A 9Apps IMGUI screen (TestingWrapper, Demo, SDKGameDemo) on its own object, after one frame;
	/// the Helper_9Apps singleton starts afresh, as in a new run of the app.</summary>
	public static T PaymentScreen<T>() where T : MonoBehaviour
	{
		typeof(Helper_9Apps).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		var screen = Obj(typeof(T).Name).AddComponent<T>();
		Host.Step();
		return screen;
	}

	/// <summary>The object the 9Apps SDK answers to, as the demo scenes hold it.</summary>
	public static void NineAppsListener() { Obj("SDKUnityCallbackListener", null, default(Vector3), typeof(SDKUnityCallbackListener)); }

	/// <summary>Presses and releases the pointer on the IMGUI control drawn with this text.</summary>
	public static void ClickGUI(string text) { Host.Tap(GUI.ScreenPointOf(text)); }
}
