// A stand-in for the Unity engine: plain box physics, with no forces and no rotation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		internal Vector3 before;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	/// <summary>An axis-aligned box of this size round the object's position.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3 (1f, 1f, 1f);
	}

	/// <summary>
	/// Carries only the other object; Unity's Collision also gives contacts and relative velocity.
	/// </summary>
	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Renderer : Component
	{
	}

	public static class Physics
	{
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)> ();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)> ();

		public static void IgnoreLayerCollision (int layer1, int layer2)
		{
			ignored.Add ((Math.Min (layer1, layer2), Math.Max (layer1, layer2)));
		}

		/// <summary>
		/// Moves each body by its velocity, then reports the pairs that begin to overlap: a trigger
		/// pair gets OnTriggerEnter, any other gets OnCollisionEnter after its bodies step back.
		/// </summary>
		internal static void Simulate (float deltaTime)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType (typeof (Rigidbody)).Cast<Rigidbody> ()) {
				body.before = body.transform.position;
				body.transform.position += body.velocity * deltaTime;
			}
			BoxCollider[] boxes = Object.FindObjectsOfType (typeof (BoxCollider)).Cast<BoxCollider> ().Where (b => b.enabled).ToArray ();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)> ();
			for (int i = 0; i < boxes.Length; i++) {
				for (int j = i + 1; j < boxes.Length; j++) {
					(BoxCollider a, BoxCollider b) pair = (boxes[i], boxes[j]);
					int la = pair.a.gameObject.layer, lb = pair.b.gameObject.layer;
					if ((pair.a.GetComponent<Rigidbody> () != null || pair.b.GetComponent<Rigidbody> () != null)
						&& !ignored.Contains ((Math.Min (la, lb), Math.Max (la, lb))) && Overlap (pair.a, pair.b)) {
						now.Add (pair);
					}
				}
			}
			var begun = now.Where (p => !touching.Contains (p)).ToList ();
			foreach (var (a, b) in begun.Where (p => !p.Item1.isTrigger && !p.Item2.isTrigger)) {
				StepBack (a);
				StepBack (b);
				if (!Overlap (a, b)) {
					now.Remove ((a, b));
				}
			}
			touching = now;
			// Only enter messages are sent, where Unity also sends stay and exit messages for
			// triggers and collisions.
			foreach (var (a, b) in begun) {
				if (a.isTrigger || b.isTrigger) {
					Engine.Send (a.gameObject, "OnTriggerEnter", b);
					Engine.Send (b.gameObject, "OnTriggerEnter", a);
				} else {
					Engine.Send (a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
					Engine.Send (b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			}
		}

		static void StepBack (Collider c)
		{
			Rigidbody body = c.GetComponent<Rigidbody> ();
			if (body != null) {
				body.transform.position = body.before;
			}
		}

		static bool Overlap (BoxCollider a, BoxCollider b)
		{
			Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
			// The box is sized by size alone, with no center offset or transform scale as in
			// Unity's BoxCollider.
			return Math.Abs (d.x) < s.x && Math.Abs (d.y) < s.y && Math.Abs (d.z) < s.z;
		}
	}
}
