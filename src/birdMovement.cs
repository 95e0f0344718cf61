using UnityEngine;

public class birdMovement : MonoBehaviour 
{
	public float birdSpeed;
	/// <summary>
	/// Static, so it is shared by every bird and is reset to false in Start.
	/// </summary>
	public static bool parentedToWheel;
	public GameObject distanceReferencePoint;
	public float upperBound, lowerBound;
	public float timeAllowedOnWheel;
	float wheelTimer;

	/// <summary>
	/// 0 is easy, 1 normal, 2 hard; any other value keeps the Inspector's speed and wheel time.
	/// </summary>
	int difficulty;
	public AudioClip birdFlap;
	public bool stopRotating;
	bool birdJump;
	// Use this for initialization
	void Start () 
	{
		// Grab the difficult from our Player's Pref 
		difficulty = PlayerPrefs.GetInt ("difficulty", 0);
		// if difficulty is "easy" 
		if (difficulty == 0)
		{
			birdSpeed = 12f; 
			timeAllowedOnWheel = 1.5f; 
		}

		// if difficulty is "normal" 
		if (difficulty == 1)
		{
			birdSpeed = 14f; 
			timeAllowedOnWheel = 1.25f; 
		}

		// if difficulty is "hard" 
		if (difficulty == 2)
		{
			birdSpeed = 16f; 
			timeAllowedOnWheel = 1f; 
		}

		Application.targetFrameRate = 60; 
		parentedToWheel = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Bounds are checked before input, so leaving the screen ends the game before a tap is
		// handled that frame.
		KillBird();
		GiveSpeed();
		CheckWheelTime ();
	}

	void CheckWheelTime()
	{
		// if we're parented to a wheel 
		if (parentedToWheel == true)
		{
			// increment our wheelTimer 
			wheelTimer += Time.deltaTime; 

			// if wheelTimer is greater than what we have alotted for time on the wheel (which is timeAllowedOnWheel)
			if (wheelTimer > timeAllowedOnWheel)
			{
				// stop the wheel rotating 
				foreach (GameObject WheelObject in GameObject.FindGameObjectsWithTag("wheel"))
				{
					// This becomes true only if at least one wheel exists, and it also blocks
					// further taps in GiveSpeed.
					stopRotating = true;
					print ("gameobject destroyed"); 
				}

				// and we want the bird to lose
				Invoke("GameOver", 2f); 

				// turn off our flying bird's collider 
				gameObject.GetComponent<CircleCollider2D>().enabled = false; 

				// and kick them off 
				JumpBird(); 
			}
		}
	}

	/// <summary>
	/// birdJump makes the 250 upward kick happen once, even though CheckWheelTime calls this every
	/// frame after time runs out.
	/// </summary>
	void JumpBird()
	{
		// if we haven't jumpted yet, make thebird jump 
		if (birdJump == false)
		{
			birdJump = true; 
			rigidbody2D.AddForce(Vector2.up * 250f);
			rigidbody2D.gravityScale = 1f;
		}
	}

	// Function for Game Over 
	void GameOver()
	{
		gameManager.gameOver = true; // and inform gameManager that the game is over!
		// destroy the wheel 
		foreach (GameObject WheelObject in GameObject.FindGameObjectsWithTag("wheel"))
		{
			Destroy (WheelObject); 
			print ("gameobject destroyed"); 
		}
	}

	void GiveSpeed()
	{
		// if we press down the mousebutton
		if(Input.GetMouseButtonDown(0) && stopRotating == false)
		{
			// but we're parented to the wheel
			if (parentedToWheel == true)
			{
				audio.PlayOneShot(birdFlap);
				// unparent from the wheel
				transform.parent = null;

				// we're no longer parented to a wheel 
				parentedToWheel = false;

				// so now we can change the velocity 
				// change the velocity in the direction it is currently facing
				this.rigidbody2D.velocity = transform.up * birdSpeed;

				// The timer only resets on a tap, so each new wheel starts with the full
				// allowance.
				wheelTimer = 0f; 
			}

			// double check 
			if (parentedToWheel == false)
			{
				// change the velocity in the direction it is currently facing
				this.rigidbody2D.velocity = transform.up * birdSpeed; 
			}

		}
	}

	void KillBird()
	{
		// if we move above or below the screen
		if (transform.position.y > upperBound || transform.position.y < lowerBound)
		{
			// destroy the wheel 
			foreach (GameObject WheelObject in GameObject.FindGameObjectsWithTag("wheel"))
			{
				Destroy (WheelObject); 
			}

			// trigger game over
			gameManager.gameOver = true;
		}
	}

	void OnCollisionEnter2D(Collision2D wheelCol)
	{
		// we're checking for the tag and we know it's a wheel
		if (wheelCol.gameObject.tag == "wheel")
		{
			// turn the velocity off
			rigidbody2D.velocity = new Vector3(0, 0,0);

			// parent the bird 
			transform.parent = wheelCol.gameObject.transform;

			// we know we're parented to the wheel now 
			parentedToWheel = true;

			// rotate towards the wheel 
			Vector3 aim = (wheelCol.transform.position - transform.position) * -1;
			// aim points from the wheel to the bird. Subtracting 90 turns the bird's up axis
			// outward. For example, a bird straight above gives z = 90 and rotation 0.
			aim.Normalize();
			float z = Mathf.Atan2(aim.y, aim.x) * Mathf.Rad2Deg; 
			transform.rotation = Quaternion.Euler(0f, 0f, z - 90);
		}
	}
}
