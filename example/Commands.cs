// The example host's commands: native messages, frames, head turns, buttons, mouse events, typing, list
// picks, and a look at any object's state.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands {
	public static void Run (string line) {
		string[] w = line.Trim ().Split (' ', 2);
		string rest = w.Length > 1 ? w[1] : string.Empty;
		string[] a = rest.Split (' ');
		switch (w[0]) {
		case "send":
			string[] message = rest.Split (' ', 3);
			GameObject.Find (message[0]).SendMessage (message[1], message.Length > 2 ? message[2] : null);
			break;
		case "frames":
			for (int i = int.Parse (rest); i > 0; i--)
				PlayerLoop.Frame ();
			break;
		case "look":
			Look (a);
			break;
		case "press":
			PlayerLoop.Press (rest);
			break;
		case "click":
			PlayerLoop.Queue (EventType.MouseDown, Point (a, 0));
			break;
		case "drag":
			PlayerLoop.Queue (EventType.MouseDown, Point (a, 0));
			PlayerLoop.Queue (EventType.MouseDrag, Point (a, 2));
			PlayerLoop.Queue (EventType.MouseUp, Point (a, 2));
			break;
		case "type":
			string[] typed = rest.Split (' ', 2);
			PlayerLoop.Find (typed[0]).GetComponent<InputField> ().text = typed.Length > 1 ? typed[1] : string.Empty;
			break;
		case "pick":
			Pick (rest);
			break;
		case "show":
			Show (PlayerLoop.Find (rest));
			break;
		case "":
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	}

	static float Number (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }
	static Vector2 Point (string[] a, int at) { return new Vector2 (Number (a[at]), Number (a[at + 1])); }

	// Turns the head, as head tracking does, to a yaw and pitch (positive looks down) or toward an object.
	static void Look (string[] a) {
		float yaw, pitch;
		if (a.Length == 2 && float.TryParse (a[0], NumberStyles.Float, CultureInfo.InvariantCulture, out yaw)) {
			pitch = Number (a[1]);
		} else {
			Vector3 d = (PlayerLoop.Find (string.Join (" ", a)).transform.position - PlayerScene.head.position).normalized;
			yaw = (float)(Math.Atan2 (d.x, d.z) * 180 / Math.PI);
			pitch = (float)(-Math.Asin (d.y) * 180 / Math.PI);
		}
		PlayerScene.head.rotation = Quaternion.Euler (pitch, yaw, 0);
	}

	// Chooses the video list's item labelled text: the list takes its index, then its event hands the
	// item to the player.
	static void Pick (string text) {
		Dropdown list = PlayerScene.videoDropdown;
		int index = list.options.FindIndex (o => o.text == text);
		if (index < 0) {
			Console.WriteLine ("no item " + text);
			return;
		}
		list.value = index;
		GameObject item = new GameObject ("Item " + index);
		item.transform.parent = list.transform;
		new GameObject ("Item Label", typeof(Text)).transform.parent = item.transform;
		item.GetComponentInChildren<Text> ().text = text;
		PlayerScene.player.gameObject.SendMessage ("OnVideoListItemSelected", new BaseEventData { selectedObject = item });
	}

	static void Show (GameObject o) {
		Console.WriteLine (o.name + (o.activeSelf ? " active" : " inactive") + " position " + o.transform.position + " euler " + o.transform.eulerAngles);
		foreach (Component c in o.GetComponents<Component> ().Where (c => !(c is Transform)))
			Console.WriteLine ("  " + c);
	}
}
