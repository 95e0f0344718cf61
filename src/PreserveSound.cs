using UnityEngine;

/// <summary>
/// Keeps one music object alive across scene loads; any later copy destroys itself in Start.
/// </summary>
public class PreserveSound : MonoBehaviour 
{
	public static PreserveSound instance = null;

	void Start()
	{
		DontDestroyOnLoad(gameObject); 	
		
		if (instance == null) 		// if this is the first time we created an instance of this object 
		{
			instance = this; 
		}
		else
		{
			if (instance != this)	
			{
				Destroy(gameObject); // destroy this instance because we already have an existing instance 
				return; 
			}
		}
	}
	
	void Update () 
	{
	
	}
}
