// A stand-in for the Unity engine: sound, animation, canvases and UI controls. There is no sound
// device and nothing is drawn: a played sound is written to the log, and the host prints a text screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			Debug.Log ("Sound: " + name);
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume = 1f)
		{
			Debug.Log ("Sound: " + clip?.name + " at " + position);
		}
	}

	/// <summary>A clip that plays once from the moment the object appears and sends its end event message to the object.</summary>
	public class Animation : MonoBehaviour
	{
		public float length = 0.5f;
		public string endMessage;
		double end;

		void Awake ()
		{
			end = Time.now + length;
		}

		void Update ()
		{
			if (Time.Reached (end)) {
				enabled = false;
				SendMessage (endMessage);
			}
		}
	}

	public class Canvas : Behaviour
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent
		{
			readonly List<Action> calls = new List<Action> ();

			public void AddListener (Action call)
			{
				calls.Add (call);
			}

			public void Invoke ()
			{
				foreach (Action call in calls.ToArray ()) {
					call ();
				}
			}
		}

		/// <summary>The selected button, which the return key clicks.</summary>
		internal static Button selected;

		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public void Select ()
		{
			selected = this;
		}
	}
}
