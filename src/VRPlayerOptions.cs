/*
 * Chooses the Gear VR or Google VR eye cameras and sets their culling masks. With 3D on, each eye
 * renders its own layer plus UI; with 3D off, the right model is hidden. SetSupport3D reapplies
 * this after changing the flag.
 */
using UnityEngine;

public class VRPlayerOptions : MonoBehaviour {
	public GameObject leftModel;
	public GameObject rightModel;
	public bool support3d = true;

	public Camera leftCamera;
	public Camera rightCamera;
	public Camera gvrLeftCamera;
	public Camera gvrRightCamera;
	public Camera ovrLeftCamera;
	public Camera ovrRightCamera;

	private static VRPlayerOptions _instance;
	
	public static VRPlayerOptions Instance()
	{
		return _instance;
	}
	
	void Awake()
	{
		// Only the first instance to wake registers; later ones leave _instance unchanged.
		if (_instance == null) {
			_instance = this;
		}
	}
	
	// Use this for initialization
	void Start () {
    	Reset();
	}

	public void Reset(){
		if (PlayerEntrance.Instance ().IsGVR()==false) {
			leftCamera=ovrLeftCamera;
			rightCamera=ovrRightCamera;
		}else{
			leftCamera=gvrLeftCamera;
			rightCamera=gvrRightCamera;
		}
		// Reads support3d from the registered instance, which may not be this one.
		if (Instance().support3d) {
			if(PlayerEntrance.Instance().IsGVR()){
				if(leftCamera.GetComponent<GvrEye>()){
					leftCamera.GetComponent<GvrEye>().toggleCullingMask=1<<LayerMask.NameToLayer("right camera");
					rightCamera.GetComponent<GvrEye>().toggleCullingMask=1<<LayerMask.NameToLayer("left camera");
				}
			}
			leftCamera.cullingMask=1<<LayerMask.NameToLayer("left camera")|1<<LayerMask.NameToLayer("UI");
			rightCamera.cullingMask=1<<LayerMask.NameToLayer("right camera")|1<<LayerMask.NameToLayer("UI");
			rightModel.SetActive (true);
		} else {
			if(PlayerEntrance.Instance().IsGVR()){
				if(leftCamera.GetComponent<GvrEye>()){
					leftCamera.GetComponent<GvrEye>().toggleCullingMask=0;
					rightCamera.GetComponent<GvrEye>().toggleCullingMask=0;
				}
			}
			leftCamera.cullingMask=LayerMask.NameToLayer("Everything");
			rightCamera.cullingMask=LayerMask.NameToLayer("Everything");
			rightModel.SetActive (false);
		}
	}

	public void SetSupport3D(string support3d){
		// Only the exact lowercase string "true" enables 3D.
		this.support3d=(support3d == "true")?true:false;
		Reset ();
	}

	// Update is called once per frame
	void Update () {
		// Pressing G sets the left model's world rotation to a yaw of 90.
		if (Input.GetKeyDown (KeyCode.G)) {
			leftModel.gameObject.transform.rotation=Quaternion.Euler (0,90,0);
		}
	}
}
