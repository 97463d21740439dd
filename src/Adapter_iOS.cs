/*
 * Implements IPlayerAdapter for iOS by forwarding each call to a native function of the same role,
 * with no state kept on the C# side. Start and Update are empty, so all behavior happens in the
 * native layer. Init must run before the other calls make sense, and only SetVolumeLevel
 * transforms its argument before passing it on.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class Adapter_iOS : IPlayerAdapter {
	
	/// <summary>
	/// The "__Internal" library name binds these externs to functions linked into the app's own
	/// binary rather than to a separate library.
	/// </summary>
	[DllImport ("__Internal", EntryPoint="VRPlayerInit")]
	extern static private void VRPlayerInit(string go_name, string func_name);
	[DllImport ("__Internal", EntryPoint="VRPlayerDestroy")]
	extern static private void VRPlayerDestroy();
	[DllImport ("__Internal", EntryPoint="VRPlayerSwitchStream")]
	extern static private void VRPlayerSwitchStream(string streamName);
	
	/*others*/
	[DllImport ("__Internal", EntryPoint="VRPlayerPrepareToPlay")]
	extern static private void VRPlayerPrepareToPlay();
	
	[DllImport ("__Internal", EntryPoint="VRPlayerReload")]
	extern static private void VRPlayerReload();
	
	[DllImport ("__Internal", EntryPoint="VRPlayerShutdown")]
	extern static private void VRPlayerShutdown();
	
	[DllImport ("__Internal", EntryPoint="VRPlayerBack")]
	extern static private void VRPlayerBack();
	
	[DllImport ("__Internal", EntryPoint="VRPlayerPause")]
	extern static private void VRPlayerPause();
	
	[DllImport ("__Internal", EntryPoint="VRPlayerPlus")]
	extern static private void VRPlayerPlus();
	
	[DllImport ("__Internal", EntryPoint="VRPlayerMinus")]
	extern static private void VRPlayerMinus();
	
	[DllImport ("__Internal", EntryPoint="VRPlayerSetVolume")]
	extern static private void VRPlayerSetVolume(float volume);
	
	[DllImport ("__Internal", EntryPoint="VRPlayerPlay")]
	extern static private void VRPlayerPlay(int number);
	
	[DllImport ("__Internal", EntryPoint="VRPlayerPlayVideo")]
	extern static private void VRPlayerPlayVideo(string path, bool isLive, bool is3D, int wrappingSize);
	
	[DllImport ("__Internal", EntryPoint="VRPlayerSwitchDefination")]
	extern static private void VRPlayerSwitchDefination(string defination);

	public Adapter_iOS () {
		
	}
	
	public void Start () {
		
	}
	
	
	public void Update () {
	}
	
	/// <summary>
	/// Always passes the same two fixed strings as go_name and func_name, then asks the native side
	/// to prepare playback.
	/// </summary>
	public void Init () {
		VRPlayerInit("vrplayer", "display3");
		VRPlayerPrepareToPlay();
	}
	
	public void switchStreamWithName(string streamName) {
		VRPlayerSwitchStream(streamName);
	}
	
	public void Reload () {
		VRPlayerReload();
	}
	
	public void Shutdown () {
		VRPlayerShutdown();
	}
	
	public void Back () {
		VRPlayerBack();
	}
	
	public void Pause () {
		VRPlayerPause();
	}
	
	public void Plus () {
		VRPlayerPlus();
	}
	
	public void Minus () {
		VRPlayerMinus();
	}
	
	/// <summary>
	/// Maps an integer level onto a float in steps of 1/8: level 0 gives 0.125, level 7 gives 1.0,
	/// and level -1 gives 0. Nothing clamps the result, so level 8 sends 1.125.
	/// </summary>
	public void SetVolumeLevel (int level) {
		float factor = (level + 1) * 0.125f;
		VRPlayerSetVolume(factor);
	}
	
	/// <summary>
	/// The number is passed to VRPlayerPlay unchanged.
	/// </summary>
	public void ReloadPlay (int n) {
		VRPlayerPlay(n);
	}
	
	public void SwitchDefination (string defination) {
		VRPlayerSwitchDefination(defination);
	}
	
	public void Play (string path, bool isLive, bool is3D, int wrappingSize) {
		VRPlayerPlayVideo(path, isLive, is3D, wrappingSize);
	}
}
