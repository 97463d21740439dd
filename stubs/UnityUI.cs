// Stand-in for the Unity engine's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): the
// widgets' state, without drawing or layout.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI {
	public class Image : Component {
		float fill = 1;

		public float fillAmount { get { return fill; } set { fill = Math.Clamp (value, 0, 1); } }

		public override string ToString () { return "Image fillAmount=" + fillAmount; }
	}

	public class Text : Component {
		public string text;

		public override string ToString () { return "Text \"" + text + "\""; }
	}

	public class Button : Component {
		public static Button selected;

		public void Select () { selected = this; }

		public override string ToString () { return "Button" + (selected == this ? " (selected)" : ""); }
	}

	public class Toggle : Component {
	}

	public class InputField : Component {
		public string text = string.Empty;

		public override string ToString () { return "InputField \"" + text + "\""; }
	}

	public class Dropdown : Component {
		public class OptionData {
			public string text;
		}

		public List<OptionData> options = new List<OptionData> ();
		public int value;
		public Text captionText;

		/// <summary>
		/// Unity's ClearOptions checks for a caption before clearing it, but this stub sets
		/// captionText.text with no null check, so a Dropdown without captionText throws here.
		/// </summary>
		public void ClearOptions () {
			options.Clear ();
			value = 0;
			captionText.text = string.Empty;
		}

		public override string ToString () {
			return "Dropdown [" + string.Join (", ", options.Select (o => o.text)) + "] value=" + value + " caption=\"" + captionText.text + "\"";
		}
	}
}

namespace UnityEngine.EventSystems {
	public class BaseEventData {
		public GameObject selectedObject;
	}
}
