// Stand-in for the Unity engine's objects and components: only the members the game's scripts
// use, and what a host needs to build a scene. No physics or rendering: nothing moves by itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// True for an object of the loaded scene.
		public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		// The object joins the loaded scene.
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		// Calls the method of that name on each script of the object, as Unity does.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(script, methodName, value);
		}

		public static GameObject Find(string name) => Active().FirstOrDefault(o => o.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Active().FirstOrDefault(o => o.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Active().Where(o => o.tag == tag).ToArray();
		static IEnumerable<GameObject> Active() => Engine.objects.Where(o => o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.collider;
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(routine);
		}
	}

	// Only translation is passed down to children: a child keeps its offset when its parent moves.
	public class Transform : Component
	{
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		public Vector3 up => rotation * new Vector3(0, 1, 0);

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		// A child stays where it is when it is given another parent.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 stay = position;
				parentTransform = value;
				position = stay;
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
		public Vector3 velocity;
		public bool isKinematic;
	}

	// A box of the given size around its object, which moves with it.
	public class Collider : Component
	{
		public Vector3 size;
		public Bounds bounds => new Bounds(transform.position, size);
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float radius;
		public float suspensionDistance;
		// Physics would turn it from the wheel's speed; the host sets it.
		public float rpm;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Texture : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class HideInInspector : Attribute
	{
	}
}
