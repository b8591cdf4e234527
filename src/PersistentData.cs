/*
 * Carries the current Profile across scene loads; CurrentProfile stays null until something sets
 * it.
 */
using UnityEngine;

public class PersistentData : MonoBehaviour 
{
	private Profile currentProfile;
	public Profile CurrentProfile {
		get{
			return currentProfile;
		}set{
			currentProfile = value;
		}
	}
	
	void Awake () 
	{
		DontDestroyOnLoad(gameObject);
	}

}
