// Stand-in for the Flurry analytics plugin's FlurryManager: events logged are recorded in Events.
using System.Collections.Generic;
using UnityEngine;

public class FlurryManager
{
	static FlurryManager s_Instance;
	public static FlurryManager Instance { get { return s_Instance ?? (s_Instance = new FlurryManager()); } }
	/// <summary>Stand-in only: every event name logged.</summary>
	public static readonly List<string> Events = new List<string>();
	static FlurryManager() { Host.ResetHooks += Events.Clear; }

	public void LogEvent(string eventName) { Events.Add(eventName); Debug.Log("Flurry event " + eventName); }
}
