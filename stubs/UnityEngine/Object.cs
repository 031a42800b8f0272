// Stand-in of the Unity engine, which no registry serves: objects and the components they carry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		internal Object Copy() => (Object)MemberwiseClone();

		/// <summary>
		/// The rotation is ignored here, whereas Unity gives the clone that rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			int first = Host.objects.Count;
			var clone = Host.Clone(source, null);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			foreach (var made in Host.objects.GetRange(first, Host.objects.Count - first))
				Host.Send(made, "Awake");
			return original is Component ? clone.GetComponent(original.GetType()) : clone;
		}

		/// <summary>
		/// Only GameObjects can be destroyed here: a component fails the cast and throws. Unity
		/// removes just that component.
		/// </summary>
		public static void Destroy(Object obj) => Host.dead.Add((GameObject)obj);

		public static void DestroyObject(Object obj) => Destroy(obj);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		// A new object is live in the scene; Host.Prefab takes it out for Instantiate to copy.
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
		public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
		public Animation animation => (Animation)GetComponent(typeof(Animation));

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		public void SendMessage(string methodName) => Host.Send(gameObject, methodName);

		public void SendMessage(string methodName, object value) => Host.Send(gameObject, methodName, value);
	}

	// Positions are kept relative to the parent, with no rotation or scale.
	public class Transform : Component
	{
		Vector3 local;
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get => up == null ? local : up.position + local;
			set => local = up == null ? value : value - up.position;
		}

		public Transform parent
		{
			get => up;
			set
			{
				var keep = position;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = keep;
			}
		}

		public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);

		public void DetachChildren()
		{
			foreach (var child in children.ToArray())
				child.parent = null;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static void print(object message) => Host.Report("print " + message);

		/// <summary>
		/// Returns nothing here, whereas Unity returns a Coroutine handle.
		/// </summary>
		public void StartCoroutine(string methodName) => Host.Call(this, methodName);

		public void Invoke(string methodName, float time) => Host.Run(this, Later(methodName, time));

		IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Host.Call(this, methodName);
		}
	}

	// A box of the given size around its object's position.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
	}

	// No gravity: the frame moves the body by its velocity.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;

		public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;

		/// <summary>
		/// Empty here, so nothing spins; Unity adds to the body's angular velocity.
		/// </summary>
		public void AddTorque(float x, float y, float z) { }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Texture : Object
	{
		public float mipMapBias;
	}

	public class Texture2D : Texture { }

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		/// <summary>
		/// Only reports the clip's name; Unity plays the sound.
		/// </summary>
		public void PlayOneShot(AudioClip clip) => Host.Report("sound " + clip.name);
	}

	public class Animation : Component
	{
		/// <summary>
		/// Only reports the object and clip names; Unity plays the animation.
		/// </summary>
		public void Play(string animation) => Host.Report("animation " + name + " " + animation);
	}

	public class TextMesh : Component
	{
		public string text;
	}

	// A perspective camera looking along +z from its position.
	public class Camera : Component
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;

		public static Camera main => Host.objects.Select(o => o.GetComponent(typeof(Camera))).OfType<Camera>().FirstOrDefault();
		public static Camera mainCamera => main;

		float HalfHeight(float depth) => depth * (float)Math.Tan(fieldOfView * Math.PI / 360);
		static float Aspect => (float)Screen.width / Screen.height;

		public Vector3 ViewportToWorldPoint(Vector3 point)
		{
			var half = HalfHeight(point.z);
			return transform.position + new Vector3((2 * point.x - 1) * half * Aspect, (2 * point.y - 1) * half, point.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 point)
		{
			var d = point - transform.position;
			var half = HalfHeight(d.z);
			return new Vector3((d.x / (half * Aspect) + 1) / 2, (d.y / half + 1) / 2, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 point) =>
			ViewportToWorldPoint(new Vector3(point.x / Screen.width, point.y / Screen.height, point.z));

		public Ray ScreenPointToRay(Vector3 point)
		{
			var near = ScreenToWorldPoint(new Vector3(point.x, point.y, nearClipPlane));
			return new Ray(near, (near - transform.position).normalized);
		}
	}
}
