// The example host's player scene, as the engine would load it: the objects that the scripts look up by
// name, with the components they read, and the scripts' public fields wired as the scene wires them.
using System;
using com.unity3d.player;
using UnityEngine;
using UnityEngine.UI;

public static class PlayerScene {
	public static PlayerEntrance player;
	public static Dropdown videoDropdown;
	// What head tracking turns: the active rig's head.
	public static Transform head;

	/// <summary>
	/// Unloads any earlier scene, then loads this one with the rig of vrStyle (1 Cardboard, 2 Gear VR).
	/// </summary>
	public static void Load (int vrStyle) {
		PlayerLoop.Reset ();
		// The new activity numbers textures from 1 again. Adapter_Android's constructor reads this
		// currentActivity.
		UnityPlayer.currentActivity = new UnityPlayerActivity ();

		ProjectionModel left = Cube ("LeftModel");
		ProjectionModel right = Cube ("RightModel");

		// Both rigs start inactive, so GameObject.Find skips their objects and Physics.Raycast
		// ignores their colliders until they are activated.
		GameObject gvr = Make ("GVRObject", null);
		gvr.SetActive (false);
		Transform gvrHead = Make ("Head", Make ("CardboardMain", null).transform, typeof(GvrHead)).transform;
		GameObject gvrCamera = Make ("Main Camera", gvrHead, typeof(Camera));
		Make ("Cardboard Reticle", gvrCamera.transform, typeof(GvrReticle));
		GameObject gvrLeft = Make ("Main Camera Left", gvrCamera.transform, typeof(Camera), typeof(GvrEye));
		GameObject gvrRight = Make ("Main Camera Right", gvrCamera.transform, typeof(Camera), typeof(GvrEye));

		GameObject ovr = Make ("OVRObject", null, typeof(Camera));
		ovr.SetActive (false);
		GameObject ovrCamera = Make ("CenterEyeAnchor", ovr.transform, typeof(Camera));
		GameObject ovrLeft = Make ("LeftEyeAnchor", ovr.transform, typeof(Camera));
		GameObject ovrRight = Make ("RightEyeAnchor", ovr.transform, typeof(Camera));
		// Any vrStyle other than 2, including 1, picks the Cardboard head.
		head = vrStyle == 2 ? ovrCamera.transform : gvrHead;

		Make ("LoadQuad", null, typeof(MeshRenderer));
		Make ("LoadText", null, typeof(TextMesh), typeof(MeshRenderer));
		GameObject netText = Make ("NetText", null, typeof(TextMesh), typeof(Animator));

		// The gaze controls, where PlayerEntrance places them: below and ahead, tilted 60 degrees.
		Transform buttons = Make ("Buttons", null).transform;
		// Targets sit at (x, y, 0) on this tilted plane. Pause at local (-1, 0, 0) lands at world
		// (-1, -4, 2.5), because a turn about X leaves x unchanged. DefinitionText at local (0, 1,
		// 0) turns to (0, 0.5, 0.87), so it lands near (0, -3.5, 3.37).
		buttons.position = new Vector3 (0, -4, 2.5f);
		buttons.rotation = Quaternion.Euler (60, 0, 0);
		Make ("Set", buttons, typeof(MeshRenderer));
		// Pause gets a child named "cd" holding an Image. Volume, on the next line, gets none.
		Make ("cd", Target ("Pause", buttons, -1, 0, 0.4f), typeof(Image));
		Target ("Volume", buttons, 1, 0, 0.4f);
		Transform definition = Target ("DefinitionText", buttons, 0, 1, 0.4f);
		Make ("SDAnimation", definition, typeof(Image));
		Make ("DefinitionBG", definition, typeof(MeshRenderer));
		Transform volumeList = Make ("VolumeListObject", buttons).transform;
		// Being a child of Buttons, the list lies 2 units along that plane's x axis.
		volumeList.localPosition = new Vector3 (2, 0, 0);
		// Volume0 to Volume7 sit at y from -1.75 to 1.75 in 0.5 steps. With radius 0.2 each sphere
		// is 0.4 wide, so neighbouring spheres do not overlap.
		for (int i = 0; i < 8; i++)
			Make ("cd", Target ("Volume" + i, volumeList, 0, i * 0.5f - 1.75f, 0.2f), typeof(Image));

		// The screen's UI.
		GameObject dropdown = Make ("VideoDropdown", null, typeof(RectTransform), typeof(Dropdown));
		videoDropdown = dropdown.GetComponent<Dropdown> ();
		// The dropdown shows its chosen item in the child Label.
		videoDropdown.captionText = Make ("Label", dropdown.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text> ();
		Make ("InputContent", null, typeof(RectTransform), typeof(InputField));
		Make ("Text", Make ("Tips", null, typeof(RectTransform)).transform, typeof(RectTransform), typeof(Text));
		Make ("DeleteButton", null, typeof(RectTransform), typeof(Button));
		GameObject vrModeButton = Make ("VRModeButton", null, typeof(RectTransform), typeof(Image));
		vrModeButton.GetComponent<RectTransform> ().rect = new Rect (0, 0, 160, 160);
		Make ("PanoramaImage", vrModeButton.transform, typeof(RectTransform), typeof(Image));
		Make ("VRImage", vrModeButton.transform, typeof(RectTransform), typeof(Image));
		Transform innerMenu = Make ("InnerMenuPanel", null, typeof(RectTransform)).transform;
		// Seven inner menu buttons, each with a Text child that starts as "?".
		for (int i = 0; i < 7; i++) {
			Transform button = Make ("InnerMenuButton" + i, innerMenu, typeof(RectTransform), typeof(Button)).transform;
			Make ("Text", button, typeof(RectTransform), typeof(Text)).GetComponent<Text> ().text = "?";
		}

		GameObject vrplayer = Make ("vrplayer", null);
		// Reset left the loop stopped, so AddComponent does not call Awake here. Every field below
		// is set before StartScene calls it.
		player = vrplayer.AddComponent<PlayerEntrance> ();
		player.mVRStyle = vrStyle;
		player.OVRObject = ovr;
		player.OVRMainCamera = ovrCamera;
		player.GVRObject = gvr;
		player.GVRMainCamera = gvrCamera;
		player.leftModel = left;
		player.rightModel = right;
		player.m_textAni = netText.GetComponent<Animator> ();
		VRPlayerOptions options = vrplayer.AddComponent<VRPlayerOptions> ();
		options.leftModel = left.gameObject;
		options.rightModel = right.gameObject;
		options.gvrLeftCamera = gvrLeft.GetComponent<Camera> ();
		options.gvrRightCamera = gvrRight.GetComponent<Camera> ();
		options.ovrLeftCamera = ovrLeft.GetComponent<Camera> ();
		options.ovrRightCamera = ovrRight.GetComponent<Camera> ();

		// Runs Awake on the scripts of active objects. Start and Update wait for the first Frame.
		PlayerLoop.StartScene ();
	}

	/// <summary>
	/// A null parent leaves a root. Listing RectTransform among components makes the transform a
	/// RectTransform, which GetComponent&lt;RectTransform&gt; then finds.
	/// </summary>
	static GameObject Make (string name, Transform parent, params Type[] components) {
		GameObject o = new GameObject (name, components);
		o.transform.parent = parent;
		return o;
	}

	/// <summary>
	/// Six children named for the cube's faces, each with a MeshRenderer.
	/// </summary>
	static ProjectionModel Cube (string name) {
		GameObject cube = Make (name, null, typeof(ProjectionModel));
		foreach (string face in new[] { "Z", "nZ", "X", "nX", "Y", "nY" })
			Make (face, cube.transform, typeof(MeshRenderer));
		return cube.GetComponent<ProjectionModel> ();
	}

	// A gaze target: a quad with a collider at (x, y) on its parent's plane.
	static Transform Target (string name, Transform parent, float x, float y, float radius) {
		GameObject target = Make (name, parent, typeof(MeshRenderer), typeof(Collider));
		target.transform.localPosition = new Vector3 (x, y, 0);
		target.GetComponent<Collider> ().radius = radius;
		return target.transform;
	}
}
