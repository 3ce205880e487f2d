using UnityEngine;

/// <summary>
/// Saved game data, kept in PlayerPrefs under the same key names (PlayerGroup clears keys through
/// PlayerPrefs directly).
/// </summary>
public class SaveManager : SingleTon<SaveManager>
{
	public int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key, 0);
	}

	public void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public string GetString(string key)
	{
		return PlayerPrefs.GetString(key, "");
	}

	public void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}
}
