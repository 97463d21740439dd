/*
 * Turns touch drags into view rotation and switches between VR and non-VR viewing through one of
 * two adapters behind IVRControllerAdapter. One adapter is for Google VR (GvrViewer, GvrHead); the
 * other is for Gear VR and drives the OVRObject camera. VRController picks the adapter from the
 * style index passed to its constructor, and Init must run before any other call because it
 * creates the adapter and finds the UI objects. processInput reads Event.current, which is only
 * set during OnGUI, and feeds each drag delta into the adapter's accumulated yaw.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoogleVRControllerAdapter: IVRControllerAdapter {
	GameObject camera;
	bool isGestureMode=false;
	GvrHead head;
	GameObject headObject;
	Toggle toggleGesture;

	float angleX=0;
	float angleY=0;

	public void Init(){
		headObject=GameObject.Find("CardboardMain");
		head=GameObject.Find("Head").GetComponent<GvrHead>();
	}
	
	public void Update(){
	}

	/// <summary>
	/// Offsets are divided by 5. For example, a 50-pixel drag right followed by a 20-pixel drag
	/// left leaves angleX at 6, giving the head object a yaw of -6. Yaw is never wrapped.
	/// </summary>
	public void TurnByTouchOffset(float x,float y){
		float angleDx = x / 5;
		float angleDy = y / 5;
		angleX += angleDx;
		angleY += angleDy;
		angleY = System.Math.Max(System.Math.Min(angleY, 90),-90);
		headObject.transform.localRotation = Quaternion.Euler(0, -angleX, 0);

	}

	/// <summary>
	/// Does nothing when the viewer is already in the requested mode. Otherwise, entering VR turns
	/// gesture control off and leaving VR turns it on.
	/// </summary>
	public void EnableVRMode(bool isEnable){
		if(isEnable!=GvrViewer.Instance.VRModeEnabled){
			GvrViewer.Instance.VRModeEnabled=isEnable;
			if(isEnable){
				head.trackRotation=true;
				EnableGesture(false);
			}else{
				head.trackRotation=true;
				EnableGesture(true);
			}
		}
	}

	/// <summary>
	/// Disabling gesture mode zeroes the head object's rotation, while angleX keeps its value for
	/// the next enable.
	/// </summary>
	public void EnableGesture(bool isEnable){
		if(isEnable!=isGestureMode){
			isGestureMode=isEnable;
			if(isGestureMode){
				// Reapplies the stored yaw as TurnByTouchOffset set it.
				headObject.transform.localRotation = Quaternion.Euler(0, -angleX, 0);
			}else{
				headObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
			}
		}
	}

	public bool IsVRMode(){
		return GvrViewer.Instance.VRModeEnabled;
	}

	public bool ToggleVRMode(){
		bool isVR=!GvrViewer.Instance.VRModeEnabled;
		EnableVRMode (isVR);
		return isVR;
	}

	public bool ToggleGesture(){
		bool isGesture=!isGestureMode;
		EnableGesture (isGesture);
		return isGesture;
	}

	public bool IsGestureMode(){
		return isGestureMode;
	}
}

/// <summary>
/// IsVRMode always returns true here. As a result, EnableGesture returns before changing the flag,
/// IsGestureMode stays false, ToggleVRMode returns false, and ToggleGesture returns true without
/// changing anything.
/// </summary>
public class GearVRControllerAdpter:IVRControllerAdapter {
	Camera mainCamera;
	bool isGestureMode=false;

	Toggle toggleGesture;
	
	float angleX=0;
	float angleY=0;
	public void Init(){
		mainCamera=GameObject.Find("OVRObject").GetComponent<Camera>();
	}
	
	public void Update(){
		
	}
	
	public void TurnByTouchOffset(float x,float y){
		float angleDx = x / 5;
		float angleDy = y / 5;
		angleX+=angleDx;
		angleY=0;
		angleY = System.Math.Max(System.Math.Min(angleY, 90),-90);
		// Unlike the Google adapter, the yaw is applied with a positive sign and directly to the
		// camera.
		mainCamera.transform.localRotation = Quaternion.Euler (angleY, angleX, 0);
	}
	
	public void EnableVRMode(bool isEnable)
	{
	}
	
	public void EnableGesture(bool isEnable){
		if (IsVRMode ())
			return;
		isGestureMode = isEnable;
	}

	public bool IsVRMode(){
		return true;
	}
	
	public bool IsGestureMode(){
		return isGestureMode;
	}

	public bool ToggleVRMode(){
		bool isVR = !IsVRMode ();
		EnableVRMode (isVR);
		return isVR;
	}
	
	public bool ToggleGesture(){
		return true;
	}
}

public class VRController {
	public enum eVRStyle {
		NONE,
		GVR,
		OVR,
	}

	IVRControllerAdapter vrControllerAdpter=null;
	Vector2 inputPushPos;
	Vector2 inputReleasePos;
	Vector2 lastDragPos;

	eVRStyle mVRStyle = eVRStyle.GVR;
	GameObject vrToggle = null;
	GameObject mPanoImage = null;
	GameObject mVRImage = null;
	float mScreenRatio = 1.0f;
	/// <summary>
	/// The index is cast without a range check: 0 is NONE, 1 is GVR, 2 is OVR. With NONE the
	/// adapter stays null, and every forwarding method then throws NullReferenceException.
	/// </summary>
	public VRController(int vrStyleIndex){
		mVRStyle = (eVRStyle)vrStyleIndex;
	}

	public void Init(){
		float frameWidth=2048.0f;

		// Buttons scale against a 2048-pixel reference width at 80 percent: a 1024-pixel screen
		// gives 1024 / 2048 * 0.8 = 0.4.
		mScreenRatio = Screen.width / frameWidth * 0.8f;

		mPanoImage = GameObject.Find ("VRModeButton/PanoramaImage");
		mVRImage = GameObject.Find ("VRModeButton/VRImage");
		mVRImage.SetActive (false);
		
		vrToggle = GameObject.Find ("VRModeButton");
		if (mVRStyle == eVRStyle.GVR) {
			vrControllerAdpter = new GoogleVRControllerAdapter ();
			vrControllerAdpter.Init ();
		} else if (mVRStyle == eVRStyle.OVR) {
			vrControllerAdpter = new GearVRControllerAdpter ();
			vrControllerAdpter.Init ();
			vrToggle.SetActive (false);
		}else{
			Debug.Log("VRController : other");
		}
		UpdateUI ();
	}

	public void Update(){
		vrControllerAdpter.Update ();
	}

	/// <summary>
	/// Index 2 selects OVR; any other value selects GVR.
	/// </summary>
	private void SetVRStyle(int styleIndex){
		if (styleIndex==2) {
			mVRStyle = eVRStyle.OVR;
		} else {
			mVRStyle = eVRStyle.GVR;
		}
	}
	
	private int GetVRStyle(){
		return (int)mVRStyle;
	}

	private bool IsGVR(){
		return (mVRStyle == eVRStyle.GVR) ? true : false;
	}
	
	private bool IsOVR(){
		return (mVRStyle == eVRStyle.OVR) ? true : false;
	}

	void Start () {
	}

	public void TurnByTouchOffset(float x,float y){
		vrControllerAdpter.TurnByTouchOffset (x, y);
	}

	public void EnableVRMode(bool isEnable){
		vrControllerAdpter.EnableVRMode (isEnable);
		// In VR mode the panorama image is shown and the VR image hidden; outside VR it is the
		// reverse.
		if (isEnable) {
			mVRImage.SetActive(false);
			mPanoImage.SetActive(true);
		} else {
			mVRImage.SetActive(true);
			mPanoImage.SetActive(false);
		}
	}
	
	public void EnableGesture(bool isEnable){
		vrControllerAdpter.EnableGesture (isEnable);
	}

	public bool IsVRMode(){
		return vrControllerAdpter.IsVRMode ();
	}
	
	public bool IsGestureMode(){
		return vrControllerAdpter.IsGestureMode ();
	}
	
	public bool ToggleVRMode()
	{
		bool isVR = !IsVRMode ();
		EnableVRMode (isVR);
		UpdateUI ();
		return isVR;
	}

	/// <summary>
	/// For Gear VR the toggle was hidden in Init, so there is nothing to lay out. Example: a
	/// 1920-pixel screen gives a ratio of 0.75, so a 200-unit-wide button is 150 pixels wide. In VR
	/// mode it then moves to (1920 - 120, 75); outside VR its position is left unchanged.
	/// </summary>
	public void UpdateUI(){
		if (mVRStyle == eVRStyle.OVR) {
			return;
		}

		float frameWidth=2048.0f;
		mScreenRatio = Screen.width / frameWidth * 0.8f;
		vrToggle.transform.localScale = new Vector3 (mScreenRatio, mScreenRatio, 1.0f);
		float iconWidth = vrToggle.GetComponent<RectTransform> ().rect.width * mScreenRatio;
		if(vrControllerAdpter != null && IsVRMode()){
			Vector3 v3=new Vector3(Screen.width-iconWidth*0.8f,iconWidth*0.5f,0);
			vrToggle.transform.position =v3;
		}
	}

	public bool ToggleGesture(){
		return vrControllerAdpter.ToggleGesture ();
	}

	/// <summary>
	/// MouseDown records the start point. Each MouseDrag sends only the movement since the previous
	/// event, then advances lastDragPos so no distance is counted twice.
	/// </summary>
	public void processInput(){
		if (!vrControllerAdpter.IsGestureMode())
			return;

		if (Event.current == null)
			return;

		if (Event.current.type == EventType.MouseDown) {
			lastDragPos = Event.current.mousePosition;
		} else if (Event.current.type == EventType.MouseDrag) {
			
			Vector2 dragPos = Event.current.mousePosition;
			float dx = dragPos.x - lastDragPos.x;
			float dy = dragPos.y - lastDragPos.y;

			// 根据偏移量修改londitude、latitude
			TurnByTouchOffset(dx,dy);
			
			lastDragPos = dragPos;
		}
	}
}
