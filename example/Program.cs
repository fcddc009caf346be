// The host: it does the Unity engine's part for the game and no more. It builds the three scenes (objects by the names
// that the scripts find, sprites and clips as blank named placeholders, each button wired to its handler),
// runs the player loop and takes a player's commands, one a line; after each it prints the screen.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host {

	/// <summary>
	/// Start prints the menu's first screen; after that each input line is one command, until input
	/// runs out or Application.Quit has set the quitting flag.
	/// </summary>
	static void Main() {
		Start();
		string line;
		while (!Application.quitting && (line=Console.ReadLine())!=null) Run(line);
	}

	// A new run: the first scene loaded is the menu.
	public static void Start() {
		// Clearing the whole list also drops objects kept by DontDestroyOnLoad, which Player.Load
		// spares, so a music object from an earlier run does not carry over into this one.
		GameObject.all.Clear();
		Time.timeScale=1;
		Input.held=Application.quitting=false;
		Player.scenes["splashScreen"]=Splash;
		Player.scenes["meni"]=Meni;
		Player.scenes["igra"]=Igra;
		Player.Load("meni");
		Screen();
	}

	/// <summary>
	/// Words are split on spaces with empty ones dropped, so extra spaces are harmless and a blank
	/// line does nothing, not even print a screen.
	/// </summary>
	public static void Run(string line) {
		string[] w=line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length==0) return;
		try {
			switch (w[0]) {
			case "frames":
				// "frames n [dt]" runs n frames of dt seconds; the default 0.02 equals
				// Time.fixedDeltaTime, so at time scale 1 each frame does one fixed step, while
				// "frames 1 100" does about 5000 in one frame.
				for (int i=int.Parse(w[1]); i>0; i--) Player.Frame(w.Length>2 ? Number(w[2]) : 0.02f);
				break;
			case "down":
				// Press and hold go in together; Frame clears the press at its end, but held stays
				// set until an "up" command.
				Input.down=Input.held=true;
				Player.Frame(0.02f);
				break;
			case "up":
				Input.up=true;
				Input.held=false;
				Player.Frame(0.02f);
				break;
			case "escape":
				Input.key=KeyCode.Escape;
				Player.Frame(0.02f);
				break;
			case "click":
				// A click calls the handler directly, with no frame run; a button that is not
				// interactable is passed over, yet the screen is still printed.
				Button b=Get<Button>(w[1]);
				if (b.interactable) b.onClick();
				break;
			case "swing":
				// The velocity goes on the body the rope hangs from and moves it only in later
				// fixed steps, e.g. "swing 5 0" moves it 5 × 0.02 = 0.1 per step.
				Get<Transform>("rope").parent.rigidbody2D.velocity=new Vector3(Number(w[1]), Number(w[2]), 0);
				break;
			case "hit":
				// The first named collider is passed as "other" to the trigger script on the
				// second name, Col_head by default; it runs at once, outside any frame.
				Get<Sudar>(w.Length>2 ? w[2] : "Col_head").gameObject.SendMessage("OnTriggerEnter2D", Get<Collider2D>(w[1]));
				break;
			case "show":
				Transform t=Get<Transform>(w[1]);
				Console.WriteLine(w[1]+" at "+t.position+", scale "+t.localScale);
				break;
			default:
				throw new ArgumentException("unknown command: "+w[0]);
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine("skipped: "+e.Message);
			return;
		}
		Screen();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// The first active object of that name, in creation order, must carry a component of type T,
	/// or the ArgumentException makes Run print "skipped".
	/// </summary>
	static T Get<T>(string name) where T : class {
		GameObject g=GameObject.Find(name);
		T c=g==null ? null : g.GetComponent<T>();
		if (c==null) throw new ArgumentException("no "+typeof(T).Name+" named "+name);
		return c;
	}

	/// <summary>
	/// Only objects active up their parent chain are listed, in creation order; a Text prints even
	/// when empty, an Image only once a sprite is set.
	/// </summary>
	static void Screen() {
		Console.WriteLine("== "+Application.loadedLevelName);
		foreach (GameObject g in GameObject.all) {
			if (!g.activeInHierarchy) continue;
			Text t=g.GetComponent<Text>();
			Image i=g.GetComponent<Image>();
			if (t!=null) Console.WriteLine("  "+g.name+": "+t.text);
			if (i!=null && i.sprite!=null) Console.WriteLine("  "+g.name+" ["+i.sprite.name+"]");
		}
	}

	/// <summary>
	/// The position is set after parenting, so x and y are world coordinates and the Transform
	/// stores the offset from the parent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, params Type[] types) {
		GameObject g=new GameObject(name, types);
		if (parent!=null) g.transform.parent=parent.transform;
		g.transform.position=new Vector3(x, y, 0);
		return g;
	}

	static T Camera<T>(params Type[] types) where T : class {
		GameObject g=new GameObject("Main Camera", types);
		g.tag="MainCamera";
		g.transform.position=new Vector3(0, 0, -10);
		Placeholders(g.GetComponent<T>());
		return g.GetComponent<T>();
	}

	// Blank named placeholders for a script's sprites and clips.
	static void Placeholders(object script) {
		// Only public fields typed exactly Sprite or AudioClip get a new object named after the
		// field, so Audio.btnClick later prints as "sound: btnClick".
		foreach (FieldInfo f in script.GetType().GetFields())
			if (f.FieldType==typeof(Sprite) || f.FieldType==typeof(AudioClip)) {
				UnityEngine.Object o=(UnityEngine.Object)Activator.CreateInstance(f.FieldType);
				o.name=f.Name;
				f.SetValue(script, o);
			}
	}

	static void Texts(params string[] names) {
		foreach (string n in names) new GameObject(n, typeof(Text));
	}

	static void Btn(string name, GameObject parent, Action click) {
		Obj(name, parent, 0, 0, typeof(Image), typeof(Button)).GetComponent<Button>().onClick=click;
	}

	// The splash scene's own script: on to the menu after its first frame.
	class SplashScreen : MonoBehaviour {
		/// <summary>
		/// LoadLevel only records the name; Player.Frame loads the scene after LateUpdate, so the
		/// splash is left at the end of its first full frame.
		/// </summary>
		void Update() { Application.LoadLevel("meni"); }
	}

	static void Splash() {
		// AudioSource must come before Audio: AddComponent runs Audio.Awake at once, and Awake
		// looks up the source it later mutes and plays.
		GameObject a=new GameObject("AUDIO", typeof(AudioSource), typeof(Audio));
		a.GetComponent<AudioSource>().clip=new AudioClip { name="music" };
		Placeholders(a.GetComponent<Audio>());
		new GameObject("splash", typeof(SplashScreen));
	}

	static void Meni() {
		GlavniMeni m=Camera<GlavniMeni>(typeof(Camera), typeof(GlavniMeni));
		Texts("txtTotalTime", "txtItemsCollected", "txtTotalGames", "txtHS", "txtTotalDist", "txtLongestPlayTime");
		GameObject stats=new GameObject("MeniStats", typeof(Animator));
		Btn("btnStats", null, m.btnStatsClick);
		Btn("btnClose", stats, m.btnStatsCloseClick);
		Btn("btnPlay", null, m.btnPlayClick);
		Btn("btnSound", null, m.btnSoundClick);
		Btn("btnFX", null, m.btnFXClick);
	}

	static void Igra() {
		Interfejs f=Camera<Interfejs>(typeof(Camera), typeof(Igra), typeof(Interfejs), typeof(CountDown), typeof(Score));
		new GameObject("HUDFPS", typeof(HUDFPS));
		Texts("txtFPS", "txtDist", "txtMaxDist", "txtCountDown");

		// the teddy hangs by its hand from the swinging body, whose rope shoots up to the targets
		GameObject pet=Obj("Pet", null, 0, 0, typeof(Animator));
		Obj("Mesh", pet, 0, 0, typeof(SpriteRenderer));
		GameObject root=Obj("root", pet, 0, 0);
		Obj("f_index_01_L", root, 0, 1);
		Obj("f_index_01_R", root, 0, 1);
		Obj("eye_R", root, 0, 0.5f);
		Obj("spine", root, 0, -0.5f);
		GameObject body=Obj("Swing", null, 0, 1, typeof(Rigidbody2D), typeof(HingeJoint2D));
		Obj("rope", body, 0, 1, typeof(SpriteRenderer)).transform.localScale=new Vector3(0.3f, 0, 1);
		foreach (string n in new[] { "target", "target2" }) Obj(n, null, 0.3f, 5, typeof(Rigidbody2D)).GetComponent<Rigidbody2D>().isKinematic=true;
		Obj("Col_head", null, 0, 0, typeof(Collider2D), typeof(Sudar));
		Obj("Col_hips", null, 0, 0, typeof(Collider2D), typeof(Sudar));
		Obj("Puff", null, 0, 0, typeof(ParticleSystem), typeof(Renderer), typeof(ParticaleAnimator));
		Obj("TUTORIAL", null, 0, 0);
		Obj("TUTORIAL_S", null, 0, 0);
		Obj("TUTORIAL_F", null, 0, 0);
		Obj("wall", null, 40, 0, typeof(Collider2D));
		// Items at x 10, 20 and 30 carry the Item tag, which Sudar scores as bonus instead of
		// ending the game.
		for (int i=1; i<=3; i++) Obj("item"+i, null, 10*i, 1, typeof(Collider2D)).tag="Item";

		Btn("btnPause", null, f.btnPauseClick);
		Btn("btnSound", null, f.btnSoundClick);
		Btn("btnFX", null, f.btnFXClick);
		GameObject pauza=Menu("MeniPauza", f);
		Texts("txtPGameScore");
		Btn("btnPlay", pauza, f.btnPlayClick);
		Btn("btnHome2", pauza, f.btnHome2Click);
		GameObject kraj=Menu("MeniEndScore", f);
		Texts("txtEndScore", "txtHighScore");
		Btn("btnRestart", kraj, f.btnRestartClick);
		Btn("btnHome", kraj, f.btnHomeClick);
		new GameObject("Shade", typeof(RectTransform));
	}

	/// <summary>
	/// The stub Animator runs these callbacks at the start of the frame after the trigger, in place
	/// of the clip's end event.
	/// </summary>
	static GameObject Menu(string name, Interfejs f) {
		GameObject g=new GameObject(name, typeof(Animator));
		g.GetComponent<Animator>().clipEnd["Prikazi"]=f.MeniScoreDownAnimEnd;
		g.GetComponent<Animator>().clipEnd["Sakrij"]=f.MeniScoreUpAnimEnd;
		return g;
	}
}
