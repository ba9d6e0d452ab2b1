// Stand-in of the Unity engine: only what the scripts call, plus Engine, which does the Unity
// player's part (the frame loop, taps and scene loading) for the example and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		// Only blank prefabs are loaded, so the copy holds no components.
		public static GameObject Instantiate(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.parent = parent;
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// A component passed here is ignored in this stub, unlike Unity, which removes it; a
			// GameObject and its children are marked destroyed at once, where Unity waits until
			// the current frame's updates end.
			if (!(obj is GameObject gameObject))
				return;
			gameObject.transform.parent = null;
			foreach (Transform t in gameObject.transform.GetComponentsInChildren<Transform>(true))
			{
				t.gameObject.destroyed = true;
				Engine.objects.Remove(t.gameObject);
			}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive) =>
			gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>(includeInactive))).ToArray();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
	}

	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		/// <summary>
		/// This is the only position kept, so moving a parent leaves its children where they are,
		/// unlike Unity's world position.
		/// </summary>
		public Vector3 position;

		public Transform parent
		{
			get => _parent;
			set
			{
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
			}
		}

		public Transform GetChild(int index) => children[index];
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Camera : Component
	{
		/// <summary>
		/// This stub returns the first Camera of any kind, unlike Unity, which takes an enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.All<Camera>().FirstOrDefault();

		// The screen point is the world x,y; the ray starts at the camera's depth and runs along +z.
		public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
	}

	public static class Physics
	{
		// Each collider is a unit box around its object's position; rays run along +z.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit
			{
				collider = Engine.All<Collider>()
					.Where(c => c.enabled && Math.Abs(c.transform.position.x - ray.origin.x) <= 0.5f && Math.Abs(c.transform.position.y - ray.origin.y) <= 0.5f && c.transform.position.z + 0.5f >= ray.origin.z)
					.OrderBy(c => c.transform.position.z).FirstOrDefault()
			};
			return hitInfo.collider != null;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Animator : Component
	{
		HashSet<string> triggers = new HashSet<string>();

		public void SetTrigger(string name)
		{
			// A trigger stays set until ResetTrigger here, while Unity also clears it when a
			// transition uses it.
			triggers.Add(name);
			Debug.Log(gameObject.name + " animator: trigger " + name);
		}

		public void ResetTrigger(string name) => triggers.Remove(name);

		public bool GetBool(string name) => triggers.Contains(name);
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Component
	{
		float end;
		public AudioClip clip;
		public bool isPlaying => Time.time < end;

		public void Play()
		{
			if (!clip)
				return;
			end = Time.time + clip.length;
			Debug.Log(gameObject.name + " plays " + clip.name);
		}

		public void Stop()
		{
			end = 0;
			Debug.Log(gameObject.name + " stops");
		}
	}

	public static class Resources
	{
		// Finds the file under the program's Resources folder; a .wav's length comes from its header.
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null)
				return null;
			string name = Path.GetFileNameWithoutExtension(file);
			if (file.EndsWith(".prefab"))
				return new GameObject(name);
			if (!file.EndsWith(".wav"))
				return null;
			byte[] wav = File.ReadAllBytes(file);
			return new AudioClip { name = name, length = (float)BitConverter.ToInt32(wav, 40) / BitConverter.ToInt32(wav, 28) };
		}

		public static T Load<T>(string path) where T : Object => Load(path) as T;
	}

	public static class Input
	{
		internal static bool down;
		public static Vector3 mousePosition;

		/// <summary>
		/// Only button 0 can read as down here, unlike Unity, which also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
	}

	public static class Time
	{
		public static int frameCount { get; internal set; } = 1;
		/// <summary>
		/// Time moves a fixed 0.02 s per frame, so frame 51 reads 1.0; Unity's Time.time follows
		/// the real clock.
		/// </summary>
		internal static float time => (frameCount - 1) * Engine.step;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Engine
	{
		public const float step = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static string nextScene;
		public static string scene;

		// Every component of type T in the scene.
		internal static IEnumerable<T> All<T>() => objects.SelectMany(o => o.components).OfType<T>();

		// One frame: Start for new behaviours, Update for all, due invokes, then a scene load.
		public static void Frame()
		{
			List<MonoBehaviour> behaviours = All<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in behaviours)
				Call(b, "Update");
			foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
			{
				invokes.Remove(invoke);
				if (!Call(invoke.behaviour, invoke.method))
					Debug.Log("Trying to Invoke method: " + invoke.behaviour.GetType().Name + "." + invoke.method + " couldn't be called.");
			}
			if (nextScene != null)
			{
				objects.ForEach(o => o.destroyed = true);
				objects.Clear();
				invokes.Clear();
				scene = nextScene;
				nextScene = null;
			}
			Input.down = false;
			Time.frameCount++;
		}

		public static void Tap(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.down = true;
			Frame();
		}

		public static void Wait(float seconds)
		{
			for (float end = Time.time + seconds; Time.time < end;)
				Frame();
		}

		static bool Call(MonoBehaviour behaviour, string method)
		{
			MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			info?.Invoke(behaviour, null);
			return info != null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
	}

	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Takes effect at the end of the frame, as in Unity.
		public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
	}
}

namespace UnityEngine.EventSystems
{
}
