// Stand-in for Unity's UI (UnityEngine.UI): texts, images and buttons, drawn by the host as lines of text.
using System;

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text="";
		public Color color=Color.white;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public bool interactable=true;
		/// <summary>
		/// A plain delegate here, unlike Unity's onClick, which is an event with AddListener.
		/// </summary>
		public Action onClick;
	}
}
