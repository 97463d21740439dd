using UnityEngine;

/// <summary>
/// Each public method forwards one player command to the native Android player activity without
/// checking state.
/// </summary>
public class Adapter_Android : IPlayerAdapter {

	/// <summary>
	/// The activity that Unity runs in holds the native player and takes the same commands, by name,
	/// as the iOS entry points.
	/// </summary>
	AndroidJavaObject activity;

	public Adapter_Android () {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jc.Dispose();
	}
	
	public void Start () {
		
	}
	
	
	public void Update () {
	}
	
	public void Init () {
		// The activity hands each frame's textures to the GameObject and method named here.
		activity.Call("VRPlayerInit", "vrplayer", "displayForAndroid");
		activity.Call("VRPlayerPrepareToPlay");
	}
	
	public void switchStreamWithName(string streamName) {
		activity.Call("VRPlayerSwitchStream", streamName);
	}
	
	public void Reload () {
		activity.Call("VRPlayerReload");
	}
	
	public void Shutdown () {
		activity.Call("VRPlayerShutdown");
	}
	
	public void Back () {
		activity.Call("VRPlayerBack");
	}
	
	public void Pause () {
		activity.Call("VRPlayerPause");
	}
	
	public void Plus () {
		activity.Call("VRPlayerPlus");
	}
	
	public void Minus () {
		activity.Call("VRPlayerMinus");
	}
	
	public void SetVolumeLevel (int level) {
		// Maps level to (level + 1) / 8, as on iOS.
		float factor = (level + 1) * 0.125f;
		activity.Call("VRPlayerSetVolume", factor);
	}
	
	public void ReloadPlay (int n) {
		activity.Call("VRPlayerPlay", n);
	}
	
	public void SwitchDefination (string defination) {
		activity.Call("VRPlayerSwitchDefination", defination);
	}
	
	public void Play (string path, bool isLive, bool is3D, int wrappingSize) {
		activity.Call("VRPlayerPlayVideo", path, isLive, is3D, wrappingSize);
	}
}
