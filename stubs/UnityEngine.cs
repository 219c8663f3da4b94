// Stand-in for Unity's engine (UnityEngine), which is not rebuilt here: only the types and members that the
// scripts in src/Scripts call, each doing its plain work, plus the host's part (Host: the scene, the frame loop,
// trigger contacts) and an Animator driven by a table that the scene hands it in place of the controller asset.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The host: the scene's objects and the frame loop that Unity runs when a scene is played.
	public static class Host
	{
		internal static List<GameObject> scene = new List<GameObject>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static void Clear()
		{
			scene.Clear();
			touching.Clear();
			Input.held.Clear();
		}

		// Plays one frame of deltaTime seconds with the keys held in it.
		public static void PlayFrame(float deltaTime, params string[] keys)
		{
			// Unity runs FixedUpdate on a fixed timestep, before Update, and may run it zero or
			// several times in one frame. This stub runs it exactly once per frame, after Update,
			// for deltaTime seconds.
			Time.deltaTime = deltaTime;
			Input.before = Input.held;
			Input.held = new HashSet<string>(keys);
			foreach (MonoBehaviour script in Live<MonoBehaviour>().Where(script => !script.started))
			{
				script.started = true;
				Call(script, "Start");
			}
			Each("Update");
			Each("FixedUpdate");
			Contacts();
			Each("LateUpdate");
			foreach (Animator animator in Live<Animator>())
			{
				animator.Advance(deltaTime);
			}
		}

		internal static List<T> Live<T>() where T : Behaviour
		{
			return scene.ToList().SelectMany(o => o.components.OfType<T>()).Where(IsLive).ToList();
		}

		static bool IsLive(Behaviour behaviour)
		{
			return behaviour.enabled && behaviour.gameObject.activeSelf;
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour script in Live<MonoBehaviour>().Where(script => script.started))
			{
				if (IsLive(script))
				{
					Call(script, method);
				}
			}
		}

		internal static void Call(MonoBehaviour script, string method, params object[] args)
		{
			script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
		}

		// OnTriggerEnter2D to both objects when two colliders, one of them a trigger, start to overlap.
		static void Contacts()
		{
			List<Collider2D> colliders = Live<Collider2D>();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && IsLive(a) && IsLive(b) && a.Overlaps(b))
					{
						now.Add((a, b));
						if (!touching.Contains((a, b)))
						{
							// Unity sends 2D trigger messages only when at least one of the two
							// objects has a Rigidbody2D. This stub never checks for one.
							a.gameObject.SendMessage("OnTriggerEnter2D", b);
							b.gameObject.SendMessage("OnTriggerEnter2D", a);
						}
					}
				}
			}
			touching = now;
		}
	}

	public class Object
	{
		internal bool destroyed;

		/// <summary>
		/// Unity clones the whole object, with all of its components and children, names the copy
		/// with a "(Clone)" suffix and applies the rotation. Here the copy gets only the name, tag,
		/// layer and position, and the rotation argument is ignored.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.transform.position = position;
			return copy;
		}

		/// <summary>
		/// Unity destroys the object at the end of the current frame, and destroying a component
		/// removes it from its object. Here a GameObject leaves the scene at once, and a component
		/// is only flagged.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				gameObject.SetActive(false);
				Host.scene.Remove(gameObject);
			}
		}

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a, b) || (IsGone(a) && IsGone(b));
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		static bool IsGone(Object obj)
		{
			return ReferenceEquals(obj, null) || obj.destroyed;
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		/// <summary>
		/// Unity calls OnDisable and OnEnable on the object's scripts when its active state
		/// changes. This stub only sets the flag.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
			{
				Host.Call(script, methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			return Host.scene.FirstOrDefault(o => o.activeSelf && o.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
		public Rigidbody2D rigidbody2D => (Rigidbody2D)GetComponent(typeof(Rigidbody2D));
		public Collider2D collider2D => (Collider2D)GetComponent(typeof(Collider2D));

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;

		// y 0 faces +z, y 90 faces +x; x tilts it down.
		public Vector3 forward
		{
			get
			{
				double x = eulerAngles.x * Math.PI / 180, y = eulerAngles.y * Math.PI / 180;
				return new Vector3((float)(Math.Sin(y) * Math.Cos(x)), (float)-Math.Sin(x), (float)(Math.Cos(y) * Math.Cos(x)));
			}
		}
	}

	public class Camera : Behaviour
	{
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector3 velocity;

		/// <summary>
		/// Unity scales a force by mass and by the physics step, and then moves the body by its
		/// velocity. Here the force adds straight onto velocity, and velocity never moves the
		/// transform or decays, so repeated pushes simply add up.
		/// </summary>
		public void AddForce(Vector3 force)
		{
			velocity = velocity + force;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector3 size = new Vector3(1f, 1f, 0f);

		internal bool Overlaps(Collider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) <= (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) <= (size.y + other.size.y) / 2;
		}

		// The fraction of the segment at which it enters the box, or null where it misses it.
		internal float? Entry(Vector3 start, Vector3 end)
		{
			Vector3 c = transform.position;
			float enter = 0f, leave = 1f;
			bool crosses = Slab(start.x, end.x - start.x, c.x - size.x / 2, c.x + size.x / 2, ref enter, ref leave)
				&& Slab(start.y, end.y - start.y, c.y - size.y / 2, c.y + size.y / 2, ref enter, ref leave);
			return crosses ? enter : (float?)null;
		}

		static bool Slab(float from, float delta, float min, float max, ref float enter, ref float leave)
		{
			if (delta == 0f)
			{
				return from >= min && from <= max;
			}
			float a = (min - from) / delta, b = (max - from) / delta;
			enter = Math.Max(enter, Math.Min(a, b));
			leave = Math.Min(leave, Math.Max(a, b));
			return enter <= leave;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public static class Physics2D
	{
		public static RaycastHit2D Linecast(Vector3 start, Vector3 end, int layerMask)
		{
			return LinecastAll(start, end, layerMask).FirstOrDefault();
		}

		// The enabled colliders on the mask's layers that the segment crosses, nearest first.
		public static RaycastHit2D[] LinecastAll(Vector3 start, Vector3 end, int layerMask)
		{
			return Host.Live<Collider2D>()
				.Where(c => (layerMask & (1 << c.gameObject.layer)) != 0)
				.Select(c => (collider: c, entry: c.Entry(start, end)))
				.Where(hit => hit.entry != null)
				.OrderBy(hit => hit.entry)
				.Select(hit => new RaycastHit2D { collider = hit.collider })
				.ToArray();
		}
	}

	public static class LayerMask
	{
		static readonly string[] layers = { "Default", "Player", "Enemies", "Enemy Jumping" };

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(layers, layerName);
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string fullName;

		public AnimatorStateInfo(string fullName)
		{
			this.fullName = fullName;
		}

		public bool IsName(string name)
		{
			return name == fullName;
		}
	}

	// Plays the state of a pending trigger for stateLength seconds (Die stays), else Block, Run Left or Right
	// (root motion along x) or Idle from its parameters. In place of the controller asset the scene hands it
	// triggerStates and its one animation event, sent once midway through eventState.
	public class Animator : Behaviour
	{
		public Dictionary<string, string> triggerStates = new Dictionary<string, string>();
		public string eventState;
		public string eventMethod;
		public string eventArgument;
		public float stateLength = 0.6f;
		public float runSpeed = 3f;
		public string state = "Base Layer.Idle";
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		List<string> triggers = new List<string>();
		bool playing;
		float playTime;

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			return bools.GetValueOrDefault(name);
		}

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		public void SetTrigger(string name)
		{
			if (!triggers.Contains(name))
			{
				triggers.Add(name);
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(state);
		}

		internal void Advance(float deltaTime)
		{
			if (!playing && triggers.Count > 0)
			{
				playing = triggerStates.TryGetValue(triggers[0], out string played);
				triggers.RemoveAt(0);
				state = playing ? "Base Layer." + played : state;
				playTime = 0f;
			}
			if (playing)
			{
				playTime += deltaTime;
				if (state == eventState && playTime >= stateLength / 2 && playTime - deltaTime < stateLength / 2)
				{
					gameObject.SendMessage(eventMethod, eventArgument);
				}
				playing = playTime < stateLength || state == "Base Layer.Die";
				return;
			}
			string crouch = GetBool("crouching") ? "Crouch " : "";
			float speed = floats.GetValueOrDefault("speed");
			if (GetBool("isBlocking"))
			{
				state = "Base Layer." + crouch + "Block";
			}
			else if (speed != 0f)
			{
				state = speed < 0f ? "Base Layer.Run Left" : "Base Layer.Run Right";
				transform.position = transform.position + new Vector3(speed * runSpeed * deltaTime, 0f, 0f);
			}
			else
			{
				state = "Base Layer." + crouch + "Idle";
			}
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

		public static Vector3 zero => new Vector3(0f, 0f, 0f);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object other) => other is Vector3 v && this == v;
		public override int GetHashCode() => (x, y, z).GetHashCode();

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity => new Quaternion { w = 1f };
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red => new Color(1f, 0f, 0f, 1f);
		public static Color yellow => new Color(1f, 1f, 0f, 1f);
	}

	public static class Debug
	{
		// Draws nothing: there is no renderer here.
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
		{
		}
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
		public static int Range(int min, int max) => generator.Next(min, max);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> before = new HashSet<string>();

		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKeyDown(string name) => held.Contains(name) && !before.Contains(name);
	}
}
