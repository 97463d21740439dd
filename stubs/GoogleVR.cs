// Stand-in for the Google VR (Cardboard) SDK: the viewer's VR mode and back button, head tracking, the
// eye cameras' toggle masks and the gaze reticle. There is no headset here: the host turns the head.
using UnityEngine;

public class GvrViewer : MonoBehaviour {
	static GvrViewer instance;

	public static GvrViewer Instance {
		get {
			if (!instance)
				instance = new GameObject ("GvrViewerMain").AddComponent<GvrViewer> ();
			return instance;
		}
	}

	public bool VRModeEnabled = true;

	// True in the frame in which the host presses "back".
	public bool BackButtonPressed { get { return PlayerLoop.pressed.Contains ("back"); } }
}

public class GvrHead : MonoBehaviour {
	public bool trackRotation = true;
}

public class GvrEye : MonoBehaviour {
	public int toggleCullingMask;

	public override string ToString () { return "GvrEye toggleCullingMask=" + toggleCullingMask; }
}

public class GvrReticle : MonoBehaviour {
	bool shown = true;

	public void Show (bool show) { shown = show; }

	public override string ToString () { return "GvrReticle " + (shown ? "shown" : "hidden"); }
}

namespace Gvr.Internal {
	// The controller's state that IControllerProvider fills; nothing reads a member of it.
	public class ControllerState {
	}
}
