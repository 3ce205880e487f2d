using System.Reflection;
using UnityEngine;

static partial class Scene
{
	/// <summary>Starts the game at its main menu (example/MenuScene.cs) and plays the intro.
	/// Privador.Ads lives as long as the app does, so a new start begins without it.</summary>
	public static MainMenu Menu(float introSeconds = 4f)
	{
		typeof(Privador.Ads).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		MenuScene.Register();
		Host.LoadLevel("MainMenu");
		Host.Run(introSeconds);
		return MainMenu.Instance;
	}

	/// <summary>Taps the named button on screen and lets the menu settle for a second.</summary>
	public static void Press(string name)
	{
		MenuScene.Tap(GameObject.Find(name));
		Host.Run(1f);
	}
	public static void Escape() { Host.PressKey(KeyCode.Escape); Host.Run(1f); }

	public static int Diamonds { get { return PlayerPrefs.GetInt("TotalDiamonds"); } set { PlayerPrefs.SetInt("TotalDiamonds", value); } }
	public static string TextOf(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }
}
