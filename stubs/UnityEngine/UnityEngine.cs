// Stand-in for the Unity 4 engine, not Unity's code: what the scripts and the example call, and
// Engine.Step, one fixed step of the scene. Nothing is drawn; Input.held stands in for the device;
// PlayerPrefs are kept in text files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Here the object leaves the scene at once, while Unity destroys it at the end of the
		/// frame. A component passed in here fails the cast, where Unity would remove just that
		/// component.
		/// </summary>
		public static void Destroy(Object obj) { Engine.scene.Remove((GameObject)obj); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject from = (GameObject)original;
			GameObject copy = new GameObject();
			copy.tag = from.tag;
			copy.components.Clear();
			Dictionary<object, object> map = new Dictionary<object, object>();
			map[from] = copy;
			foreach (Component c in from.components)
				copy.components.Add((Component)(map[c] = c.MemberwiseClone()));
			foreach (Component c in copy.components)
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					if (f.GetValue(c) != null && map.ContainsKey(f.GetValue(c)))
						f.SetValue(c, map[f.GetValue(c)]);
			copy.transform = (Transform)map[from.transform];
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		// A prefab is kept out of the scene.
		public GameObject(bool inScene = true)
		{
			transform = AddComponent<Transform>();
			if (inScene)
				Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// A tag that no object has gives an empty array in this stub; Unity throws for a tag not
		/// defined in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.scene.Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return Get<Rigidbody>(); } }
		public Renderer renderer { get { return Get<Renderer>(); } }
		public Collider collider { get { return Get<Collider>(); } }
		public GUIText guiText { get { return Get<GUIText>(); } }
		T Get<T>() { return gameObject.components.OfType<T>().FirstOrDefault(); }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static void print(object message) { Console.WriteLine(message); }
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	public enum ForceMode { Acceleration }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		internal Vector3 acceleration;
		internal List<Collider> touching = new List<Collider>();

		public void AddForce(Vector3 force, ForceMode mode) { acceleration = acceleration + force; }
	}

	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		internal bool Overlaps(Collider other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
		}
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class GUIText : Component
	{
		public string text = "";
		public bool enabled = true;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class Animation : Component { }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion { }

	public static class Input
	{
		public static HashSet<string> held = new HashSet<string>();
		public static bool GetKey(string name) { return held.Contains(name); }
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		/// <summary>
		/// The result here is always below max, whereas Unity's float Range can return max itself.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen
	{
		public static ScreenOrientation orientation;
	}

	// Each key is kept in a small text file in the working folder, so that it outlives the program.
	public static class PlayerPrefs
	{
		public static float GetFloat(string key)
		{
			return File.Exists(key + ".pref") ? float.Parse(File.ReadAllText(key + ".pref"), CultureInfo.InvariantCulture) : 0;
		}

		public static void SetFloat(string key, float value)
		{
			File.WriteAllText(key + ".pref", value.ToString(CultureInfo.InvariantCulture));
		}
	}

	// Step: Start, FixedUpdate, physics, due coroutines, Update.
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		static Dictionary<IEnumerator, float> waiting = new Dictionary<IEnumerator, float>();

		public static void NewScene()
		{
			scene.Clear();
			waiting.Clear();
		}

		public static void Step(float dt)
		{
			Time.time += dt;
			Time.deltaTime = dt;
			Send("FixedUpdate");
			foreach (Rigidbody body in Components<Rigidbody>())
			{
				// Only added forces move a body here, with no gravity, where Unity's Rigidbody
				// falls under gravity by default.
				body.velocity = body.velocity + body.acceleration * dt;
				body.acceleration = new Vector3();
				body.transform.position = body.transform.position + body.velocity * dt;
				List<Collider> touching = Components<Collider>().Where(c => c != body.collider && body.collider.Overlaps(c)).ToList();
				foreach (Collider c in touching.Except(body.touching))
					foreach (MonoBehaviour b in body.gameObject.components.OfType<MonoBehaviour>().ToList())
						Call(b, c.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter", c.isTrigger ? (object)c : new Collision { collider = c });
				body.touching = touching;
			}
			foreach (IEnumerator routine in waiting.Where(w => w.Value <= Time.time).Select(w => w.Key).ToList())
			{
				waiting.Remove(routine);
				Resume(routine);
			}
			Send("Update");
		}

		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
				waiting[routine] = Time.time + ((WaitForSeconds)routine.Current).seconds;
		}

		static List<T> Components<T>() { return scene.ToList().SelectMany(g => g.components.OfType<T>()).ToList(); }

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Components<MonoBehaviour>().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in Components<MonoBehaviour>())
				Call(b, message);
		}

		static void Call(MonoBehaviour b, string message, params object[] args)
		{
			// GetMethod finds only public methods, so a private Start or Update is never called
			// here, though Unity calls those too.
			MethodInfo method = b.GetType().GetMethod(message);
			if (method != null && scene.Contains(b.gameObject))
				method.Invoke(b, args);
		}
	}
}
