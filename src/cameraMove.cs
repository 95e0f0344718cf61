using UnityEngine;

public class cameraMove : MonoBehaviour 
{
	public GameObject bird;

	void Start () 
	{

	}
		
	void Update () 
	{
		FollowTheBird();
	}	

	/// <summary>
	/// The camera only moves right and stops at game over, keeping its own y and z.
	/// </summary>
	void FollowTheBird()
	{
		// if we have an object for the bird 
		if (bird)
		{
			// and if it's position is greater than our current x position 
			// and we're not in a game over state
			if (bird.transform.position.x > Camera.main.transform.position.x && gameManager.gameOver == false)
			{
				// we want to move our entire camera
				Camera.main.transform.position = 
					new Vector3(bird.transform.position.x, transform.position.y, transform.position.z);
			}
		}
	}
}
