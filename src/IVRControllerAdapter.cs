/*
 * Declares an adapter with per-frame Update, turning by touch offset, and enabling, toggling or
 * querying VR and gesture modes.
 */
using UnityEngine;

public interface IVRControllerAdapter {


	void Init ();
	void Update ();
	void TurnByTouchOffset (float x, float y);
	void EnableVRMode (bool isEnable);
	void EnableGesture (bool isEnable);
	bool ToggleVRMode ();
	bool ToggleGesture ();

	bool IsVRMode ();
	bool IsGestureMode ();
}
