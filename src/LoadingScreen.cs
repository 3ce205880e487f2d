using UnityEngine;

/// <summary>
/// The "Loading01" scene's script: goes on to the scene whose build index was saved under LevelToLoad.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	void Start()
	{
		Application.LoadLevel(SingleTon<SaveManager>.Instance.GetInt("LevelToLoad"));
	}
}
