// Stand-in for the Unity engine (UnityEngine): vectors, maths, time, input, application, log and player prefs.
// Time and Input are set by the player loop and the host, not read from a clock or a device.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero=new Vector3(0, 0, 0);
		public static readonly Vector3 forward=new Vector3(0, 0, 1);
		public Vector3(float x, float y, float z) { this.x=x; this.y=y; this.z=z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x+b.x, a.y+b.y, a.z+b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x-b.x, a.y-b.y, a.z-b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x*f, a.y*f, a.z*f); }
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d=a-b; return (float)Math.Sqrt(d.x*d.x+d.y*d.y+d.z*d.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a+(b-a)*Math.Clamp(t, 0f, 1f); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			double h=angle*Math.PI/360;
			float s=(float)Math.Sin(h);
			return new Quaternion { x=axis.x*s, y=axis.y*s, z=axis.z*s, w=(float)Math.Cos(h) };
		}
	}

	public struct Color {
		public float r, g, b;
		public static readonly Color red=new Color { r=1 }, yellow=new Color { r=1, g=1 }, white=new Color { r=1, g=1, b=1 };
	}

	public static class Mathf {
		public const float Rad2Deg=(float)(180/Math.PI);
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
	}

	public static class Random {
		static System.Random r=new System.Random();
		public static int Range(int min, int max) { return r.Next(min, max); }
	}

	public static class Time {
		public static float timeScale=1, deltaTime, unscaledDeltaTime, fixedDeltaTime=0.02f, time, realtimeSinceStartup;
	}

	public enum KeyCode { None, Escape }

	// The host sets what goes down, up and is held for the next frame.
	public static class Input {
		public static bool multiTouchEnabled, down, up, held;
		public static KeyCode key;
		/// <summary>
		/// The button number is ignored, so every button reads alike, unlike Unity, which reports
		/// each mouse button on its own.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButtonUp(int button) { return up; }
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetKeyDown(KeyCode k) { return k==key; }
	}

	public static class Application {
		public static string loadedLevelName;
		internal static string next;
		public static bool quitting;
		public static void LoadLevel(string name) { next=name; }
		/// <summary>
		/// Quit only logs and sets a flag for the host's loop, unlike a built Unity player, which
		/// shuts down.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); quitting=true; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// In memory: what a game saves lasts as long as the process.
	public static class PlayerPrefs {
		static Dictionary<string, float> prefs=new Dictionary<string, float>();
		public static int GetInt(string key) { return (int)GetFloat(key); }
		public static float GetFloat(string key) { float v; prefs.TryGetValue(key, out v); return v; }
		public static void SetInt(string key, int value) { prefs[key]=value; }
		public static void SetFloat(string key, float value) { prefs[key]=value; }
		public static void DeleteAll() { prefs.Clear(); }
	}
}
