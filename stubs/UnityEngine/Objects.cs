// A plain stand-in for Unity's engine API: the scene's objects, their components and messages.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Copies a GameObject with its components into the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject from = (GameObject)original, copy = new GameObject(from.name + "(Clone)");
			copy.components = from.components.ConvertAll(c => c.CopyTo(copy));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj) { Engine.scene.Remove(obj as GameObject); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

		public Transform transform => GetComponent<Transform>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public GUITexture guiTexture => GetComponent<GUITexture>();

		public static GameObject Find(string name) => Engine.scene.Find(o => o.name == name);

		// Calls the method of that name on every MonoBehaviour of the object.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
				if (component is MonoBehaviour behaviour)
					behaviour.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.GetComponent<Collider>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public GUITexture guiTexture => gameObject.guiTexture;

		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		internal Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		// A value is converted to the parameter's type; a method that returns IEnumerator runs on as
		// a coroutine.
		internal void Call(string methodName, object value = null)
		{
			System.Reflection.MethodInfo method = GetType().GetMethod(methodName);
			if (method == null)
				return;
			System.Reflection.ParameterInfo[] parameters = method.GetParameters();
			Type type = parameters.Length == 0 ? null : parameters[0].ParameterType;
			object[] args = type == null ? null : new[] { value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type) };
			if (method.Invoke(this, args) is IEnumerator routine)
				Engine.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 localEulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public Vector3 right => rotation * new Vector3(1, 0, 0);
		public Vector3 up => rotation * Vector3.up;

		// About its own axes.
		public void Rotate(float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true;

		// A torque in the body's own axes over one physics step, for a unit inertia.
		public void AddRelativeTorque(Vector3 torque) { angularVelocity += transform.rotation * torque * Time.fixedDeltaTime; }
	}

	// A box around its object: size times localScale.
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);

		public Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.localScale));
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	// Stands in for the sound device: it prints the clip's name.
	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
	}

	public class AudioClip : Object { }
	public class Texture : Object { }
	public class GUISkin : Object { }

	public class GUITexture : Component
	{
		public Texture texture;
		public Rect pixelInset;
	}
}
