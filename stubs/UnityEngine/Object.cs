// Stand-in for the Unity engine (UnityEngine): objects, components, transforms, coroutines and the player loop.
// Plain: no physics solver, no renderer; only what the game's scripts call and what the host needs to run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		/// <summary>
		/// True for any reference that isn't null, even after Destroy, unlike Unity, where a
		/// destroyed object also tests false.
		/// </summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }

		/// <summary>
		/// Acts at once and only on a GameObject, which it hides and drops from the list, while
		/// Unity also destroys components and delays destruction until after the current update
		/// loop.
		/// </summary>
		public static void Destroy(Object o) {
			GameObject g=(GameObject)o;
			g.SetActive(false);
			GameObject.all.Remove(g);
		}

		public static void DontDestroyOnLoad(Object o) { ((GameObject)o).kept=true; }
	}

	public class GameObject : Object {
		// every object of the loaded scenes, for Find and the player loop
		public static List<GameObject> all=new List<GameObject>();
		public string tag="Untagged";
		public Transform transform;
		internal bool kept;
		bool active=true;
		internal List<Component> components=new List<Component>();

		public GameObject(string name, params Type[] types) {
			this.name=name;
			all.Add(this);
			transform=(Transform)AddComponent(typeof(Transform));
			foreach (Type t in types) AddComponent(t);
		}

		public Component AddComponent(Type t) {
			Component c=(Component)Activator.CreateInstance(t);
			c.gameObject=this;
			components.Add(c);
			if (c is MonoBehaviour) ((MonoBehaviour)c).Call("Awake");
			return c;
		}

		public T GetComponent<T>() where T : class {
			foreach (Component c in components) if (c is T) return c as T;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public void SetActive(bool a) { active=a; }
		public bool activeInHierarchy { get { return active && (transform.parent==null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// A method name no script defines is passed over silently here, while Unity's default
		/// options log an error when nothing receives the message.
		/// </summary>
		public void SendMessage(string method, object arg) {
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour) ((MonoBehaviour)c).Call(method, arg);
		}

		public static GameObject Find(string name) {
			foreach (GameObject g in all) if (g.name==name && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	// World positions that follow the parent; rotation and scale are kept, not applied.
	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale=new Vector3(1, 1, 1);
		public Quaternion rotation;

		public Vector3 position {
			get { return parent==null ? localPosition : parent.position+localPosition; }
			set { localPosition=parent==null ? value : value-parent.position; }
		}

		public Transform FindChild(string name) {
			foreach (GameObject g in GameObject.all) if (g.transform.parent==this && g.name==name) return g.transform;
			return null;
		}
	}

	public class Behaviour : Component {
		public bool enabled=true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal List<Coroutine> coroutines=new List<Coroutine>();

		internal void Call(string method, params object[] args) {
			MethodInfo m=GetType().GetMethod(method, BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
			if (m!=null) m.Invoke(this, m.GetParameters().Length==0 ? null : args);
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c=new Coroutine(routine);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopAllCoroutines() { coroutines.Clear(); }
	}

	public class Coroutine {
		IEnumerator routine;
		object wait;
		float until;
		internal bool done;

		internal Coroutine(IEnumerator routine) { this.routine=routine; }

		internal void Step() {
			if (wait is Coroutine && !((Coroutine)wait).done || Time.time<until) return;
			if (!routine.MoveNext()) { done=true; return; }
			wait=routine.Current;
			until=wait is WaitForSeconds ? Time.time+((WaitForSeconds)wait).seconds : 0;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds=seconds; }
	}

	// Not Unity's API: the host's side of the player, its scenes by name and one frame of the loop.
	public static class Player {
		public static Dictionary<string, Action> scenes=new Dictionary<string, Action>();
		static float fixedTime;

		public static void Load(string scene) {
			GameObject.all.RemoveAll(g => !g.kept);
			Application.loadedLevelName=scene;
			scenes[scene]();
		}

		static List<MonoBehaviour> Scripts() {
			List<MonoBehaviour> l=new List<MonoBehaviour>();
			foreach (GameObject g in GameObject.all.ToArray())
				if (g.activeInHierarchy) foreach (Component c in g.components) if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) l.Add((MonoBehaviour)c);
			return l;
		}

		static void Each(string method) { foreach (MonoBehaviour b in Scripts()) b.Call(method); }

		public static void Frame(float dt) {
			Time.unscaledDeltaTime=dt;
			Time.deltaTime=dt*Time.timeScale;
			Time.time+=Time.deltaTime;
			Time.realtimeSinceStartup+=dt;
			foreach (GameObject g in GameObject.all.ToArray()) {
				Animator a=g.GetComponent<Animator>();
				if (a!=null) a.ClipsEnd();
			}
			foreach (MonoBehaviour b in Scripts()) if (!b.started) { b.started=true; b.Call("Start"); }
			for (fixedTime+=Time.deltaTime; fixedTime>=Time.fixedDeltaTime; fixedTime-=Time.fixedDeltaTime) {
				Each("FixedUpdate");
				foreach (GameObject g in GameObject.all) {
					Rigidbody2D r=g.GetComponent<Rigidbody2D>();
					if (r!=null && g.activeInHierarchy && !r.isKinematic && !r.IsSleeping()) g.transform.position+=r.velocity*Time.fixedDeltaTime;
				}
			}
			Each("Update");
			foreach (MonoBehaviour b in Scripts()) {
				foreach (Coroutine c in b.coroutines.ToArray()) c.Step();
				b.coroutines.RemoveAll(c => c.done);
			}
			Each("LateUpdate");
			Input.down=Input.up=false;
			Input.key=KeyCode.None;
			string next=Application.next;
			Application.next=null;
			if (next!=null) Load(next);
		}
	}
}
