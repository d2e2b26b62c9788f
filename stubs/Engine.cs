// Stand-in for the Unity engine's player loop, input, physics queries and settings: the host runs frames and reports contacts; no physics is simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Player
	{
		internal class Timer
		{
			public float at, rate;
			public Action act;
			public GameObject owner;
		}

		internal static List<Timer> timers = new List<Timer>();
		internal static List<GameObject> doomed = new List<GameObject>();

		public static void Frame(float seconds)
		{
			Time.frameSeconds = seconds;
			Time.time += Time.deltaTime;
			var behaviours = GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach(var b in behaviours)
				if(!b.started && Runs(b))
				{
					b.started = true;
					b.Call("Start");
				}
			foreach(var b in behaviours)
				if(b.started && Runs(b))
					b.Call("Update");
			foreach(var t in timers.ToList())
				if(t.at <= Time.time)
				{
					if(t.rate > 0)
						t.at += t.rate;
					else
						timers.Remove(t);
					t.act();
				}
			doomed.ToList().ForEach(Remove);
			doomed.Clear();
			if(Application.pending >= 0)
			{
				Application.loadedLevel = Application.pending;
				Application.pending = -1;
				GameObject.all.Where(g => !Root(g).kept).ToList().ForEach(Remove);
				Application.levels[Application.loadedLevel]();
			}
			Input.down = Input.up = false;
		}

		public static void Clear()
		{
			GameObject.all.ToList().ForEach(Remove);
			doomed.Clear();
			AudioSource.played.Clear();
			Application.pending = -1;
			Time.time = 0;
			Time.timeScale = 1;
		}

		static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

		static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

		static void Remove(GameObject g)
		{
			if(g.destroyed)
				return;
			g.destroyed = true;
			GameObject.all.Remove(g);
			timers.RemoveAll(t => t.owner == g);
			g.transform.children.ToList().ForEach(t => Remove(t.gameObject));
			g.transform.parent = null;
		}
	}

	public static class Time
	{
		internal static float frameSeconds;
		public static float timeScale = 1;
		public static float time { get; internal set; }
		/// <summary>
		/// Time advances only by the seconds each Frame is given, times timeScale; Unity measures
		/// real elapsed time instead.
		/// </summary>
		public static float deltaTime => frameSeconds * timeScale;
	}

	public static class Input
	{
		internal static bool down, up;
		/// <summary>
		/// Here this is a world-unit offset from the camera set by Press, whereas Unity reports
		/// screen pixels from the lower-left corner.
		/// </summary>
		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;

		public static void Press(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			down = true;
		}

		public static void Release()
		{
			up = true;
		}
	}

	public static class Physics
	{
		static bool Live(Collider c) => c != null && c.enabled && c.gameObject.activeInHierarchy;

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			foreach(var g in GameObject.all.Where(g => Live(g.collider)))
			{
				Vector3 p = g.transform.position, s = g.transform.localScale;
				float near = 0, far = distance;
				for(int i = 0; i < 3; i++)
				{
					float o = ray.origin[i], d = ray.direction[i], lo = p[i] - s[i] / 2, hi = p[i] + s[i] / 2;
					if(d == 0)
					{
						if(o < lo || o > hi)
							far = -1;
						continue;
					}
					near = Math.Max(near, Math.Min((lo - o) / d, (hi - o) / d));
					far = Math.Min(far, Math.Max((lo - o) / d, (hi - o) / d));
				}
				if(near <= far)
				{
					distance = near;
					hit.collider = g.collider;
				}
			}
			return hit.collider != null;
		}

		public static void Contact(GameObject a, GameObject b, Vector3 point)
		{
			Collider ca = a.collider, cb = b.collider;
			if(!Live(ca) || !Live(cb))
				return;
			if(ca.isTrigger || cb.isTrigger)
			{
				a.SendMessage("OnTriggerEnter", cb);
				b.SendMessage("OnTriggerEnter", ca);
			}
			else
			{
				a.SendMessage("OnCollisionEnter", new Collision { gameObject = b, contacts = new[] { new ContactPoint { point = point } } });
				b.SendMessage("OnCollisionEnter", new Collision { gameObject = a, contacts = new[] { new ContactPoint { point = point } } });
			}
		}
	}

	public static class Application
	{
		internal static int pending = -1;
		public static Action[] levels;
		public static int loadedLevel;

		public static void LoadLevel(int index)
		{
			pending = index;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary for the life of the process, whereas Unity's
		/// PlayerPrefs persist between runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) => ints.GetValueOrDefault(key);

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		public static float Range(float min, float max) => min + (max - min) * rng.Next(1000001) / 1000000f;
		public static int Range(int min, int max) => rng.Next(min, max);
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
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

		public static Vector3 back => new Vector3(0, 0, -1);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object other) => other is Vector3 v && this == v;
		public override int GetHashCode() => (x, y, z).GetHashCode();

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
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

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}
}
