// A stand-in for the Unity engine: objects, components, transforms and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Copy ((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Awake (copy);
			return copy;
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			// Passing a component as original gives a null copy here, and Engine.Copy then fails.
			// Unity instead clones the component's object and returns the clone's component.
			GameObject copy = Engine.Copy (original as GameObject, null);
			Engine.Awake (copy);
			return copy as T;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy (Object obj)
		{
			Engine.destroyed.Add (obj);
		}

		/// <summary>
		/// Passing a component here throws an invalid cast, unlike Unity, which keeps that
		/// component's object.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).kept = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return FindObjectsOfType (typeof (T)).FirstOrDefault () as T;
		}

		/// <summary>Active scene objects only.</summary>
		public static Object[] FindObjectsOfType (Type type)
		{
			return Engine.objects.Where (o => o.activeInHierarchy)
				.SelectMany (o => type == typeof (GameObject) ? new Object[] { o } : o.components.Where (type.IsInstanceOfType).ToArray<Object> ())
				.ToArray ();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept, gone;

		public string tag = "Untagged";
		public int layer;

		public bool activeSelf { get; private set; } = true;

		public Transform transform { get; }

		/// <summary>Made while a scene is being built, it belongs to that scene; made elsewhere by the host, it is an asset (a prefab).</summary>
		public GameObject (string name) : this (name, Engine.building)
		{
		}

		internal GameObject (string name, bool live)
		{
			this.name = name;
			transform = Attach (new Transform ());
			if (live) {
				Engine.objects.Add (this);
			}
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only the flag changes here: no OnEnable, OnDisable or first Awake is sent, unlike Unity.
		/// </summary>
		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Adding a script here calls no Awake or OnEnable, unlike Unity, which calls Awake at once
		/// on an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new()
		{
			return Attach (new T ());
		}

		internal T Attach<T> (T component) where T : Component
		{
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public bool CompareTag (string tag)
		{
			return this.tag == tag;
		}

		public void SendMessage (string methodName)
		{
			Engine.Send (this, methodName, null);
		}

		/// <summary>Active scene objects only.</summary>
		public static GameObject Find (string name)
		{
			// A name with slashes is matched here as a plain name, unlike Unity, which reads it as
			// a path through the hierarchy.
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public bool enabled { get; set; } = true;

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName)
		{
			gameObject.SendMessage (methodName);
		}

		internal Component CopyTo (GameObject target)
		{
			return target.Attach ((Component)MemberwiseClone ());
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the routine up to its first yield before it returns.</summary>
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Engine.Run (this, routine, null);
		}

		public Coroutine StartCoroutine (string methodName)
		{
			return Engine.Run (this, Engine.Call (this, methodName, null) as IEnumerator, methodName);
		}

		public void StopCoroutine (string methodName)
		{
			foreach (Coroutine c in Engine.coroutines.Where (c => c.owner == this && c.name == methodName)) {
				c.done = true;
			}
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Invoke { owner = this, method = methodName, next = Time.now + time, rate = repeatRate });
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal int wakeFrame;
		internal double wakeTime;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>A child follows its parent's position; rotation and scale are its own.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles { set { rotation = Quaternion.Euler (value); } }

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }

		/// <summary>Keeps the world position.</summary>
		public void SetParent (Transform newParent)
		{
			Vector3 world = position;
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
			position = world;
		}

		public int childCount => children.Count;

		public Transform GetChild (int index)
		{
			return children[index];
		}

		public Transform Find (string name)
		{
			return children.FirstOrDefault (c => c.name == name);
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate (float x, float y, float z)
		{
			position += rotation * new Vector3 (x, y, z);
		}
	}
}
