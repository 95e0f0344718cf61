using UnityEngine;

public class gameManager : MonoBehaviour 
{
	public static bool gameOver;
	public GameObject gameOverCanvas;

	void Start () 
	{
		// a static outlives a scene load
		gameOver = false;
	}

	void Update () 
	{
		if (gameOver)
		{
			gameOverCanvas.SetActive(true);
		}
	}
}
