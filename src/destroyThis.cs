using UnityEngine;

public class destroyThis : MonoBehaviour 
{
	public GameObject gameOverCanvas; 

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This object is removed once the game-over canvas is active.
		if (gameOverCanvas.activeInHierarchy)
		{
			Destroy (gameObject); 
		}
	}
}
