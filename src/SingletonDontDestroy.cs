using UnityEngine;

/// <summary>
/// Like Singleton, but the object it makes survives scene loads.
/// </summary>
public class SingletonDontDestroy<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null) instance = FindObjectOfType<T>();
			if (instance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				instance = go.AddComponent<T>();
			}
			return instance;
		}
	}
}
