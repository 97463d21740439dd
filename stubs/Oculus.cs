// Stand-in for the Oculus (Gear VR) SDK's input: a button is down in the frame in which the host presses it.
using UnityEngine;

public static class OVRInput {
	public enum Button {
		One,
		Two,
		Up,
		Down,
	}

	public static bool Get (Button button) { return PlayerLoop.pressed.Contains (button.ToString ()); }
}
