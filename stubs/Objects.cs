// Stand-in for the Unity engine's objects and components: only what the game's scripts and the host use; nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			// Only GameObjects can be copied here. Awake runs on every copied script even on
			// inactive objects, whereas Unity waits until the object becomes active.
			var copy = Copy((GameObject)original, null, map);
			copy.transform.position = position;
			foreach(var c in map.Values.OfType<Component>())
				foreach(var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if(f.GetValue(c) is Object o && map.ContainsKey(o))
						f.SetValue(c, map[o]);
			foreach(var m in map.Values.OfType<MonoBehaviour>())
				m.Call("Awake");
			return copy;
		}

		static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(parent == null ? o.name + "(Clone)" : o.name) { tag = o.tag };
			g.SetActive(o.activeSelf);
			map[o] = g;
			map[o.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = o.transform.localPosition;
			g.transform.localScale = o.transform.localScale;
			g.transform.eulerAngles = o.transform.eulerAngles;
			foreach(var c in o.components.Skip(1))
				map[c] = c.Clone(g);
			foreach(var t in o.transform.children.ToList())
				Copy(t.gameObject, g.transform, map);
			return g;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			// Only GameObjects can be destroyed here, since the cast fails for a component;
			// Unity's Destroy also removes single components.
			var g = (GameObject)obj;
			if(t > 0)
				Player.timers.Add(new Player.Timer { at = Time.time + t, act = () => Player.doomed.Add(g), owner = g });
			else
				Player.doomed.Add(g);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept, destroyed;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public void SetActive(bool value)
		{
			// Only the flag changes; Unity also calls OnEnable or OnDisable on the object's
			// scripts.
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			(c as MonoBehaviour)?.Call("Awake");
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public void SendMessage(string methodName, object value)
		{
			foreach(var m in components.OfType<MonoBehaviour>().ToList())
				m.Call(methodName, value);
		}

		public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		public static GameObject FindWithTag(string tag) => all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public string tag => gameObject.tag;
		public override string name => gameObject.name;

		internal Component Clone(GameObject g)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = g;
			if(c is MonoBehaviour m)
				m.started = false;
			g.components.Add(c);
			return c;
		}
	}

	public class Transform : Component
	{
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition, eulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => up;
			set
			{
				var p = position;
				up?.children.Remove(this);
				up = value;
				value?.children.Add(this);
				position = p;
			}
		}

		public Vector3 position
		{
			// World position is the sum of local offsets up the chain, ignoring parent rotation
			// and scale, unlike Unity.
			get => up == null ? localPosition : up.position + localPosition;
			set => localPosition = up == null ? value : value - up.position;
		}

		public void Rotate(Vector3 eulers)
		{
			eulerAngles = eulerAngles + eulers;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal void Call(string method, params object[] args)
		{
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Player.timers.Add(new Player.Timer { at = Time.time + time, rate = repeatRate, act = () => Call(methodName), owner = gameObject });
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

		/// <summary>
		/// The screen point is added to the camera position as a world offset, whereas Unity
		/// projects pixel coordinates through the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;

		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position + new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material : Object
	{
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset(string propertyName) => offsets.GetValueOrDefault(propertyName);
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public static List<AudioClip> played = new List<AudioClip>();

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			// The clip is only recorded, not played as in Unity.
			played.Add(clip);
		}
	}
}
