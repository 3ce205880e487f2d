// The start: does the host's part for the game's first scene. It builds the "MainMenu" scene (MenuScene),
// loads it, runs the intro, then taps the buttons named on the command line in order ("Escape" presses the
// back key) and prints the game's log and the resulting state. Saved data (PlayerPrefs) lives in the folder
// named by GAME_DATA (default: <temp>/game-example), so it survives a restart of the example.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

string data = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Path.GetTempPath(), "game-example");
Host.Reset(data);
MenuScene.Register();
Host.LoadLevel("MainMenu");
Host.Run(4f);   // the intro: the menu shows at 2 s, the title buttons slide in, the button effects light by 3.7 s

foreach (string name in args)
{
	Debug.Log("> " + name);
	GameObject button = GameObject.Find(name);
	if (name == "Escape") Host.PressKey(KeyCode.Escape);
	else if (button != null && button.GetComponent<Collider>() != null) MenuScene.Tap(button);
	else { Debug.Log("no button " + name + " on screen"); continue; }
	Host.Run(1f);
}

foreach (string line in Host.Log) Console.WriteLine(line);
Console.WriteLine();
MainMenu menu = MainMenu.Instance;
if (menu != null)
{
	var panels = new[] { menu.m_Menu, menu.m_Options, menu.m_Credits, menu.m_CharObject, menu.m_LevelSelect, menu.m_helpObj,
		menu.m_BuyDiamonds, menu.m_MultiPlayer, menu.m_LoginObj, menu.m_InvitationObj, menu.m_QuitPopUp };
	Console.WriteLine("panels shown:    " + string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
}
else Console.WriteLine("panels shown:    none (the menu scene was left)");
Console.WriteLine("TotalDiamonds:   " + PlayerPrefs.GetInt("TotalDiamonds"));
AudioManager audio = SingleTon<AudioManager>.Instance;
Console.WriteLine("sound:           SFX " + (audio.MuteSFX ? "muted" : "on") + ", music " + (audio.MuteMusic ? "muted" : "on") +
	" (saved SFX " + PlayerPrefs.GetInt("SFX", 1) + ", MUSIC " + PlayerPrefs.GetInt("MUSIC", 1) + ")");
Console.WriteLine("scenes loaded:   " + string.Join(", ", Application.LoadedLevels));
Console.WriteLine("quit requested:  " + (Application.QuitRequested ? "yes" : "no"));
