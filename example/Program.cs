// The start: builds the scene and runs it a frame at a time.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Static so the tests can reach these objects; each BuildScene call points them at new ones.
	/// </summary>
	public static GameObject bird, gameOverCanvas, destroyThisObject, music;
	public static birdMovement movement;

	public static void BuildScene()
	{
		bird = new GameObject("bird");
		var camera = new GameObject("camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<cameraMove>().bird = bird;
		// With z at -45 degrees, the bird's up is (0.71, 0.71), which is up and to the right.
		bird.transform.rotation = Quaternion.Euler(0, 0, -45);
		// A gravity force of -9.81 × 0 leaves the velocity unchanged every frame.
		bird.AddComponent<Rigidbody2D>().gravityScale = 0;
		bird.AddComponent<CircleCollider2D>();
		bird.AddComponent<AudioSource>();
		movement = bird.AddComponent<birdMovement>();
		movement.upperBound = 12;
		movement.lowerBound = -12;
		movement.birdFlap = new AudioClip { name = "birdFlap" };
		// the first wheel is in the line of the bird's first flight
		for (int x = 4; x < 15; x += 5)
			new GameObject("wheel") { tag = "wheel" }.AddComponent<CircleCollider2D>().transform.position = new Vector3(x, 4, 0);
		gameOverCanvas = new GameObject("canvas");
		// Starts hidden; gameManager.Update shows it once gameOver is set.
		gameOverCanvas.SetActive(false);
		new GameObject("gameManager").AddComponent<gameManager>().gameOverCanvas = gameOverCanvas;
		destroyThisObject = new GameObject("destroyThis");
		destroyThisObject.AddComponent<destroyThis>().gameOverCanvas = gameOverCanvas;
		music = new GameObject("music");
		music.AddComponent<PreserveSound>();
	}

	static void Main(string[] args)
	{
		// The difficulty comes from the first argument and is stored before the scene exists; a
		// missing or non-integer argument throws.
		PlayerPrefs.SetInt("difficulty", int.Parse(args[0]));
		BuildScene();
		// The later arguments are tap times in seconds, rounded to frame numbers at 60 per second:
		// 1.26 becomes 75.6, then 76.
		var taps = args.Skip(1).Select(a => Math.Round(float.Parse(a) * 60)).ToList();
		var t = bird.transform;
		// Frames 0 to 480 make eight seconds, and every 30th frame, half a second, prints a line.
		for (int frame = 0; frame <= 480; frame++)
		{
			Engine.Frame(taps.Contains(frame));
			if (frame == 0)
				Console.WriteLine($"speed {movement.birdSpeed}, wheel time {movement.timeAllowedOnWheel}");
			if (frame % 30 == 0)
				Console.WriteLine($"{frame / 60f:0.0}s: bird {t.position.x:0.0} {t.position.y:0.0} {t.rotation.eulerAngles.z}°, wheel {birdMovement.parentedToWheel}, camera {Camera.main.transform.position.x:0.0}, over {gameManager.gameOver}, canvas {gameOverCanvas.activeInHierarchy}, destroyThis {(bool)destroyThisObject}, wheels {GameObject.FindGameObjectsWithTag("wheel").Length}");
		}
		// Kept so that, after the load removes the objects not marked by DontDestroyOnLoad, the
		// old music object can be compared with the new one.
		var first = music;
		Engine.LoadScene();
		BuildScene();
		Engine.Frame(false);
		Console.WriteLine($"after a scene load: first music object {(bool)first}, its copy {(bool)music}");
	}
}
