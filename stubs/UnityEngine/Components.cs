// Stand-in for the Unity engine (UnityEngine): the components the game's scripts use. No physics solver, no renderer:
// bodies keep a velocity that the player loop applies, animators and sources print what they are asked to play.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Rigidbody2D : Component {
		public Vector3 velocity;
		public bool isKinematic, fixedAngle;
		bool sleeping;
		public void Sleep() { sleeping=true; velocity=Vector3.zero; }
		public void WakeUp() { sleeping=false; }
		public bool IsSleeping() { return sleeping; }
	}

	public class HingeJoint2D : Behaviour {
		public Rigidbody2D connectedBody;
		public Vector3 anchor;
	}

	public class Collider2D : Behaviour { }

	public class Renderer : Behaviour {
		public string sortingLayerName;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer { }

	public class RectTransform : Component {
		public Vector3 anchoredPosition;
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play() { isPlaying=true; Debug.Log(gameObject.name+" plays"); }
		public void Stop() { isPlaying=false; }
	}

	// Prints each trigger; the host may give a trigger the event its clip calls when it ends, on the next frame.
	public class Animator : Behaviour {
		public float speed=1;
		public Dictionary<string, Action> clipEnd=new Dictionary<string, Action>();
		List<Action> ending=new List<Action>();

		public void SetTrigger(string name) {
			Debug.Log(gameObject.name+": "+name);
			if (clipEnd.ContainsKey(name)) ending.Add(clipEnd[name]);
		}

		// no state machine here: a trigger that is reset has been printed already, and a bool plays no clip
		public void ResetTrigger(string name) { }
		public void SetBool(string name, bool value) { }

		internal void ClipsEnd() {
			Action[] a=ending.ToArray();
			ending.Clear();
			foreach (Action e in a) e();
		}
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;
		/// <summary>
		/// Only prints the clip's name and plays nothing, where Unity plays the clip.
		/// </summary>
		public void Play() { Debug.Log("music: "+clip.name); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("sound: "+clip.name); }
	}

	// An orthographic view 6 units wide and 10 high, facing +z.
	public class Camera : Behaviour {
		public static Camera main {
			get {
				foreach (GameObject g in GameObject.all) if (g.tag=="MainCamera" && g.activeInHierarchy) return g.GetComponent<Camera>();
				return null;
			}
		}

		public Vector3 ViewportToWorldPoint(Vector3 v) {
			return transform.position+new Vector3((v.x-0.5f)*6, (v.y-0.5f)*10, v.z);
		}
	}
}
