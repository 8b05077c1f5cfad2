// A plain stand-in of the Unity engine, only what the game's scripts and the host call: objects and
// components with Unity's calls by name (Awake, OnEnable, Start, Update), frames of a fixed step,
// coroutines, PlayerPrefs in a text file, key and mouse input, one ray test and scene loading.
// Nothing is drawn or played: logs, sounds and opened pages are printed to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		// Copies a GameObject with its components (not its children); the copy is awake at once.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components.Skip(1))
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				clone.awoken = clone.started = clone.live = false;
				copy.components.Add(clone);
			}
			copy.SetActive(source.activeSelf);
			return copy;
		}

		/// <summary>
		/// Unlike Unity, which finishes a Destroy after the current frame's updates and also
		/// accepts a component, this removes the object and its children at once and takes only a
		/// GameObject.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject gameObject = (GameObject)obj;
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				Destroy(child.gameObject);
			}
			foreach (Component component in gameObject.components)
			{
				component.destroyed = true;
			}
			gameObject.destroyed = true;
			gameObject.transform.parent?.children.Remove(gameObject.transform);
			GameObject.All.Remove(gameObject);
		}

		// Components on active objects, enabled or not.
		public static T FindObjectOfType<T>() where T : Object
		{
			return GameObject.All.Where((GameObject g) => g.activeInHierarchy).SelectMany((GameObject g) => g.components).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> All = new List<GameObject>();

		internal List<Component> components = new List<Component>();

		public string tag = "Untagged";

		public Transform transform;

		public bool activeSelf { get; private set; } = true;

		public bool active => activeSelf;

		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			base.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			All.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Refresh();
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component
		{
			T component = Activator.CreateInstance<T>();
			component.gameObject = this;
			components.Add(component);
			Refresh();
			return component;
		}

		// Calls Awake once an object is first active, and OnEnable each time a component becomes
		// active and enabled; while a scene is built this waits until the whole scene is made.
		internal static void Refresh()
		{
			if (SceneManager.building)
			{
				return;
			}
			foreach (Component component in All.SelectMany((GameObject g) => g.components).ToArray())
			{
				if (!component.awoken && component.gameObject.activeInHierarchy && !component.destroyed)
				{
					component.awoken = true;
					component.Call("Awake");
				}
				if (component.On != component.live)
				{
					// Only OnEnable is called, when a component goes live; Unity also calls
					// OnDisable when one goes out.
					component.live = !component.live;
					if (component.live)
					{
						component.Call("OnEnable");
					}
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		internal bool awoken;

		internal bool started;

		internal bool live;

		public Transform transform => gameObject.transform;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		internal bool On => !destroyed && gameObject.activeInHierarchy && (!(this is Behaviour behaviour) || behaviour.enabled);

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = gameObject.components.OfType<T>().ToList();
			foreach (Transform child in transform.children)
			{
				found.AddRange(child.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		public bool CompareTag(string tag)
		{
			return gameObject.tag == tag;
		}

		internal void Call(string method)
		{
			// A Start declared as IEnumerator is invoked here but its iterator is dropped, so its
			// body never runs; Unity runs such a Start as a coroutine.
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled != value)
				{
					isEnabled = value;
					GameObject.Refresh();
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal static List<(MonoBehaviour owner, IEnumerator routine, int frame, float time)> Routines = new List<(MonoBehaviour, IEnumerator, int, float)>();

		// Runs at once up to the first yield: null waits a frame, WaitForSeconds that much game time.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				// Any yielded value other than WaitForSeconds waits one frame, whereas Unity waits
				// for a yielded nested IEnumerator to finish.
				Routines.Add((this, routine, Time.frameCount + 1, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
			}
		}

		internal static void RunRoutines()
		{
			foreach ((MonoBehaviour owner, IEnumerator routine, int frame, float time) item in Routines.ToArray())
			{
				// Only destruction ends a coroutine here; Unity also stops it when the owner's
				// object is deactivated.
				if (item.owner.destroyed)
				{
					Routines.Remove(item);
				}
				else if (Time.frameCount >= item.frame && Time.time >= item.time - 0.0001f)
				{
					Routines.Remove(item);
					item.owner.StartCoroutine(item.routine);
				}
			}
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();

		private Transform parentTransform;

		public Vector3 localPosition;

		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			// Setting a parent keeps localPosition, so the world position moves; Unity's parent
			// setter keeps the world position instead.
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				GameObject.Refresh();
			}
		}

		public Vector3 position
		{
			// Unlike Unity, the parent's rotation and scale are ignored.
			get { return (parent == null) ? localPosition : (parent.position + localPosition); }
			set { localPosition = (parent == null) ? value : (value - parent.position); }
		}

		// The stand-in's rotation keeps Euler angles only.
		public Quaternion rotation
		{
			get { return new Quaternion { eulerAngles = eulerAngles }; }
			set { eulerAngles = value.eulerAngles; }
		}

		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string name)
		{
			return children.FirstOrDefault((Transform c) => c.name == name);
		}

		public void Rotate(float x, float y, float z)
		{
			eulerAngles = new Vector3((eulerAngles.x + x) % 360f, (eulerAngles.y + y) % 360f, (eulerAngles.z + z) % 360f);
		}
	}

	public struct Vector3
	{
		public float x;

		public float y;

		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Color
	{
		public float r;

		public float g;

		public float b;

		public float a;

		public static Color red => new Color(1f, 0f, 0f);

		public static Color green => new Color(0f, 1f, 0f);

		public static Color yellow => new Color(1f, 0.92f, 0.016f);

		public static Color white => new Color(1f, 1f, 1f);

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color operator +(Color x, Color y)
		{
			return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		}

		public static Color operator /(Color x, float d)
		{
			return new Color(x.r / d, x.g / d, x.b / d, x.a / d);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public static class Mathf
	{
		public static float PingPong(float t, float length)
		{
			return length - Math.Abs(t % (2f * length) - length);
		}
	}

	public static class Random
	{
		private static System.Random generator = new System.Random();

		// The maximum is left out.
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame is exactly 1/60 s, whereas Unity's deltaTime varies from frame to frame.
		/// </summary>
		public static float deltaTime => 1f / 60f;

		public static float time { get; internal set; }

		internal static int frameCount;
	}

	public enum KeyCode
	{
		Escape
	}

	// The host presses a key or the mouse button for one frame.
	public static class Input
	{
		internal static KeyCode? key;

		internal static bool mouse;

		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode code)
		{
			return key == code;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return mouse && button == 0;
		}

		public static void Press(KeyCode code)
		{
			key = code;
		}

		public static void Click(float x, float y)
		{
			mouse = true;
			mousePosition = new Vector3(x, y, 0f);
		}
	}

	// The camera on the object tagged MainCamera, a plain orthographic view: screen x, y is world x, y.
	public class Camera : Behaviour
	{
		public static Camera main => GameObject.All.FirstOrDefault((GameObject g) => g.tag == "MainCamera")?.GetComponent<Camera>();

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
		}
	}

	// A ray straight into the scene (along +z) from its origin.
	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	// A box of the object's position +- localScale / 2, for Physics.Raycast.
	public class BoxCollider : Component
	{
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			foreach (GameObject g in GameObject.All.Where((GameObject g) => g.activeInHierarchy && (bool)g.GetComponent<BoxCollider>()))
			{
				Vector3 p = g.transform.position;
				Vector3 s = g.transform.localScale;
				float distance = p.z - s.z / 2f - ray.origin.z;
				if (Math.Abs(ray.origin.x - p.x) <= s.x / 2f && Math.Abs(ray.origin.y - p.y) <= s.y / 2f && distance >= 0f && distance <= maxDistance)
				{
					maxDistance = distance;
					hitInfo.transform = g.transform;
				}
			}
			return (bool)hitInfo.transform;
		}
	}

	public struct LayerMask
	{
	}

	public class Material : Object
	{
		public Color color;
	}

	public class MeshRenderer : Component
	{
		private Material[] list = new Material[0];

		// Hands out a copy, as Unity does: a change shows only once the array is set again.
		public Material[] materials
		{
			// Unity's getter also hands out new material instances; here the array holds the same
			// Material objects.
			get { return (Material[])list.Clone(); }
			set { list = (Material[])value.Clone(); }
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("Sound: " + clip.name);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// Kept as key=value lines in PlayerPrefs.txt in the working folder.
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.txt";

		private static Dictionary<string, int> values;

		private static Dictionary<string, int> Values => values ??= File.Exists(FileName) ? File.ReadAllLines(FileName).Select((string l) => l.Split('=')).ToDictionary((string[] p) => p[0], (string[] p) => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return Values.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(FileName, Values.Select((KeyValuePair<string, int> p) => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			Values.Clear();
			File.Delete(FileName);
		}
	}

	public static class Application
	{
		public static bool quitRequested;

		public static void OpenURL(string url)
		{
			Console.WriteLine("Open URL: " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Quit");
			quitRequested = true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color;
	}

	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static Dictionary<int, Action> Builders = new Dictionary<int, Action>();

		internal static bool building;

		// Destroys the scene's objects and builds scene index from its builder.
		public static void LoadScene(int index)
		{
			// The old scene is destroyed and the new one built within this call, whereas Unity
			// completes LoadScene on the next frame.
			foreach (GameObject g in GameObject.All.Where((GameObject g) => g.transform.parent == null).ToArray())
			{
				Object.Destroy(g);
			}
			building = true;
			Builders[index]();
			building = false;
			GameObject.Refresh();
		}

		// One frame: Start where it is due, Update on each enabled behaviour of each active object,
		// then each waiting coroutine.
		public static void RunFrame()
		{
			Time.frameCount++;
			Time.time += Time.deltaTime;
			Component[] components = GameObject.All.SelectMany((GameObject g) => g.components).ToArray();
			foreach (Component component in components.Where((Component c) => c.On && !c.started))
			{
				component.started = true;
				component.Call("Start");
			}
			foreach (Component component in components.Where((Component c) => c.On && c.started))
			{
				component.Call("Update");
			}
			MonoBehaviour.RunRoutines();
			Input.key = null;
			Input.mouse = false;
		}
	}
}
