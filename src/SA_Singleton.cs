/*
 * Gives each MonoBehaviour subclass T one shared, lazily found or created instance. Instance first
 * looks for an existing T in the scene, and if there is none it makes a new GameObject named after
 * the type. Destroying the instance clears the cache, and quitting stops any further lookups.
 */
using UnityEngine;


public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	[System.Obsolete("instance is deprectaed, plase use Instance instaed")]
	public static T instance { 
		get { 
			return  SA_Singleton<T>.Instance;
		} 
	}



	private static T _instance;
	
	public static T Instance {
		
		get {
			
			// This flag is static per T and set when the application quits; after that this getter
			// returns null.
			if(applicationIsQuitting){
				return null;
			} 
			
			if(_instance == null){
				
				_instance = (T) FindObjectOfType(typeof(T));
				
				// When no T exists in the scene, a new GameObject named after the type is created
				// and the component is added to it.
				if (_instance == null) {
					GameObject obj = new GameObject();
					_instance = obj.AddComponent<T>();
					obj.name = _instance.GetType().Name;
				}


			}
			
			return _instance;
		}
	}

	public static bool HasInstance {
		get {
			return !IsDestroyed;
		}
	}
	
	/// <summary>
	/// Checks only the cached field; it never searches the scene or creates an instance.
	/// </summary>
	public static bool IsDestroyed {
		get {
			if(_instance == null) {
				return true; 
			}
			
			return false;
		}
	}

	protected SA_Singleton ()  {}

    private static bool applicationIsQuitting = false;


    protected virtual void OnDestroy()
    {
        _instance = null;
    }

    protected virtual void OnApplicationQuit()
    {
        _instance = null;

        applicationIsQuitting = true;
    }
}
