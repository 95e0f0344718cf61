/*
 * xUnit tests that drive Engine.Frame one frame at a time over the scene that Program.BuildScene
 * builds. Scene removes every object not kept by DontDestroyOnLoad, sets the difficulty, rebuilds,
 * and runs one frame so that Start methods have run. Run then advances frames, tapping only on the
 * first. Statics such as gameManager.gameOver, Time.time and the Program fields carry over between
 * tests, so every test begins with Scene.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	static birdMovement Scene(int difficulty)
	{
		Engine.LoadScene();
		PlayerPrefs.SetInt("difficulty", difficulty);
		Program.BuildScene();
		Engine.Frame(false);
		return Program.movement;
	}

	static void Run(int frames, bool tap = false)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame(tap && i == 0);
	}

	[Fact]
	public void DifficultySetsSpeedAndWheelTime()
	{
		var bird = Scene(2);
		Assert.Equal((16f, 1f), (bird.birdSpeed, bird.timeAllowedOnWheel));
		bird = Scene(3);
		Assert.Equal((0f, 0f), (bird.birdSpeed, bird.timeAllowedOnWheel));
	}

	[Fact]
	public void TapsSendBirdOntoWheelAndOffWithCameraFollowingRightOnly()
	{
		var bird = Scene(1).transform;
		var camera = Camera.main.transform;
		// Forty frames after a tap, the bird should be on the first wheel built, the one at x 4.
		Run(40, true);
		var wheel = GameObject.FindGameObjectsWithTag("wheel")[0].transform;
		var away = bird.position - wheel.position;
		away.Normalize();
		Assert.Same(wheel, bird.parent);
		Assert.Equal(default, bird.rigidbody2D.velocity);
		Assert.Equal(away.x, bird.up.x, 5);
		Assert.Equal(away.y, bird.up.y, 5);
		float x = camera.position.x;
		Assert.Equal(bird.position.x, x);
		// A second tap and then one idle frame should send the bird off along its up at speed 14,
		// leaving the camera where it was.
		Run(2, true);
		Assert.Null(bird.parent);
		Assert.Equal(bird.up * 14, bird.rigidbody2D.velocity);
		Assert.Equal(x, camera.position.x);
	}

	[Fact]
	public void TooLongOnWheelEndsGameTwoSecondsLater()
	{
		var bird = Scene(1);
		Run(96, true);
		Run(1, true);
		Assert.NotNull(bird.transform.parent);
		Assert.False(bird.gameObject.GetComponent<CircleCollider2D>().enabled);
		// Game over should come between 115 and 125 frames later, about two seconds at 60 frames
		// per second.
		Run(115);
		Assert.False(gameManager.gameOver);
		Run(10);
		Assert.True(gameManager.gameOver);
		Assert.Empty(GameObject.FindGameObjectsWithTag("wheel"));
		Assert.True(Program.gameOverCanvas.activeInHierarchy);
		Assert.False(Program.destroyThisObject);
	}

	// the camera, updated after the bird, stays put at game over
	[Theory, InlineData(13), InlineData(-13)]
	public void LeavingScreenEndsGame(float y)
	{
		// 13 and -13 lie past the bounds of 12 and -12 that BuildScene sets.
		Scene(1).transform.position = new Vector3(5, y, 0);
		Run(1);
		Assert.True(gameManager.gameOver);
		Assert.Empty(GameObject.FindGameObjectsWithTag("wheel"));
		Assert.Equal(0, Camera.main.transform.position.x);
	}

	[Fact]
	public void MusicOutlivesSceneLoad()
	{
		Scene(1);
		var first = PreserveSound.instance;
		Scene(1);
		Assert.True(first);
		Assert.False(Program.music);
	}
}
