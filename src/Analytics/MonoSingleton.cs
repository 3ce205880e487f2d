/*
 * Lazily supplies one shared T, first searching the scene and otherwise adding T to a new
 * GameObject kept across scene loads; after OnDestroy runs, Instance returns null.
 */
namespace Analytics {
	using UnityEngine;
	
	public class MonoSingleton<T> : MonoBehaviour where T:MonoBehaviour
	{
		private static T s_Instance;
		private static bool s_IsDestroyed = false;
		public static T Instance
		{
			get
			{				
				// Never reset, so no T is found or created again.
				if(s_IsDestroyed == true)
				{
					return null;
				}
				
				if(s_Instance == null)
				{	
					s_Instance = FindObjectOfType(typeof(T)) as T;
					
					if(s_Instance == null)
					{
						GameObject obj = new GameObject(typeof(T).Name);
						DontDestroyOnLoad(obj);
						s_Instance = obj.AddComponent(typeof(T)) as T;
					}
				}
				return s_Instance;
			}
		}

		protected virtual void OnDestroy()
		{
			if(s_Instance)
			{
				Destroy(s_Instance);
			}
			s_Instance = null;
			s_IsDestroyed = true;
		}
	}
}
