// Plain stand-in for the Unity engine: objects, components, the frame loop and scene loading, just
// enough for the scripts in src/ to run in a .NET process. The host hands it the build list and a
// builder for each scene, then runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static string[] scenes;
		public static Action<string> build;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static int? pending;
		static double time;
		static int frame;
		record Routine(MonoBehaviour owner, IEnumerator steps, double wake, int frame);
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();

		// Starts afresh with the given scene: nothing of the ones before stays.
		public static void Load(int index)
		{
			objects.Clear();
			Time.timeScale = 1;
			Switch(index);
		}

		static void Switch(int index)
		{
			objects.RemoveAll(o => !o.kept);
			routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
			inside.Clear();
			pending = null;
			Application.loadedLevel = index;
			build(scenes[index]);
		}

		// Runs one frame of the given length; true when a scene was loaded at its end.
		public static bool Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			foreach (var b in Live())
				Begin(b);
			Triggers();
			foreach (var b in Live()) {
				Begin(b);
				b.Call("Update");
			}
			foreach (var r in routines.ToArray()) {
				if (!r.owner.gameObject.activeInHierarchy) {
					routines.Remove(r);
				} else if (r.frame < frame && time >= r.wake) {
					routines.Remove(r);
					Run(r.owner, r.steps);
				}
			}
			foreach (var b in Live())
				b.Call("LateUpdate");
			Input.mouseDown = Input.mouseUp = false;
			if (pending == null)
				return false;
			Switch(pending.Value);
			return true;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return from o in objects.ToArray()
				from b in o.components.OfType<MonoBehaviour>().ToArray()
				where b.enabled && o.activeInHierarchy
				select b;
		}

		static void Begin(MonoBehaviour b)
		{
			if (!b.started) {
				b.started = true;
				b.Call("Start");
			}
		}

		static void Triggers()
		{
			var all = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
			foreach (var t in all.Where(c => c.isTrigger))
				foreach (var c in all.Where(c => c.gameObject != t.gameObject))
					if ((c.transform.position - t.transform.position).magnitude > t.radius)
						inside.Remove((t, c));
					else if (inside.Add((t, c)))
						t.gameObject.SendMessage("OnTriggerEnter", c);
		}

		internal static void Run(MonoBehaviour owner, IEnumerator steps)
		{
			if (steps.MoveNext())
				routines.Add(new Routine(owner, steps, steps.Current is WaitForSeconds w ? time + w.seconds : 0, frame));
		}
	}

	public class Object
	{
		string objectName;
		public string name { get { return Owner.objectName; } set { Owner.objectName = value; } }
		internal virtual Object Owner { get { return this; } }

		/// <summary>
		/// Copies the tag, the active flag, the position and the components after the Transform;
		/// unlike Unity, children are not copied.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			var from = (GameObject)original;
			var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
			copy.SetActive(from.activeSelf);
			copy.transform.position = from.transform.position;
			foreach (var c in from.components.Skip(1))
				copy.Attach(c.Copy());
			return copy;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Sets the flag only; Unity would also call OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return Attach(new T());
		}

		internal T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			// Awake runs at once even on an inactive object, where Unity waits until the object is
			// activated.
			c.Call("Awake");
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToArray())
				c.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal override Object Owner { get { return gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Copy()
		{
			return (Component)MemberwiseClone();
		}

		// Calls a method of that name, public or private, as the engine's messages do.
		internal void Call(string method, object value = null)
		{
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		public Vector3 localPosition;

		public Transform parent {
			get { return parentTransform; }
			set {
				var p = position;
				parentTransform = value;
				position = p;
			}
		}

		/// <summary>
		/// Parent position plus local position only; Unity would also apply the parent's rotation
		/// and scale.
		/// </summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(this, routine);
		}

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}
}
