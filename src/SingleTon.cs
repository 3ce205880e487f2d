using UnityEngine;

/// <summary>
/// The live instance of T: the one in the scene, else one made on a new GameObject named after T and
/// kept across scene loads. A destroyed instance is forgotten and looked up again.
/// </summary>
public class SingleTon<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(T)) as T;
				if(_instance == null)
				{
					GameObject obj = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(obj);
					_instance = obj.AddComponent<T>();
				}
			}
			return _instance;
		}
	}
}
