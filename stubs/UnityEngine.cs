// Stand-in for the Unity engine, which cannot run here: only the members that src/ and the example
// call, with a plain frame loop, timers, input and 2D physics so that the scripts run for real.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class SerializeField : Attribute { }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public enum KeyCode { Alpha0 }
	public struct Quaternion { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return $"({x:F2}, {y:F2})"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return $"({x:F2}, {y:F2}, {z:F2})"; }
	}

	public struct LayerMask
	{
		int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Time
	{
		/// <summary>
		/// This is a fixed 0.02 here, where Unity's deltaTime is a property that can change from
		/// frame to frame. Every frame and timer in this stub steps by this amount.
		/// </summary>
		public const float deltaTime = .02f;
	}

	public class Object
	{
		public string name;
		internal bool destroyed;
		internal virtual bool Dead { get { return destroyed; } }
		public static implicit operator bool(Object o) { return o != null && !o.Dead; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Unity copies the original with all its components and applies the rotation. This
			// makes a new empty object that takes only the name with (Clone) and the position.
			var g = new GameObject(original.name + "(Clone)");
			g.transform.localPosition = position;
			return g;
		}

		public static void Destroy(Object o, float t)
		{
			Engine.At(t, () => { o.destroyed = true; Engine.objects.Remove(o as GameObject); });
		}
	}

	public class GameObject : Object
	{
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal override bool Dead { get { return gameObject.destroyed; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public void SendMessage(string methodName, object value)
		{
			// A message that no component receives is silently ignored here, while Unity's default
			// logs an error.
			foreach (var c in gameObject.components.ToArray()) Engine.Call(c, methodName, value);
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		// World position: the parent's scale mirrors the children when it is negative.
		public Vector3 position
		{
			get
			{
				if (parent == null) return localPosition;
				Vector3 p = parent.position, s = parent.localScale, l = localPosition;
				// Only the parent's own localScale is applied and rotation is ignored, where Unity
				// uses the whole chain's scale and rotation. With one level and a parent scale of
				// -1 on x, a child at local x 0.5 lands at the parent's x minus 0.5.
				return new Vector3(p.x + l.x * s.x, p.y + l.y * s.y, p.z + l.z * s.z);
			}
		}

		public Transform Find(string n)
		{
			return Engine.All<Transform>().FirstOrDefault(t => t.parent == this && t.gameObject.name == n);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Action call = null;
			call = () => { Engine.Call(this, methodName); Engine.At(repeatRate, call); };
			Engine.At(time, call);
		}
	}

	public class Animator : Component
	{
		Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetBool(string n, bool v) { values[n] = v; }
		public void SetFloat(string n, float v) { values[n] = v; }
		public bool GetBool(string n) { object v; return values.TryGetValue(n, out v) && (bool)v; }
	}

	public class Camera : Component
	{
		/// <summary>
		/// This returns the first camera found, tagged or not, where Unity returns the first
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.All<Camera>().FirstOrDefault(); } }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		// No audio device here: the sound is printed.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Console.WriteLine($"Sound {clip.name} at {position} volume {volume}");
		}
	}

	public static class Input
	{
		internal static HashSet<string> now = new HashSet<string>(), last = now;
		public static bool GetButton(string b) { return now.Contains(b); }
		public static bool GetButtonDown(string b) { return now.Contains(b) && !last.Contains(b); }
		public static bool GetKey(KeyCode k) { return now.Contains(k.ToString()); }
	}

	// A box of this size around its transform.
	public class Collider2D : Component
	{
		public Vector2 size;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		// Mass 1: the force acts over one step.
		public void AddForce(Vector2 f) { velocity.x += f.x * Time.deltaTime; velocity.y += f.y * Time.deltaTime; }
	}

	public static class Physics2D
	{
		public static Collider2D OverlapCircle(Vector2 p, float radius, LayerMask mask)
		{
			return Engine.All<Collider2D>().FirstOrDefault(c =>
			{
				Vector3 o = c.transform.position;
				float dx = Math.Max(Math.Abs(p.x - o.x) - c.size.x / 2, 0), dy = Math.Max(Math.Abs(p.y - o.y) - c.size.y / 2, 0);
				return ((int)mask & 1 << c.gameObject.layer) != 0 && dx * dx + dy * dy <= radius * radius;
			});
		}

		// Gravity, motion, and landing on top of another collider; nothing else collides.
		internal static void Step()
		{
			foreach (var b in Engine.All<Rigidbody2D>())
			{
				var me = b.GetComponent<Collider2D>();
				Vector3 p = b.transform.localPosition;
				b.velocity.y -= 9.81f * Time.deltaTime;
				float half = me ? me.size.y / 2 : 0, bottom = p.y - half;
				p.x += b.velocity.x * Time.deltaTime;
				p.y += b.velocity.y * Time.deltaTime;
				foreach (var c in Engine.All<Collider2D>())
				{
					Vector3 o = c.transform.position;
					float top = o.y + c.size.y / 2;
					if (me && c != me && Math.Abs(p.x - o.x) < (me.size.x + c.size.x) / 2 && bottom >= top - 1e-4f && p.y - half < top)
					{
						p.y = top + half;
						b.velocity.y = 0;
					}
				}
				b.transform.localPosition = p;
			}
		}
	}

	// The host's part that Unity plays: the scene, the frame loop and its timers.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		static List<Tuple<double, Action>> timers = new List<Tuple<double, Action>>();
		static double time;

		internal static void At(float delay, Action a) { timers.Add(Tuple.Create(time + delay, a)); }

		internal static IEnumerable<T> All<T>() { return objects.ToArray().SelectMany(g => g.components.OfType<T>()); }

		internal static void Resume(IEnumerator e)
		{
			if (e.MoveNext()) At((e.Current as WaitForSeconds)?.seconds ?? Time.deltaTime, () => Resume(e));
		}

		// Like Unity's console: a script's exception is printed and the frame goes on.
		static void Safe(Action a)
		{
			try { a(); }
			catch (Exception e) { e = e.GetBaseException(); Console.WriteLine(e.GetType().Name + ": " + e.Message); }
		}

		public static void Call(object o, string method, params object[] args)
		{
			var m = o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) Safe(() => m.Invoke(o, args));
		}

		public static void Clear()
		{
			foreach (var g in objects) g.destroyed = true;
			objects.Clear();
			timers.Clear();
			time = 0;
			Input.now = new HashSet<string>();
		}

		// One 0.02 s frame with these buttons and keys held; events are the UI's clicks of this frame.
		public static void Frame(string[] held, Action events)
		{
			Input.last = Input.now;
			Input.now = new HashSet<string>(held);
			foreach (var b in All<MonoBehaviour>().Where(b => !b.started).ToList())
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var t in timers.Where(t => t.Item1 <= time + 1e-6).ToList())
			{
				timers.Remove(t);
				Safe(t.Item2);
			}
			Safe(events);
			Send("FixedUpdate");
			Physics2D.Step();
			Send("Update");
			Send("LateUpdate");
			time += Time.deltaTime;
		}

		static void Send(string method)
		{
			foreach (var b in All<MonoBehaviour>()) Call(b, method);
		}
	}
}
