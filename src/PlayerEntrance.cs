/*
 * Drives a gaze-controlled 360° video player in Unity. Start picks the GVR or OVR rig, finds the
 * scene's UI objects and creates the platform player adapter. Update then picks a stream ID each
 * frame from the camera's yaw and pitch and sends it to the adapter once the view has held still
 * long enough. It also animates the loading spinner and handles the gaze buttons for pause, volume
 * and definition. The native side calls the public string methods: it passes texture handles each
 * frame (displayForAndroid, display3, display6), frame geometry, network speed and end-of-file. A
 * saved video list lives in PlayerPrefs under "$VideoNameList", and each name maps to a
 * "tag|url|live|3d|wrap" entry.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>
/// A scene singleton. The fields below are shared state between the per-frame gaze logic in Update
/// and the callbacks made by the native player.
/// </summary>
public class PlayerEntrance : MonoBehaviour
{
	public IPlayerAdapter playerAdapter = null;
	private VRController vrController;

	private GameObject sphere_6;

	private int videoW = 0;
	private int videoH = 0;
	private int videoLineW = 0;
	private int videoEdgeSize = 0;
	private string switchStream;
	private string rotationSide;

	private float switchAngles = 0.0f;
	/// <summary>
	/// mSwitchStreamCount and mSwitchStreamAngle always change as a pair in SetStreamSwitchCount:
	/// 12 streams use 45° yaw steps and 6 streams use 90° steps.
	/// </summary>
	private int mSwitchStreamCount = 12;
	private int mSwitchStreamAngle = 45;

	public GameObject OVRObject;
	public GameObject OVRMainCamera;
	public GameObject GVRObject;
	public GameObject GVRMainCamera; 
	public ProjectionModel leftModel = null;
	public ProjectionModel rightModel = null;

	private Texture2D _videoTextureY = null;
	private Texture2D _videoTextureU = null;
	private Texture2D _videoTextureV = null;
	private Texture2D _videoTextureRY = null;
	private Texture2D _videoTextureRU = null;
	private Texture2D _videoTextureRV = null;

	/// <summary>
	/// Counts Update calls while loading. Dividing it by 5 picks the spinner frame.
	/// </summary>
	private int loadingUpdateCount = 0;

	private GameObject loadQuad;
	private ArrayList loadList;
	private GameObject loadText;
	private string networkString;
	private bool isLoading;
	private bool playEof;
	public Animator m_textAni = null;
	private GameObject networkText;

	private float timeInterval = 0.0f;
	private bool isFirstRun;
	/// <summary>
	/// The seconds a candidate stream ID must stay unchanged before the switch is sent. Init sets
	/// it to 0.1 and SetStayDeltaTime can change it.
	/// </summary>
	private float expectedStayDelta;
	private float curTestStayDelta;
	/// <summary>
	/// Stream IDs are at most 7*100+6 = 706, so the start value 9999 in Init never equals a
	/// computed ID, and the first real ID always counts as new.
	/// </summary>
	private int lastSwitchStreamID;
	private int lastTestStreamID;
	private int curTestStreamID;

	private GameObject mainCamera;
	private GameObject pauseQuad;
	private GameObject pauseCd;
	private bool isPause;
	/// <summary>
	/// One dwell timer shared by every gaze target. founctionButtonsAnimation resets it whenever
	/// the hit object's name changes, so each button measures only continuous gaze.
	/// </summary>
	private float hitStayDelta;

	private GameObject volumeQuad;
	private GameObject volumeListObject;
	private float hideVolumeStayDelta;
	/// <summary>
	/// The index (0..7) of the highest lit volume bar. The value -1 lights none of them.
	/// </summary>
	private int volumeLevel = -1;
	private ArrayList volumeList;
	private ArrayList volumeCDList;

	private int fps;
	private string networkSpeedStr;
	private Texture2D volumeTexture1;
	private Texture2D volumeTexture2;
	private Texture2D sdBG;
	private Texture2D hdBG;

	private GameObject setQuad;
	private GameObject switchDefinition;
	private float hideSetStayDelta = 0.0f;
	private GameObject buttons;
	private float aniStayDelta = 0.0f;

	private float setQuadAlpha = 0.0f;
	/// <summary>
	/// Opacity shared by the pause and volume quads. It moves 0.1 per frame and is clamped to the
	/// range 0..1. At exactly 0 the quads are deactivated.
	/// </summary>
	private float pauseAndVolumeAlpha = 0.0f;

	private GvrReticle reticle;
	/// <summary>
	/// True while the reticle is in its hidden state. It makes sure OptimizedShowReticle is called
	/// only when the gaze enters or leaves the menu cone, not on every frame.
	/// </summary>
	private bool moveAway;

	private	Dropdown videoDropdown;
	private	Toggle inputToggle;
	private	InputField inputContent;

	private GameObject networkSpeed3DText;
	private GameObject FPS3DText;
	private GameObject networkSpeedText;
	private GameObject SDAnimation;

	private GameObject tips;
	private GameObject delButton;

	string curHitObjectName = string.Empty;
	string lastHitObjectName = string.Empty;
	string playVideoNameList = string.Empty;

	/// <summary>
	/// Seven inner-menu buttons for the OVR menu. Only the first six are filled from the saved
	/// list, by UpdateInnerVideoList.
	/// </summary>
	private GameObject[] innerMenuBtns = new GameObject[7];

	private string playUrl;
	private bool playIsLive;
	private bool playIs3D;
	private int playWrappingSize;

	public int mVRStyle = 1;		// default : 1 gvr ; 2 : ovr
	private int mUIMode = 2;		// default : 2 ; 1 : 性能测试用

	private bool highDefinition;
	private bool isSwitchDefinition;
	private GameObject hideMenu;
	private GameObject innerMenuPanel;
	private int mInnerMenuSelectedIndex = -1;

	private bool mIsInited = false;

	/// <summary>
	/// Returns the first instance that ran Awake.
	/// </summary>
	public static PlayerEntrance Instance()
	{
		return _instance;
	}
	
	void Awake()
	{
		// A later instance does not replace the stored one, so Instance keeps returning the first.
		if (_instance == null)
			_instance = this;
	}


	/// <summary>
	/// The order of these calls matters. InitVRController sets mVRStyle, and Init reads it to
	/// decide whether to build the OVR inner menu. Init sets mIsInited last, and Update does
	/// nothing until then.
	/// </summary>
	void Start()
	{
		InitVRController("" + mVRStyle);
		Init();
		
		// The adapter is the iOS one only on iPhone. Every other platform, including the editor,
		// gets the Android adapter.
		playerAdapter = Application.platform == RuntimePlatform.IPhonePlayer ? (IPlayerAdapter)new Adapter_iOS() : new Adapter_Android();
		playerAdapter.Init();
		playerAdapter.Start();
	}
	
	/// <summary>
	/// Resets the playback flags and looks up every UI object by its scene name or path. These
	/// objects must exist, or the calls that follow on them fail. It lays out the screen-space
	/// widgets using a scale measured against a 2048-pixel-wide reference, then hides the debug
	/// widgets through SetUIMode.
	/// </summary>
	void Init()
	{
		switchStream = "0005";
		rotationSide = "0005";
		playUrl = null;
		playIsLive = false;
		playIs3D = false;
		playWrappingSize = 0;
		highDefinition = true;
		isSwitchDefinition = false;
		isLoading = true;
		playEof = false;
		isFirstRun = true;
		fps = 0;
		networkSpeedStr = "loading...";
		expectedStayDelta = 0.1f;
		curTestStayDelta = 0.0f;
		lastSwitchStreamID = 9999;
		lastTestStreamID = 9999;
		curTestStreamID = 9999;

		loadQuad = GameObject.Find("LoadQuad");
		loadText = GameObject.Find( "LoadText" );
		loadText.SetActive(false);
		networkText = GameObject.Find( "NetText" );
		networkText.SetActive(false);

		loadList = new ArrayList();
		// Loads the eight spinner frames "load1".."load8". Update indexes them modulo 8.
		for( int i = 1; i < 9; i++ ) {
			Texture2D image = (Texture2D)Resources.Load("load"+i);
			loadList.Add(image);
		}

		sdBG = (Texture2D)Resources.Load("sd");
		hdBG = (Texture2D)Resources.Load("hd");

		pauseQuad = GameObject.Find("Pause");
		pauseCd = GameObject.Find("Pause/cd");

		SDAnimation = GameObject.Find("DefinitionText/SDAnimation");

		reticle = GameObject.Find("CardboardMain/Head/Main Camera/Cardboard Reticle").GetComponent<GvrReticle>();
		reticle.Show(false);
		moveAway = true;
		isPause = false;
		hitStayDelta = 0.0f;

		volumeQuad = GameObject.Find("Volume");

		volumeListObject = GameObject.Find("VolumeListObject");
		hideVolumeStayDelta = 0.0f;

		volumeList = new ArrayList ();
		volumeCDList = new ArrayList ();
		// Eight volume bars, Volume0..Volume7, each with a "cd" child. The fill amount of each
		// child shows whether that bar is lit.
		for (int i = 0; i < 8; i++) 
		{
			GameObject volumeItem = GameObject.Find("VolumeListObject/Volume"+i);
			volumeList.Add(volumeItem);

			GameObject volumeItemCD = GameObject.Find("VolumeListObject/Volume"+i+"/cd");
			volumeCDList.Add(volumeItemCD);
		}
		volumeListObject.SetActive(false);

		
		volumeTexture1 = (Texture2D)Resources.Load("volume1");
		volumeTexture2 = (Texture2D)Resources.Load("volume2");

		setQuad = GameObject.Find("Set");
		setQuad.SetActive(false);

		switchDefinition = GameObject.Find("DefinitionText/DefinitionBG");

		buttons = GameObject.Find("Buttons");

		float kUnityScreenWidth = 2048;
		// A screen 1024 pixels wide gives a scale of 0.5. Each dropdown row is then 40 pixels
		// high, and the dropdown is centered 60 pixels below the top edge.
		float scale = Screen.width / kUnityScreenWidth;

		// DropDownMenu.
		videoDropdown = GameObject.Find("VideoDropdown").GetComponent<Dropdown>();
		float itemHeight = (80 * scale);
		Vector3 dropdownMenuPos = new Vector3(Screen.width * 0.5f, Screen.height - (itemHeight * 1.5f), 0.0f);
		videoDropdown.transform.position = dropdownMenuPos;
		videoDropdown.transform.localScale = new Vector3(scale, scale, 1.0f);

		// InputContent.
		inputContent = GameObject.Find("InputContent").GetComponent<InputField>();
		inputContent.transform.localScale = new Vector3(scale, scale, 1.0f);
		Vector3 inputContentPos = new Vector3(Screen.width * 0.5f, Screen.height - (itemHeight * 0.5f), 0.0f);
		inputContent.transform.position = inputContentPos;

		tips = GameObject.Find("Tips");
		tips.SetActive (false);
		Vector3 tipsPos = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0.0f);
		tips.transform.position = tipsPos;

		delButton = GameObject.Find ("DeleteButton");
		delButton.transform.localScale = new Vector3(scale, scale, 1.0f);

		Vector3 delPos = new Vector3(Screen.width - 50 * scale, Screen.height - (itemHeight * 0.5f), 0.0f);
		delButton.transform.position = delPos;

		if( mVRStyle == 2 ) 
		{
			innerMenuPanel = GameObject.Find("InnerMenuPanel");
			for( int index = 0; index < innerMenuBtns.Length; index++ ) {
				innerMenuBtns[index] = GameObject.Find("InnerMenuButton"+index);
			}
			UpdateInnerVideoList();
			innerMenuPanel.SetActive(false);
		}

		if( mVRStyle == 2 ) 
		{
			SetUIMode("0");
		} else {
			SetUIMode("0");
		}

		mIsInited = true;
	}

	/// <summary>
	/// Parses the style number. Text that is not a number falls back to 1 (GVR). Style 1 turns on
	/// the GVR rig and style 2 the OVR rig, and the matching camera becomes the gaze source used by
	/// Update.
	/// </summary>
	void InitVRController(string content)
	{
		int int_style = 1;
		bool result = int.TryParse(content, out int_style);
		if(result == false)
		{
			int_style = 1;
		}
		mVRStyle = int_style;

		if( int_style == 1 ) 
		{
			GVRObject.SetActive(true);
			mainCamera = GVRMainCamera;
		} else if( int_style == 2 ) 
		{
			OVRObject.SetActive(true);
			mainCamera = OVRMainCamera;
		}

		vrController = new VRController(int_style);
		vrController.Init();
	}

	public void updateUI(string text){
		vrController.UpdateUI();
	}

	void OnDestroy(){
		playerAdapter = null;
	}

	/// <summary>
	/// Each frame, in this order: the adapter is updated, a stream is selected, the spinner is
	/// animated, the gaze buttons are processed, the VR controller is updated, and the back or menu
	/// input is polled.
	/// </summary>
	void Update()
	{
		if(!mIsInited) {
			return;
		}

		playerAdapter.Update();

		if( !isPause ) {
			// The first frame always runs stream selection, even while loading. After that it runs
			// only once loading is dismissed and while playback is not paused.
			if(isFirstRun == true)
			{
				isFirstRun = false;
				sphereSwitchWithAngles(mSwitchStreamAngle);
			}else if(isLoading == false)
			{
				sphereSwitchWithAngles(mSwitchStreamAngle);
			}
		}

		if(isLoading == true) {
			loadingUpdateCount++;
			// Each spinner frame lasts 5 updates. For example, count 42 gives 42/5 = 8, and 8 % 8
			// shows frame 0 ("load1").
			int frameCount1 = loadingUpdateCount / 5;
			loadQuad.GetComponent<MeshRenderer> ().material.mainTexture = (Texture2D)loadList [frameCount1 % 8];

			int frameCount2 = frameCount1 / 5;
			int frameCount2_MOD = frameCount2 % 4;
			if(frameCount2_MOD == 0 ) {
				loadText.GetComponent<TextMesh>().text = networkSpeedStr;
			}else if(frameCount2_MOD == 1 ) {
				loadText.GetComponent<TextMesh>().text = networkSpeedStr;
			} else if(frameCount2_MOD == 2 ) {
				loadText.GetComponent<TextMesh>().text = networkSpeedStr;
			} else {
				loadText.GetComponent<TextMesh>().text = networkSpeedStr;
			}
		}

		founctionButtonsAnimation();
		vrController.Update();

		if( mVRStyle == 1 ) {
			if (GvrViewer.Instance.BackButtonPressed)
			{
				playerAdapter.Back();
			}
		} else if( mVRStyle == 2 ) 
		{
			OVRInputProcess();
		}
	}

	/// <summary>
	/// Sets the dwell time in seconds that sphereSwitchWithAngles requires before it switches
	/// streams.
	/// </summary>
	void SetStayDeltaTime(string time)
	{
		expectedStayDelta = float.Parse(time);
	}

	/// <summary>
	/// Accepts only "6" or "12". Other numbers are logged, and the current count and angle stay as
	/// they are.
	/// </summary>
	void SetStreamSwitchCount(string count) {
		int iCount = 12;
		bool result = int.TryParse(count, out iCount);
		if (result == false) {
			Debug.Log("!!~ Unity: SetStreamStyle : Illegal string count: "+iCount);
			return;
		}

		if(iCount == 6) {
			mSwitchStreamCount = 6;
			mSwitchStreamAngle = 90;
		} else if( iCount == 12 ) {
			mSwitchStreamCount = 12;
			mSwitchStreamAngle = 45;
		} else {
			Debug.Log("!!~ Unity: SetStreamStyle : Illegal streamStyle : "+iCount);
		}
	}
	
	/// <summary>
	/// Calling this again does nothing once loading is already hidden. Both the quad and the text
	/// renderer are turned off.
	/// </summary>
	public void dismissLoading()
	{
		if(isLoading == true) {
			isLoading = false;
			loadQuad.GetComponent<MeshRenderer> ().enabled = false;
			loadText.GetComponent<MeshRenderer> ().enabled = false;
			loadText.SetActive(false);
		}
	}


	/// <summary>
	/// Shows the reachability text and fires the "show_tips" trigger on the animator.
	/// </summary>
	public void reachabilityStatusChange(string status)
	{
		networkText.GetComponent<TextMesh>().text = status;
		networkText.SetActive(true);
		m_textAni.SetTrigger("show_tips");
	}

	/// <summary>
	/// Called with each network-speed report. fps counts the frames displayed since the previous
	/// report and is reset here. If fewer than 2 frames arrived, the spinner comes back, unless
	/// playback is paused or at end of file.
	/// </summary>
	public void showNetworkSpeed(string networkSpeed)
	{
		networkSpeedStr = networkSpeed;
		if (isPause == false && playEof == false) {
			if (fps < 2) {
				isLoading = true;

				if (loadText.activeSelf == false) {
					loadQuad.GetComponent<MeshRenderer> ().enabled = true;
					loadText.GetComponent<MeshRenderer> ().enabled = true;
					loadText.SetActive (true);
				}
			} else {
				dismissLoading();
			}
		}
		
		fps = 0;
	}

	/// <summary>
	/// Keeps showNetworkSpeed from bringing the spinner back after playback ends.
	/// setVideoWidthAndHeight clears this flag again.
	/// </summary>
	public void videoPlayEof()
	{
		playEof = true;
	}
	/// <summary>
	/// Mode 2 shows the input field and the dropdown, mode 3 only the dropdown, and mode 4 both
	/// plus the delete button. Any other number hides all three. The number is stored as given, so
	/// "5" hides everything, but PopTips and OnVideoInputSubmit still treat it as 4 or higher.
	/// </summary>
	public void SetUIMode(string index)
	{
		int iVal = int.Parse(index);
		if( iVal == 2) {
			delButton.SetActive(false);
			inputContent.gameObject.SetActive(true);
			videoDropdown.gameObject.SetActive(true);
		}else if( iVal == 3) {
			delButton.SetActive(false);
			inputContent.gameObject.SetActive(false);
			videoDropdown.gameObject.SetActive(true);
		}else if( iVal == 4) {
			delButton.SetActive(true);
			inputContent.gameObject.SetActive(true);
			videoDropdown.gameObject.SetActive(true);
		}else {
			delButton.SetActive(false);
			inputContent.gameObject.SetActive(false);
			videoDropdown.gameObject.SetActive(false);
		}
		mUIMode = iVal;
	}

	/// <summary>
	/// processInput runs on every OnGUI event, which can be more than once per frame. The test
	/// buttons below are drawn only in mode 1.
	/// </summary>
	public void OnGUI()
	{
		vrController.processInput();

		// only for 性能测试
		if (mUIMode != 1)
			return;

		if (GUI.Button (new Rect (Screen.width / 2 - 50, 10, 100, Screen.height / 10), "video1")) {
			isPause = false;
			pauseQuad.GetComponent<MeshRenderer> ().material.mainTexture = (Texture2D)Resources.Load ("pause1");
			// Each test button clears the pause state, restores the pause icon and reloads one
			// preset. Presets 1 to 3 are the videos, and 0 is the "live" button.
			playerAdapter.ReloadPlay(1);
		}
		if (GUI.Button (new Rect (Screen.width / 2 - 50, 110, 100, Screen.height / 10), "Video2")) {
			isPause = false;
			pauseQuad.GetComponent<MeshRenderer> ().material.mainTexture = (Texture2D)Resources.Load ("pause1");
			playerAdapter.ReloadPlay(2);
		}
		if (GUI.Button (new Rect (Screen.width / 2 - 50, 210, 100, Screen.height / 10), "Video3")) {
			isPause = false;
			pauseQuad.GetComponent<MeshRenderer> ().material.mainTexture = (Texture2D)Resources.Load ("pause1");
			playerAdapter.ReloadPlay(3);
		}
		if( GUI.Button(new Rect(Screen.width - 110, 10,100, Screen.height / 10),"live")) {
			isPause = false;
			pauseQuad.GetComponent<MeshRenderer>().material.mainTexture = (Texture2D)Resources.Load("pause1");
			playerAdapter.ReloadPlay(0);
		}
	}

	/// <summary>
	/// A ray from the camera along its forward axis picks the gazed object by name. Each target
	/// adds Time.deltaTime to hitStayDelta, and its action fires once the timer reaches that
	/// target's threshold. The method then fades the button group in or out depending on whether
	/// the camera faces setQuad, and moves the hidden group to follow the viewer's yaw.
	/// </summary>
	void founctionButtonsAnimation() {
		RaycastHit hit;
		if (Physics.Raycast(mainCamera.transform.position, mainCamera.transform.forward, out hit))  
		{
			lastHitObjectName = curHitObjectName;
			curHitObjectName = hit.collider.gameObject.name;
			// A target change resets the timer before the new target's branch runs.
			if(!curHitObjectName.Equals(lastHitObjectName)) {
				hitStayDelta = 0;
			}

			if( !hit.collider.gameObject.name.Equals("DefinitionText") )
			{
				SDAnimation.GetComponent<Image>().fillAmount = 0;
			}

			if( hit.collider.gameObject.name.Equals("Pause") ) {
				hitStayDelta += Time.deltaTime;
				hideSetStayDelta = 0;
				// After 2 seconds of gaze, pause is toggled. The timer restarts, so staying on the
				// button toggles again every 2 seconds.
				if(hitStayDelta >= 2) {
					hitStayDelta = 0;
					isPause = !isPause;
					playerAdapter.Pause();


				}

				if(isPause) {
					pauseQuad.GetComponent<MeshRenderer>().material.mainTexture = (Texture2D)Resources.Load("play1");
				} else {
					pauseQuad.GetComponent<MeshRenderer>().material.mainTexture = (Texture2D)Resources.Load("pause1");
				}

				// The ring fills in proportion to the dwell: after 1 second it is half full.
				pauseCd.GetComponent<Image>().fillAmount = (hitStayDelta / 2.0f);
				Debug.Log("pauseCd---fillAmount == "+pauseCd.GetComponent<Image>().fillAmount+"-- activeInHierarchy =="+pauseCd.activeInHierarchy+"-- position == "+ pauseCd.transform.position);
			} else if( hit.collider.gameObject.name.Equals("Volume") ) {
				hideSetStayDelta = 0;
				hideVolumeStayDelta = 0;
				hitStayDelta += Time.deltaTime;
				// The level list opens after 1 second on the volume icon. Because
				// hideVolumeStayDelta is reset here, the list stays open while any volume object
				// is being looked at.
				if(hitStayDelta >=1) {
					volumeListObject.SetActive(true);
				}

				if(isPause) {
					pauseQuad.GetComponent<MeshRenderer>().material.mainTexture = (Texture2D)Resources.Load("play1");
				} else {
					pauseQuad.GetComponent<MeshRenderer>().material.mainTexture = (Texture2D)Resources.Load("pause1");
				}
				pauseCd.GetComponent<Image>().fillAmount = 0;

				changeVolumeAnimation(volumeLevel);
			} else if( hit.collider.gameObject.name.IndexOf("Volume") > -1 ) {
				hideSetStayDelta = 0;
				hideVolumeStayDelta = 0;
				hitStayDelta += Time.deltaTime;
				if(isPause) {
					pauseQuad.GetComponent<MeshRenderer>().material.mainTexture = (Texture2D)Resources.Load("play1");
				} else {
					pauseQuad.GetComponent<MeshRenderer>().material.mainTexture = (Texture2D)Resources.Load("pause1");
				}
				pauseCd.GetComponent<Image>().fillAmount = 0;
				string strIndex = hit.collider.gameObject.name;
				// Bar names end in a single digit, so "Volume3" gives level 3.
				int index = int.Parse(strIndex.Substring(strIndex.Length-1, 1));
				setVolume(""+index);
			} else if(hit.collider.gameObject.name.Equals("Set")) {
				hideSetStayDelta = 0;
				// Looking at "Set" fades the controls in over 10 frames.
				pauseAndVolumeAlpha += 0.1f;
				pauseAndVolumeAlpha = pauseAndVolumeAlpha > 1 ? 1 : pauseAndVolumeAlpha;
			} else if (hit.collider.gameObject.name.Equals ("DefinitionText")) {
				hitStayDelta += Time.deltaTime;
				hideSetStayDelta = 0;
				// Only one definition switch can happen until setVideoWidthAndHeight clears
				// isSwitchDefinition. That method is the only place in this code that resets the
				// flag.
				if (isSwitchDefinition == false) {
					SDAnimation.GetComponent<Image> ().fillAmount = (hitStayDelta / 2.0f);
					if (hitStayDelta >= 2) {
						hitStayDelta = 0;
						isSwitchDefinition = true;
						SDAnimation.GetComponent<Image> ().fillAmount = 0;
						if (highDefinition) {
							playerAdapter.SwitchDefination ("sd");
							highDefinition = false;
						} else {
							playerAdapter.SwitchDefination ("hd");
							highDefinition = true;
						}
					}
				}

				// Without this reset, the timer would keep growing while the switch is locked.
				if (hitStayDelta >= 2) {
					hitStayDelta = 0;
				}

			} else {
				hitStayDelta = 0;

				if(isPause) {
					pauseQuad.GetComponent<MeshRenderer>().material.mainTexture = (Texture2D)Resources.Load("play1");
				} else {
					pauseQuad.GetComponent<MeshRenderer>().material.mainTexture = (Texture2D)Resources.Load("pause1");
				}
				pauseCd.GetComponent<Image>().fillAmount = 0;
				
				changeVolumeAnimation(volumeLevel);
			}
		} else {
			// When the ray hits nothing, every dwell indicator is cleared.
			hitStayDelta = 0;
			if(isPause) {
				pauseQuad.GetComponent<MeshRenderer>().material.mainTexture = (Texture2D)Resources.Load("play1");
			} else {
				pauseQuad.GetComponent<MeshRenderer>().material.mainTexture = (Texture2D)Resources.Load("pause1");
			}
			pauseCd.GetComponent<Image>().fillAmount = 0;
			SDAnimation.GetComponent<Image>().fillAmount = 0;
		}

		hideVolumeStayDelta += Time.deltaTime;
		// The volume list closes 3 seconds after the last gaze at any volume object.
		if( hideVolumeStayDelta >= 3) {
			volumeListObject.SetActive(false);
		}

		hideSetStayDelta += Time.deltaTime;
		// After 3 seconds away from the controls they fade out. If the camera is also outside the
		// 15° cone, the branch below subtracts another 0.1, so they fade at 0.2 per frame.
		if( hideSetStayDelta >= 3) {
			pauseAndVolumeAlpha -= 0.1f;
			pauseAndVolumeAlpha = pauseAndVolumeAlpha < 0 ? 0 : pauseAndVolumeAlpha;
		}

		// Both forward vectors are unit length, so the dot product is the cosine of the angle
		// between them. For example, a dot of 0.966 is about 15°.
		float cos = Vector3.Dot(setQuad.transform.forward, mainCamera.transform.forward);
		float angle = Mathf.Acos(cos)*Mathf.Rad2Deg;
		// Inside the cone the controls fade in and the reticle is shown at once.
		if( angle < 15) {
			hideSetStayDelta = 0;
			pauseAndVolumeAlpha += 0.1f;
			pauseAndVolumeAlpha = pauseAndVolumeAlpha > 1 ? 1 : pauseAndVolumeAlpha;
			if (moveAway == true) {
				OptimizedShowReticle(true);
				moveAway = false;
			}
		} else {
			if( hideSetStayDelta > 3) {
				pauseAndVolumeAlpha -= 0.1f;
				pauseAndVolumeAlpha = pauseAndVolumeAlpha < 0 ? 0 : pauseAndVolumeAlpha;
			}

			if (moveAway == false) {
				OptimizedShowReticle(false);
				moveAway = true;
			}
		}

		if( pauseAndVolumeAlpha == 0 ) {
			aniStayDelta += Time.deltaTime;
			// Once the controls have been fully hidden for more than 2 seconds, the group is
			// placed below and in front of the origin, tilted by 60°, and then swung about the
			// vertical axis to the camera's current yaw. This is repeated every frame while the
			// controls stay hidden.
			if(aniStayDelta > 2) {
				Vector3 t_position = new Vector3(0, 0, 0);
				Vector3 t_rotationAngle = new Vector3(0, 1, 0);
				buttons.transform.position = new Vector3(0, -4, 2.5f);
				buttons.transform.rotation = Quaternion.Euler(60, 0, 0);
				buttons.transform.RotateAround(t_position, t_rotationAngle, mainCamera.transform.rotation.eulerAngles.y);
			}
		} else {
			aniStayDelta = 0;
		}

		// The pause quad's color, with its alpha replaced, is applied to both the pause quad and
		// the volume quad.
		var pauseQuadColor = pauseQuad.GetComponent<MeshRenderer>().material.color;
		pauseQuadColor.a = pauseAndVolumeAlpha;
		pauseQuad.GetComponent<MeshRenderer>().material.color = pauseQuadColor;
		volumeQuad.GetComponent<MeshRenderer> ().material.color = pauseQuadColor;
		if( pauseAndVolumeAlpha == 0 ) {
			pauseQuad.SetActive(false);
			volumeQuad.SetActive(false);
			switchDefinition.SetActive (false);
		} else {
			pauseQuad.SetActive(true);
			volumeQuad.SetActive(true);
			switchDefinition.SetActive (true);
		}
	}

	/// <summary>
	/// Animates the bars toward the gazed level. The level is applied only once the gaze has stayed
	/// on a different bar for more than 0.25 s. While the gaze is on the current level, the timer
	/// is held at 0.
	/// </summary>
	public void setVolume(string volumeLevelString) {
		int value = int.Parse(volumeLevelString);

		changeVolumeAnimation(value);

		if(volumeLevel == value) {
			hitStayDelta = 0;
		}
		else if(hitStayDelta > 0.25f) {
			volumeLevel  = value;
			playerAdapter.SetVolumeLevel(value);
		}
	}

	/// <summary>
	/// Moves each bar's fill by 4 units per second, up for bars 0..level and down for the rest.
	/// Image clamps fillAmount to the range 0..1. A level of -1 makes the first loop empty, so
	/// every bar drains.
	/// </summary>
	void changeVolumeAnimation(int level) {
		for( int i = 0; i < level + 1; i++ ) {
			GameObject volumeItemCD = (GameObject)volumeCDList[i];
			volumeItemCD.GetComponent<Image>().fillAmount = volumeItemCD.GetComponent<Image>().fillAmount + Time.deltaTime*4;
		}

		for( int i = (level + 1); i < volumeCDList.Count; i++) {
			GameObject volumeItemCD = (GameObject)volumeCDList[i];
			volumeItemCD.GetComponent<Image>().fillAmount = volumeItemCD.GetComponent<Image>().fillAmount - Time.deltaTime*4;
		}
	}
	
	void switchDefinitionAnimation(int level) {
	}

	/// <summary>
	/// Converts a 0..1 volume into a bar index and sets the bars at once, without animating. For
	/// example, 1.0 gives (16+1)/2 = 8.5, which truncates to 8, minus 1 is 7. A volume of 0.5 gives
	/// 4 - 1 = 3, and 0 gives -1, with no bar lit.
	/// </summary>
	public void changeVolumeList(string volumeLevelString) {
		volumeLevel = (int) ((float.Parse(volumeLevelString) / 0.0625f + 1.0f)/2.0f) - 1;

		for( int i = 0; i < volumeLevel + 1; i++ ) {
			GameObject volumeItemCD = (GameObject)volumeCDList[i];
			volumeItemCD.GetComponent<Image>().fillAmount = 1;
		}

		for( int i = (volumeLevel + 1); i < volumeList.Count; i++) {
			GameObject volumeItemCD = (GameObject)volumeCDList[i];
			volumeItemCD.GetComponent<Image>().fillAmount = 0;
		}
	}


	/// <summary>
	/// Asks the current Android activity for a '|'-joined string of native texture handles. Mono
	/// playback uses display3 with 3 handles and stereo uses display6 with 6. The Java wrappers are
	/// disposed right after the call.
	/// </summary>
	public void displayForAndroid(string message){
		 
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		string texString = jo.Call<string>("createUnityTextureId");
		jo.Dispose();
		jc.Dispose();
		 
		if (VRPlayerOptions.Instance().support3d == false) {
			display3(texString);
		} else {
			display6(texString);
		}
	}

	/// <summary>
	/// Each call also counts a frame for showNetworkSpeed. The six handles are the Y, U and V
	/// planes for the left eye and then for the right eye. Each eye's luma is videoLineW by
	/// videoH/2, and its chroma is half that in both dimensions.
	/// </summary>
	public void display6(string texString)
	{
		fps += 1;
		string[] texture_strings = texString.Split('|');

		if (texture_strings.Length != 6) {
			Debug.Log("Unity Error! display6");
			return;
		}

		IntPtr[] texturePointers = new IntPtr[6];
		for (int i = 0; i < texture_strings.Length; i++) {
			texturePointers[i] = (IntPtr)long.Parse(texture_strings[i]);
		}

		// A texture is created only while its field is null, so its size is fixed by the
		// dimensions known at the first frame. Later frames only point it at the new native
		// handle.
		if (_videoTextureY == null)	{
			_videoTextureY = Texture2D.CreateExternalTexture(videoLineW, videoH / 2, TextureFormat.Alpha8, false, false, texturePointers[0]);
			_videoTextureY.filterMode = FilterMode.Bilinear;
			_videoTextureY.wrapMode = TextureWrapMode.Clamp;
		}

		if (_videoTextureU == null) {
			_videoTextureU = Texture2D.CreateExternalTexture(videoLineW / 2, videoH / 4, TextureFormat.Alpha8, false, false, texturePointers[1]);
			_videoTextureU.filterMode = FilterMode.Bilinear;
			_videoTextureU.wrapMode = TextureWrapMode.Clamp;
		}

		if (_videoTextureV == null) {
			_videoTextureV = Texture2D.CreateExternalTexture(videoLineW / 2, videoH / 4, TextureFormat.Alpha8, false, false, texturePointers[2]);
			_videoTextureV.filterMode = FilterMode.Bilinear;
			_videoTextureV.wrapMode = TextureWrapMode.Clamp;
		}


		if (_videoTextureRY == null) {
			_videoTextureRY = Texture2D.CreateExternalTexture(videoLineW, videoH / 2, TextureFormat.Alpha8, false, false, texturePointers[3]);
			_videoTextureRY.filterMode = FilterMode.Bilinear;
			_videoTextureRY.wrapMode = TextureWrapMode.Clamp;
		}

		if (_videoTextureRU == null) {
			_videoTextureRU = Texture2D.CreateExternalTexture(videoLineW / 2, videoH / 4, TextureFormat.Alpha8, false, false, texturePointers[4]);
			_videoTextureRU.filterMode = FilterMode.Bilinear;
			_videoTextureRU.wrapMode = TextureWrapMode.Clamp;
		}

		if (_videoTextureRV == null) {
			_videoTextureRV = Texture2D.CreateExternalTexture(videoLineW / 2, videoH / 4, TextureFormat.Alpha8, false, false, texturePointers[5]);
			_videoTextureRV.filterMode = FilterMode.Bilinear;
			_videoTextureRV.wrapMode = TextureWrapMode.Clamp;
		}

		_videoTextureY.UpdateExternalTexture(texturePointers[0]);
		_videoTextureU.UpdateExternalTexture(texturePointers[1]);
		_videoTextureV.UpdateExternalTexture(texturePointers[2]);
		_videoTextureRY.UpdateExternalTexture(texturePointers[3]);
		_videoTextureRU.UpdateExternalTexture(texturePointers[4]);
		_videoTextureRV.UpdateExternalTexture(texturePointers[5]);

		Call_LoadCube6(_videoTextureY, _videoTextureU, _videoTextureV, _videoTextureRY, _videoTextureRU, _videoTextureRV);
	}

	/// <summary>
	/// Both eyes get the same rim wrapping, using half the frame height.
	/// </summary>
	void Call_LoadCube6( Texture2D texY, Texture2D texU, Texture2D texV, Texture2D texRY, Texture2D texRU, Texture2D texRV )
	{
		leftModel.SetTextures(texY, texU, texV);
		leftModel.SetRimWrapping(videoW, videoH / 2, videoLineW, videoEdgeSize);
			
		rightModel.SetTextures(texRY, texRU, texRV);
		rightModel.SetRimWrapping(videoW, videoH / 2, videoLineW, videoEdgeSize);
	}

	/// <summary>
	/// The mono version of display6. It takes three handles, and luma uses the full videoH. The
	/// chroma planes use point filtering instead of bilinear.
	/// </summary>
	public void display3(string texString)
	{
		fps++;
		string[] texture_strings = texString.Split('|');

		IntPtr tex0 = (IntPtr)(long.Parse(texture_strings[0]));
		IntPtr tex1 = (IntPtr)(long.Parse(texture_strings[1]));
		IntPtr tex2 = (IntPtr)(long.Parse(texture_strings[2]));

		if (_videoTextureY == null)	{
			_videoTextureY = Texture2D.CreateExternalTexture(videoLineW, videoH, TextureFormat.Alpha8, false, false, tex0);
			_videoTextureY.filterMode = FilterMode.Bilinear;
			_videoTextureY.wrapMode = TextureWrapMode.Clamp;
		}

		if (_videoTextureU == null) {
			_videoTextureU = Texture2D.CreateExternalTexture(videoLineW / 2, videoH / 2, TextureFormat.Alpha8, false, false, tex1);
			_videoTextureU.filterMode = FilterMode.Point;
			_videoTextureU.wrapMode = TextureWrapMode.Clamp;
		}

		if (_videoTextureV == null) {
			_videoTextureV = Texture2D.CreateExternalTexture(videoLineW / 2, videoH / 2, TextureFormat.Alpha8, false, false, tex2);
			_videoTextureV.filterMode = FilterMode.Point;
			_videoTextureV.wrapMode = TextureWrapMode.Clamp;
		}
		
		_videoTextureY.UpdateExternalTexture (tex0);
		_videoTextureU.UpdateExternalTexture (tex1);
		_videoTextureV.UpdateExternalTexture (tex2);

		Call_LoadCube3(_videoTextureY, _videoTextureU, _videoTextureV);
	}

	void Call_LoadCube3( Texture2D texY, Texture2D texU, Texture2D texV )
	{
		leftModel.SetTextures(texY, texU, texV);
		leftModel.SetRimWrapping(videoW, videoH, videoLineW, videoEdgeSize);
	}

	/// <summary>
	/// Expects "W-H-lineW-edge-def" separated by '-'. For example, "1920-1080-2048-8-hd" sets the
	/// four sizes and marks high definition. A new stream's geometry also resets the view to side
	/// "0005", hides loading, and re-enables definition switching and the loading spinner.
	/// </summary>
	public void setVideoWidthAndHeight(string widthAndHeight)
	{
		string[] items = widthAndHeight.Split ('-');

		videoW = int.Parse (items [0]);
		videoH = int.Parse (items [1]);
		videoLineW = int.Parse (items [2]);
		videoEdgeSize = int.Parse (items [3]);

		switchStream = "0005";
		rotationCubeWithSideName2("0005");
		dismissLoading();
		isSwitchDefinition = false;
		playEof = false;

		if (items [4] == "hd") {
			highDefinition = true;
		} else {
			highDefinition = false;
		}

		// The button shows the definition the viewer would switch to: the SD image while playing
		// HD, and the HD image otherwise.
		if (highDefinition == true) {
			switchDefinition.GetComponent<MeshRenderer> ().material.mainTexture = sdBG;
		} else {
			switchDefinition.GetComponent<MeshRenderer> ().material.mainTexture = hdBG;
		}

		leftModel.SetMaterialYUV(true);
		rightModel.SetMaterialYUV(false);
	}

	public void onBack(string message){
		leftModel.SetMaterialBlack();
		rightModel.SetMaterialBlack();
	}

	/// <summary>
	/// The adapter is called only when the name differs from the stream last requested.
	/// </summary>
	private void switchStreamWithName(string streamName)
	{
		if(switchStream.Equals(streamName) == false)
		{
			playerAdapter.switchStreamWithName(streamName);
			switchStream = streamName;
		}
	}

	/// <summary>
	/// Maps the camera's yaw to a horizontal side, in steps of the given angle, with side 0
	/// centered on yaw 0. With 45° steps, yaw 100 misses [22.5, 67.5), moves to side 2 and falls in
	/// [67.5, 112.5). The ID is horizontalSide*100 + verticalSide, for example 205. A switch is
	/// sent only after the same ID has been seen for longer than expectedStayDelta and differs from
	/// the last ID sent.
	/// </summary>
	private void sphereSwitchWithAngles(float angles)
	{
		switchAngles = angles;
		float cameraAnglesX = mainCamera.transform.eulerAngles.x;
		float cameraAnglesY = mainCamera.transform.eulerAngles.y;
		
		double startAngle = (angles/2); // ( = 22.5 )
		double startAngle2 = startAngle;
		int cubeCenterIndex = (int) (90/angles); // ( = 2 )
		int horizontalSide = 1;
		int verticalSide = 1;
		
		// This loop also ends only on a break. A yaw on a step edge, such as 22.5 with angles 45,
		// belongs to the side that starts there.
		while ( true ) {
			if( cameraAnglesY >= 360 - startAngle || cameraAnglesY < startAngle) {
				horizontalSide = 0;
				verticalSide = caculateVerticalSide(angles, cameraAnglesX);
				break;
			}
			
			if( startAngle2 <= cameraAnglesY && cameraAnglesY < startAngle2 + angles ) {
				verticalSide = caculateVerticalSide(angles, cameraAnglesX);
				break;
			}
			horizontalSide++;
			startAngle2 += angles;
		}
		
		verticalSide = verticalSide + 5 - cubeCenterIndex;
		// The final vertical index depends only on pitch: 6 for 45..90, 4 for 270..315, and 5
		// otherwise. The value computed above is replaced here.
		if(cameraAnglesX > 45 && cameraAnglesX < 90) {
			verticalSide = 6;
		} else if(cameraAnglesX > 270 && cameraAnglesX < 315) {
			verticalSide = 4;
		}else {
			verticalSide = 5;
		}
		
		curTestStreamID = horizontalSide*100+verticalSide;
		
		// A new candidate restarts the stay timer. The timer only grows in the else branch, so the
		// first frame of a new ID adds nothing.
		if(curTestStreamID != lastTestStreamID) {
			lastTestStreamID = curTestStreamID;
			curTestStayDelta = 0;
		} else if(curTestStayDelta > expectedStayDelta && curTestStreamID != lastSwitchStreamID) {
			lastSwitchStreamID = curTestStreamID;
			lastTestStreamID = curTestStreamID;
			curTestStayDelta = 0;
			int streamID1 = transformStreamID(curTestStreamID);
			// IDs are zero-padded to four digits, so 205 becomes "0205".
			string streamString = string.Format("{0:D4}", streamID1);

			switchStreamWithName(streamString);
		} else {
			curTestStayDelta += Time.deltaTime;
		}
	}

	/// <summary>
	/// Splits the ID into its horizontal and vertical parts and clamps vertical to 4, 5 or 6. With
	/// 6 streams, 4 and 6 become the bare IDs 4 and 6, and a middle side is doubled to count in 45°
	/// steps, so side 1 becomes 205. With 12 streams, a non-middle side keeps only the parity of
	/// its horizontal index, so 304 becomes 104 and 204 becomes 4. Any other count logs and returns
	/// 5.
	/// </summary>
	private int transformStreamID(int streamID) {
		int resultSID = streamID;
		int hSide = streamID / 100;
		int vSide = streamID % 100;
		if( vSide < 5) {
			vSide = 4;
		} else if( vSide > 5) {
			vSide = 6;
		}
		if(mSwitchStreamCount == 6) {
			if( vSide == 4 || vSide == 6) {
				resultSID = vSide;
			} else {
				resultSID = (hSide * 2)*100 + vSide;
			}
		} else if(mSwitchStreamCount == 12) {
			if(vSide != 5) {
				// check even & odd
				bool isOdd = (hSide & 1) == 1 ? true : false;
				if( isOdd == true ) {
					hSide = 1;

				} else {
					hSide = 0;
				}
			}
			resultSID = hSide*100 + vSide;
		} else {
			Debug.Log("!!~ Unity : transformStreamID : Illegal streamID : "+streamID);
			return 5;
		}

		return resultSID;
	}

	/// <summary>
	/// Rotates the projection models to face a four-digit side name. The work is skipped when the
	/// name is unchanged, but the name is always recorded. The right model moves only for 3D
	/// content. The transforms are reset first, so the two rotations do not add onto an earlier
	/// side.
	/// </summary>
	private void rotationCubeWithSideName2(string sideName)
	{
		if(rotationSide.Equals(sideName) == false)
		{
			// Left Model
			leftModel.gameObject.transform.position = new Vector3(0, 0, 0);
			leftModel.gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
			if (VRPlayerOptions.Instance().support3d == true) {
				rightModel.gameObject.transform.position = new Vector3(0, 0, 0);
				rightModel.gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
			}

			// Common 
			Vector3 point = new Vector3(0, 0, 0);
			
			int horzindex = int.Parse(sideName) / 100;
			int vertIndex = int.Parse(sideName)%100;
			
			// Yaw is 45° for each horizontal step, and pitch is 45° for each vertical step away
			// from 5. Sides 4 and 6 use ±90° pitch instead, with yaw 0 for an even horizontal
			// index and 45 for an odd one. For example, "0304" gives a pitch of -90 and a yaw of
			// 45.
			double degree1 = horzindex * 45;
			double degree2 = (vertIndex - 5) * 45;
			
			var axisX = new Vector3(1, 0, 0);
			var axisY = new Vector3(0, 1, 0);
			if(vertIndex == 4) {
				degree2 = -90;
				if(horzindex % 2 == 0) {
					degree1 = 0;
				}else {
					degree1 = 45;
				}
				
			}else if(vertIndex == 6) {
				degree2 = 90;
				if(horzindex % 2 == 0) {
					degree1 = 0;
				}else {
					degree1 = 45;
				}
			}
			
			// The pitch about X is applied before the yaw about Y, both around the origin.
			leftModel.gameObject.transform.RotateAround(point, axisX, (float)degree2);
			leftModel.gameObject.transform.RotateAround(point, axisY, (float)degree1);

			if (VRPlayerOptions.Instance().support3d == true) {
				rightModel.gameObject.transform.RotateAround(point, axisX, (float)degree2);
				rightModel.gameObject.transform.RotateAround(point, axisY, (float)degree1);
			}
		}
		rotationSide = sideName;
	}

	/// <summary>
	/// Returns the pitch step index. A pitch just below the horizon band starting at 270 gives 0.
	/// Near 0/360 it gives cubeCenterIndex/2, and just below 90 it gives cubeCenterIndex. Any other
	/// pitch is found by stepping from 270+start in steps of the given angle, wrapping past 360.
	/// With 45° steps, pitch 10 gives 2, pitch 300 gives 1, and pitch 50 steps twice to the wrapped
	/// range [22.5, 67.5) and gives 3.
	/// </summary>
	private int caculateVerticalSide(float angles, float cameraAnglesX)
	{
		double startAngle = (angles / 2); // ( = 22.5 )
		double lastStartAngle = 270 + startAngle; // ( = 292.5 )
		int cubeCenterIndex = (int) (180/angles);
		int ccSideIndex = 1;
		
		// The loop only ends on a break. A pitch on a step boundary belongs to the step that starts
		// there.
		while ( true ) {
			if( cameraAnglesX >= 270 && cameraAnglesX < 270 + startAngle) {
				ccSideIndex = 0;
				break;
			}
			
			if( cameraAnglesX > 360 - startAngle || cameraAnglesX < startAngle ) {
				ccSideIndex = cubeCenterIndex/2;
				break;
			}
			
			if( cameraAnglesX > 90 - startAngle && cameraAnglesX < 90 ) {
				ccSideIndex = cubeCenterIndex;
				break;
			}
			
			if( lastStartAngle <= cameraAnglesX && cameraAnglesX < lastStartAngle + angles) {
				break;
			}
			ccSideIndex++;
			lastStartAngle += angles;
			if(lastStartAngle >= 360) {
				lastStartAngle -= 360;
			}
		}
		
		return ccSideIndex;
	}

	/// <summary>
	/// Passes straight through to the VR controller.
	/// </summary>
	public void ToggleGesture() {
		vrController.ToggleGesture ();
	}

	public void ToggleVRMode () {
		vrController.ToggleVRMode ();
	}

	/// <summary>
	/// Adds the video to play list.
	/// </summary>
	/// <returns><c>true</c>, if video to play list was added, <c>false</c> otherwise.</returns>
	/// <param name="videoInfo">VideoURL|IsVideoLive|Is3D|WrappingSize.</param>
	public bool AddVideoToPlayList(string videoInfo) {

		// An empty or all-space entry is rejected without a tip.
		if (videoInfo.Trim ().Equals (string.Empty)) {
			return false;
		}

		string[] items = videoInfo.Split ('|');

		string tag = "????";
		string url = "????";
		int isVideoLive = 0;
		int isVideoVR3D = 0;
		int wrappingSize = 999;
		bool isValidParamsList = true;
		// Four fields mean "url|live|3d|wrap", and the url doubles as the tag. The tag is put in
		// front so that every stored entry has the five-field form "tag|url|live|3d|wrap" that
		// Play reads. With five or more fields, the first is the tag, and any fields after the
		// fifth are stored but ignored.
		if (items.Length == 4) {
			tag = items [0];
			url = items [0];
			isValidParamsList = int.TryParse (items [1], out isVideoLive);
			isValidParamsList = int.TryParse (items [2], out isVideoVR3D) && isValidParamsList;
			isValidParamsList = int.TryParse (items [3], out wrappingSize) && isValidParamsList;
			if ( isValidParamsList == false) {
				PopTips ("参数列表中有非数字参数 : "+videoInfo);
				return isValidParamsList;
			}
			videoInfo = tag + "|" + videoInfo;
		} else if (items.Length >= 5) {
			tag = items [0];
			url = items [1];
			isValidParamsList = int.TryParse (items [2], out isVideoLive);
			isValidParamsList = int.TryParse (items [3], out isVideoVR3D) && isValidParamsList;
			isValidParamsList = int.TryParse (items [4], out wrappingSize) && isValidParamsList;
			if ( isValidParamsList == false) {
				PopTips ("参数列表中有非数字参数 : "+videoInfo);
				return isValidParamsList;
			}
		} else {
			PopTips("非法参数列表长度 : "+items.Length);
			return false;
		}

		// A new tag is appended to "$VideoNameList" and to the dropdown. An existing tag only has
		// its stored value overwritten. A tag is already listed only where a whole name matches it.
		string value = PlayerPrefs.GetString (tag, string.Empty);
		if (value.Equals (string.Empty)) {
			string videoNameList = PlayerPrefs.GetString ("$VideoNameList", string.Empty);
			bool isExist = Array.IndexOf (videoNameList.Split ('|'), tag) >= 0;
			if (videoNameList.Equals (string.Empty)) {
				videoNameList = tag;
			} else {
				videoNameList = videoNameList + '|' + tag;
			}
			PlayerPrefs.SetString (tag, videoInfo);
			PlayerPrefs.SetString ("$VideoNameList", videoNameList);

			if (isExist == false) {
				Dropdown.OptionData optionData = new Dropdown.OptionData ();
				optionData.text = tag;
				videoDropdown.options.Add (optionData);
			}
		} else {
			PlayerPrefs.SetString (tag, videoInfo);
		}

		return true;
	}

	/// <summary>
	/// Rebuilds the dropdown in the saved order. An empty saved list leaves the dropdown cleared
	/// and playVideoNameList unchanged.
	/// </summary>
	public void UpdateVideoList() {
		videoDropdown.ClearOptions ();

		string videoNameList = PlayerPrefs.GetString ("$VideoNameList", string.Empty);
		if (videoNameList.Trim ().Equals (string.Empty)) {
			return;
		}
		string[] items = videoNameList.Split ('|');
		int length = items.Length;
		for (int i = 0; i < length; i++) {
			Dropdown.OptionData optionData = new Dropdown.OptionData ();
			optionData.text = items[i];
			videoDropdown.options.Add (optionData);
		}
		playVideoNameList = PlayerPrefs.GetString ("$VideoNameList", string.Empty);
	}

	/// <summary>
	/// Looks up the stored entry by tag. An unknown tag does nothing. Flags are converted with
	/// Convert.ToBoolean, so any nonzero value counts as true. The parsed values are kept in fields
	/// before playback starts.
	/// </summary>
	public void Play(string videoName) {
		string value = PlayerPrefs.GetString (videoName, string.Empty);
		if (value.Equals (string.Empty)) {
			return;
		}

		string[] values = value.Split ('|');
		string playUrl = values[1];
		bool playIsLive = Convert.ToBoolean(int.Parse(values[2]));
		bool playIs3D = Convert.ToBoolean(int.Parse(values[3]));
		int playWrappingSize = int.Parse(values[4]);

		this.playUrl = playUrl;
		this.playIs3D = playIs3D;
		this.playIsLive = playIsLive;
		this.playWrappingSize = playWrappingSize;

		playerAdapter.Play (playUrl, playIsLive, playIs3D, playWrappingSize);
	}

	/// <summary>
	/// Plain text without '|' is played as a 2D, non-live URL with wrapping 16. In mode 4 or higher
	/// it is also saved as "text|text|0|0|16" and played only if the save succeeds. Text with '|'
	/// is only saved, not played.
	/// </summary>
	public void OnVideoInputSubmit() {
		if (inputContent.text.Trim ().Equals (string.Empty)) {
			return;
		}

		string[] items = inputContent.text.Split ('|');
		if (items.Length == 1) {
			if(items[0].Trim().Equals(string.Empty)) {
				return;
			}
			if( mUIMode >= 4 ) {
				string videoInfo = inputContent.text+"|"+inputContent.text+"|0|0|16";
				bool result = AddVideoToPlayList ( videoInfo );
				if(result == true) {
					playerAdapter.Play (inputContent.text, false, false, 16);
					PopTips("播放流媒体："+inputContent.text);
				}
			} else {
				playerAdapter.Play (inputContent.text, false, false, 16);
			}
		} else {
			AddVideoToPlayList (inputContent.text);
		}
	}

	/// <summary>
	/// PlayerPrefs.DeleteAll removes every stored key, not just the video entries.
	/// </summary>
	public void ClearVideoList() {
		PlayerPrefs.DeleteAll ();
		videoDropdown.ClearOptions ();
	}

	/// <summary>
	/// Removes the selected entry and its stored key, then rebuilds "$VideoNameList" from the
	/// remaining options in order. Selection moves to the previous item, with a floor of 0. For
	/// example, deleting index 2 selects index 1. The caption is cleared when no options remain.
	/// </summary>
	public void OnDeleteCurrentFromVideoList() {
		if (videoDropdown.value >= videoDropdown.options.Count) {
			return;
		}

		PlayerPrefs.DeleteKey (videoDropdown.options [videoDropdown.value].text);
		videoDropdown.options.RemoveAt (videoDropdown.value);
		
		string videoNameListString = string.Empty;
		if (videoDropdown.options.Count > 0) {
			videoNameListString = videoDropdown.options [0].text;
			for (int i = 1; i < videoDropdown.options.Count; i++) {
				videoNameListString = videoNameListString + "|" + videoDropdown.options [i].text;
			}
		}
		PlayerPrefs.SetString ("$VideoNameList", videoNameListString);
		
		videoDropdown.captionText.text = string.Empty;
		videoDropdown.value = Math.Max (videoDropdown.value - 1, 0);
		if (videoDropdown.value >= videoDropdown.options.Count) {
			videoDropdown.captionText.text = string.Empty;
		} else {
			videoDropdown.captionText.text = videoDropdown.options [videoDropdown.value].text;
		}
	}

	/// <summary>
	/// Raises the video list item selected event.
	/// </summary>
	/// <param name="data">Data.</param>
	public void OnVideoListItemSelected(BaseEventData data) {
		// The visible label of the selected item is used as the tag passed to Play.
		Text selecteItemText = data.selectedObject.GetComponentInChildren<Text>();
		if (selecteItemText.text != null) {
			Play (selecteItemText.text);
		}
	}

	/// <summary>
	/// Tips appear only in UI mode 4 or higher and hide after 2 seconds. Each call schedules its
	/// own HideTips.
	/// </summary>
	public void PopTips(string text) {
		if( mUIMode < 4 ) {
			return;
		}
		tips.SetActive (true);
		tips.GetComponentInChildren<Text> ().text = text;
		Invoke ("HideTips", 2.0f);
	}

	/// <summary>
	/// Shows the reticle at once, or hides it after a delay.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	private void OptimizedShowReticle( bool enable ) {
		// Showing cancels any pending hide, so looking back within 5 seconds keeps the reticle
		// visible without flicker.
		if (enable == true) {
			CancelInvoke ("HideReticle");
			reticle.Show (true);
		} else {
			Invoke ("HideReticle", 5.0f);
		}
	}

	private void HideReticle() {
		reticle.Show (false);
	}

	private void HideTips() {
		tips.SetActive (false);
	}

	/// <summary>
	/// Fills at most six buttons, innerMenuBtns.Length-1, with saved names in list order. Does
	/// nothing if the list is empty.
	/// </summary>
	private void UpdateInnerVideoList() {
		string videoNameList = PlayerPrefs.GetString ("$VideoNameList", string.Empty);
		if (videoNameList.Trim ().Equals (string.Empty)) {
			return;
		}

		string[] items = videoNameList.Split ('|');
		int length = items.Length;
		for (int i = 0; i < System.Math.Min(innerMenuBtns.Length-1, length); i++) {
			innerMenuBtns[i].GetComponentInChildren<Text>().text = items[i];
		}
	}

	public void OnClickInnerMenuButton0 () {
		OnClickInnerMenuByIndex(0);
	}

	public void OnClickInnerMenuButton1 () {
		OnClickInnerMenuByIndex(1);
	}

	public void OnClickInnerMenuButton2 () {
		OnClickInnerMenuByIndex(2);
	}

	public void OnClickInnerMenuButton3 () {
		OnClickInnerMenuByIndex(3);
	}

	public void OnClickInnerMenuButton4 () {
		OnClickInnerMenuByIndex(4);
	}

	public void OnClickInnerMenuButton5 () {
		OnClickInnerMenuByIndex(5);
	}

	/// <summary>
	/// OVRInput.Get reports a held button, so each frame it is held acts again. Holding Up or Down
	/// moves the selection one step per frame. Button Two opens the menu with the last button
	/// selected. Up and Down wrap modulo 7, so Up from 0 goes to 6.
	/// </summary>
	public void OVRInputProcess () {
		if (innerMenuPanel.activeSelf == false) {
			if (OVRInput.Get (OVRInput.Button.Two)) {
				ShowInnerMenu (true);

				mInnerMenuSelectedIndex = innerMenuBtns.Length - 1;
				innerMenuBtns [mInnerMenuSelectedIndex].GetComponentInChildren<Button> ().Select ();
			}
		} else {
			if (OVRInput.Get (OVRInput.Button.One)) {
				if ( mInnerMenuSelectedIndex >= 0 && mInnerMenuSelectedIndex < innerMenuBtns.Length ) {
					OnClickInnerMenuByIndex(mInnerMenuSelectedIndex);
				}
			} else if (OVRInput.Get(OVRInput.Button.Up)) {
				mInnerMenuSelectedIndex = (mInnerMenuSelectedIndex-1+innerMenuBtns.Length)%innerMenuBtns.Length;
				innerMenuBtns[mInnerMenuSelectedIndex].GetComponentInChildren<Button>().Select();
			} else if (OVRInput.Get(OVRInput.Button.Down)) {
				mInnerMenuSelectedIndex = (mInnerMenuSelectedIndex+1)%innerMenuBtns.Length;
				innerMenuBtns[mInnerMenuSelectedIndex].GetComponentInChildren<Button>().Select();
			}
		}
	}

	public void ShowInnerMenu(bool isShow) {
		innerMenuPanel.SetActive (isShow);
	}

	public void ToggleShowInnerMenu() {
		innerMenuPanel.SetActive (!innerMenuPanel.activeSelf);
	}

	/// <summary>
	/// Buttons whose label is "?" or blank do nothing. Any other label hides the menu and plays the
	/// saved entry with that name.
	/// </summary>
	public void OnClickInnerMenuByIndex(int index) {
		string innerMenuText = innerMenuBtns[index].GetComponentInChildren<Text>().text;
		if(index >= innerMenuBtns.Length) {
			HideInnerMenu();
		}
		
		if (innerMenuText.Trim ().Equals ("?") || innerMenuText.Trim ().Equals (string.Empty)) {
			return;
		}
		HideInnerMenu ();
		Play (innerMenuText);
	}
		
	public void HideInnerMenu() {
		ShowInnerMenu (false);
	}
	
	/// <summary>
	/// True only for style 1.
	/// </summary>
	public bool IsGVR() {
		return mVRStyle == 1 ? true : false;
	}
	
	private static PlayerEntrance _instance;

	private string streamEditString;
}
