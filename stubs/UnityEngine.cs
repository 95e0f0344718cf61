// A plain stand-in for the Unity engine: the members that src/ and example/ call, and Engine's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public static Vector2 up => new Vector2 { y = 1 };
		public static Vector2 operator *(Vector2 v, float f) => new Vector2 { x = v.x * f, y = v.y * f };
		public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		/// <summary>
		/// A zero vector divides by zero here and gets NaN parts, where Unity's Normalize sets it
		/// to zero.
		/// </summary>
		public void Normalize() => this = this * (1 / MathF.Sqrt(x * x + y * y + z * z));
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public static class Mathf
	{
		public const float Rad2Deg = 180 / MathF.PI;
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at one sixtieth, where Unity's deltaTime changes from frame to frame.
		/// </summary>
		public const float deltaTime = 1 / 60f;
		public static float time;
	}

	public static class Application
	{
		public static int targetFrameRate;
	}

	public static class Input
	{
		internal static bool tap;
		public static bool GetMouseButtonDown(int button) => button == 0 && tap;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new();
		public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public class Object
	{
		public string name;
		internal bool doomed, destroyed, kept;
		public static implicit operator bool(Object o) => o != null && !o.destroyed;
		public static void Destroy(Object obj) => obj.doomed = true;
		public static void DontDestroyOnLoad(Object target) => target.kept = true;
	}

	public class GameObject : Object
	{
		internal List<Component> components = new();
		public string tag;
		public Transform transform;
		/// <summary>
		/// Reflects only the object's own flag, where Unity also needs every parent to be active.
		/// </summary>
		public bool activeInHierarchy { get; private set; } = true;
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public void SetActive(bool value) => activeInHierarchy = value;
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody2D rigidbody2D => gameObject.GetComponent<Rigidbody2D>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		/// <summary>
		/// A plain field: the position does not follow the parent, whereas a child in Unity moves
		/// with its parent.
		/// </summary>
		public Transform parent;
		/// <summary>
		/// Uses only the z angle, while Unity's Transform.up turns with the whole rotation.
		/// </summary>
		public Vector3 up
		{
			get
			{
				float angle = rotation.eulerAngles.z / Mathf.Rad2Deg;
				return new Vector3(-MathF.Sin(angle), MathF.Cos(angle), 0);
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
		public static void print(object message) => Console.WriteLine(message);
		internal void Send(string message, params object[] args) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		public void AddForce(Vector2 force) => velocity = new Vector2 { x = velocity.x + force.x * Time.deltaTime, y = velocity.y + force.y * Time.deltaTime };
	}

	public class CircleCollider2D : Behaviour
	{
		public float radius = 0.5f;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Throws when no object has the tag, where Unity gives null.
		/// </summary>
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")[0].GetComponent<Camera>();
	}

	public static class Engine
	{
		internal static List<GameObject> objects = new();
		internal static List<(MonoBehaviour script, string method, float due)> invokes = new();
		static HashSet<(CircleCollider2D a, CircleCollider2D b)> contacts = new();

		static IEnumerable<T> All<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>();

		public static void Frame(bool tap)
		{
			Input.tap = tap;
			var scripts = All<MonoBehaviour>().Where(s => s.enabled).ToList();
			foreach (var script in scripts.Where(s => !s.started))
			{
				script.started = true;
				script.Send("Start");
			}
			scripts.ForEach(s => s.Send("Update"));
			var due = invokes.FindAll(i => i.due <= Time.time);
			invokes.RemoveAll(due.Contains);
			due.ForEach(i => { if (i.script) i.script.Send(i.method); });
			foreach (var body in All<Rigidbody2D>())
			{
				body.AddForce(Vector2.up * (-9.81f * body.gravityScale));
				body.transform.position.x += body.velocity.x * Time.deltaTime;
				body.transform.position.y += body.velocity.y * Time.deltaTime;
			}
			var colliders = All<CircleCollider2D>().Where(c => c.enabled).ToList();
			var touching = (from a in colliders
				from b in colliders.SkipWhile(c => c != a).Skip(1)
				let d = a.transform.position - b.transform.position
				where float.Hypot(d.x, d.y) < a.radius + b.radius
				select (a, b)).ToHashSet();
			// Any pair of enabled circles gets the message here, while Unity sends
			// OnCollisionEnter2D only when a Rigidbody2D is involved.
			foreach (var (a, b) in touching.Except(contacts).SelectMany(p => new[] { p, (p.b, p.a) }))
				foreach (var script in a.gameObject.components.OfType<MonoBehaviour>())
					script.Send("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
			contacts = touching;
			Remove(g => g.doomed);
			Time.time += Time.deltaTime;
		}

		// every object not marked by DontDestroyOnLoad goes
		public static void LoadScene() => Remove(g => !g.kept);

		static void Remove(Func<GameObject, bool> which)
		{
			foreach (var g in objects.Where(which).ToList())
			{
				objects.Remove(g);
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
		}
	}
}
