// Stand-in for the Unity 4 engine (UnityEngine): scene objects, components, the scripts' life cycle
// and the Invoke timers, with only the members the game's scripts use. Nothing is rendered or
// simulated; what a player would see or hear is written as one line to standard output. The host's
// part (EngineLoop, Input.Press...) is what the example and the tests drive it with.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Clone(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Console.WriteLine("spawned " + copy.name);
			return copy;
		}

		/// <summary>
		/// Unity's Destroy also takes a component and removes just that component; this stub casts
		/// to GameObject, so passing a component throws InvalidCastException.
		/// </summary>
		public static void Destroy(Object obj)
		{
			EngineLoop.destroys.Add((GameObject)obj);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aGone = (object)a == null || a.destroyed;
			bool bGone = (object)b == null || b.destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object obj)
		{
			return obj != null;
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

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}

		internal void CopyTo(GameObject target)
		{
			// MemberwiseClone copies fields as they are, so a reference to an object inside the
			// copied hierarchy still points at the original, and collections are shared; Unity's
			// Instantiate instead remaps such references to the copies.
			Component copy = (Component)MemberwiseClone();
			target.Attach(copy);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineLoop.invokes.Add(new Invocation { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			EngineLoop.invokes.RemoveAll(i => i.target == this && i.method == methodName);
		}

		internal void Call(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if(method != null)
			{
				method.Invoke(this, null);
			}
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			EngineLoop.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value)
		{
			// Only the flag changes here. Unity calls Awake at once when an object first becomes
			// active, but this stub waits for the next Frame to call Awake and Start.
			active = value;
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach(Transform child in transform.children)
			{
				child.gameObject.SetActiveRecursively(state);
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			if(!active)
			{
				return null;
			}
			T found = GetComponent<T>();
			foreach(Transform child in transform.children)
			{
				if(found == null)
				{
					found = child.gameObject.GetComponentInChildren<T>();
				}
			}
			return found;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if(component is MonoBehaviour)
			{
				// In Unity, AddComponent on an active object calls Awake immediately; here the
				// behaviour waits in the fresh list until the next Frame, so anything Awake sets
				// is unset until then.
				EngineLoop.fresh.Add((MonoBehaviour)component);
			}
		}

		/// <summary>
		/// Calls the method of that name on every component of this object; a method that takes a
		/// value gets it. With no receiver, the engine's error line is written.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach(Component component in components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(method == null)
				{
					continue;
				}
				received = true;
				if(method.GetParameters().Length == 0)
				{
					method.Invoke(component, null);
				}
				else if(value == null)
				{
					Console.WriteLine("Failed to call function " + methodName + " of class " + component.GetType().Name + ": it requires a value");
				}
				else
				{
					method.Invoke(component, new object[] { value });
				}
			}
			if(!received)
			{
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			return EngineLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			return EngineLoop.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach(Component component in components)
			{
				if(!(component is Transform))
				{
					component.CopyTo(copy);
				}
			}
			foreach(Transform child in transform.children.ToArray())
			{
				child.gameObject.Clone(copy.transform);
			}
			return copy;
		}

		internal void Remove()
		{
			foreach(Transform child in transform.children)
			{
				child.gameObject.Remove();
			}
			foreach(Component component in components)
			{
				component.destroyed = true;
			}
			destroyed = true;
			EngineLoop.objects.Remove(this);
		}
	}

	/// <summary>
	/// Local values are kept; world values follow the parent chain (no scale).
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if(parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if(value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles { set { localRotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			return Quaternion.Inverse(rotation) * (position - this.position);
		}
	}

	internal class Invocation
	{
		public MonoBehaviour target;
		public string method;
		public float due;
		public float rate;
	}

	/// <summary>
	/// Host: the engine's frame loop. Each frame lasts the fixed frame time times Time.timeScale.
	/// </summary>
	public static class EngineLoop
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> fresh = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<GameObject> destroys = new List<GameObject>();
		static double clock;

		public static void Reset()
		{
			objects.Clear();
			fresh.Clear();
			live.Clear();
			invokes.Clear();
			destroys.Clear();
			clock = 0;
			Time.time = 0f;
			Time.timeScale = 1f;
			Input.pressed.Clear();
		}

		/// <summary>
		/// Awake, then Start, on the behaviours new to the loop whose object is active; then
		/// FixedUpdate (unless time stands still), Update, the due Invoke calls and the destroys.
		/// </summary>
		public static void Frame()
		{
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			MonoBehaviour[] starting = fresh.Where(b => b.gameObject.activeInHierarchy).ToArray();
			fresh.RemoveAll(b => starting.Contains(b));
			live.AddRange(starting);
			foreach(MonoBehaviour behaviour in starting)
			{
				behaviour.Call("Awake");
			}
			foreach(MonoBehaviour behaviour in starting)
			{
				behaviour.Call("Start");
			}
			if(Time.timeScale > 0f)
			{
				Each("FixedUpdate");
			}
			Each("Update");
			foreach(Invocation invocation in invokes.ToArray())
			{
				if(invokes.Contains(invocation) && invocation.due <= Time.time)
				{
					if(invocation.rate < 0f)
					{
						invokes.Remove(invocation);
					}
					else
					{
						invocation.due += invocation.rate;
					}
					invocation.target.Call(invocation.method);
				}
			}
			foreach(GameObject gone in destroys.Distinct().ToArray())
			{
				if(gone != null)
				{
					Console.WriteLine("destroyed " + gone.name);
					gone.transform.parent = null;
					gone.Remove();
				}
			}
			destroys.Clear();
			live.RemoveAll(b => b.destroyed);
			invokes.RemoveAll(i => i.target.destroyed);
			Input.pressed.Clear();
		}

		public static void Run(float seconds)
		{
			for(int frame = (int)Math.Round(seconds / Time.fixedDeltaTime); frame > 0; frame--)
			{
				Frame();
			}
		}

		static void Each(string methodName)
		{
			foreach(MonoBehaviour behaviour in live.ToArray())
			{
				if(!behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.Call(methodName);
				}
			}
		}
	}

	public static class Input
	{
		internal static readonly List<string> pressed = new List<string>();

		public static bool GetKeyDown(KeyCode key)
		{
			return pressed.Contains("key " + key);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return pressed.Contains("down " + buttonName);
		}

		public static bool GetButtonUp(string buttonName)
		{
			return pressed.Contains("up " + buttonName);
		}

		// Host: a key pressed, or a button pressed or released, for the next frame only.
		public static void PressKey(KeyCode key)
		{
			pressed.Add("key " + key);
		}

		public static void PressButton(string buttonName)
		{
			pressed.Add("down " + buttonName);
		}

		public static void ReleaseButton(string buttonName)
		{
			pressed.Add("up " + buttonName);
		}
	}

	public enum KeyCode
	{
		Escape,
		P
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Screen
	{
		public static bool lockCursor;
	}

	/// <summary>
	/// Bools and, per layer, the current state's tag (a state's tag is its name).
	/// </summary>
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<int, int> stateTags = new Dictionary<int, int>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			bool value;
			bools.TryGetValue(name, out value);
			return value;
		}

		public static int StringToHash(string name)
		{
			// Unity uses its own fixed hash of the name; string.GetHashCode here is different, and
			// on .NET Core it can change from one process to the next.
			return name.GetHashCode();
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			int tag;
			stateTags.TryGetValue(layerIndex, out tag);
			return new AnimatorStateInfo { tagHash = tag };
		}

		public void Play(string stateName, int layer)
		{
			stateTags[layer] = StringToHash(stateName);
		}
	}

	public struct AnimatorStateInfo
	{
		public int tagHash;
	}

	public class Light : Behaviour
	{
		public float range = 10f;
		public float intensity = 1f;
		public Color color;
	}

	/// <summary>
	/// Mass 1: a force or torque adds itself times the fixed frame time. Nothing moves.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void AddForce(Vector3 force)
		{
			velocity += force * Time.fixedDeltaTime;
		}

		public void AddTorque(Vector3 torque)
		{
			angularVelocity += torque * Time.fixedDeltaTime;
		}
	}

	public class Collider : Component
	{
	}

	public static class Physics
	{
		// There are no collisions here to ignore.
		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject tagged = GameObject.FindWithTag("MainCamera");
				return tagged == null ? null : tagged.GetComponent<Camera>();
			}
		}

		public static Camera mainCamera { get { return main; } }
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound " + clip.name);
		}
	}

	/// <summary>
	/// A blank placeholder with a name.
	/// </summary>
	public class AudioClip : Object
	{
	}
}
