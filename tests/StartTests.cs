/*
 * Starts the VR player on different platforms and checks the active rig, which UI is visible, the
 * camera layers, and the native calls that each platform adapter logs. The Android and Gear VR
 * tests run in this process through the disposable Player. The iOS test runs the program as a
 * child process and feeds it commands on standard input.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests {
	[Fact]
	public void AndroidStartWithCardboardRig () {
		using Player p = new Player ();
		Assert.True (Player.Find ("GVRObject").activeSelf);
		Assert.False (Player.Find ("OVRObject").activeSelf);
		Assert.True (GvrViewer.Instance.VRModeEnabled);
		Assert.True (Player.Find ("VRModeButton/PanoramaImage").activeSelf);
		Assert.False (Player.Find ("VRModeButton/VRImage").activeSelf);
		foreach (string hidden in new[] { "VideoDropdown", "InputContent", "DeleteButton", "Tips", "LoadText", "NetText", "VolumeListObject", "Set" })
			Assert.False (Player.Find (hidden).activeSelf, hidden);
		// Comparing strings lets Vector3's rounded formatting absorb float noise; y = 1080 - 80 *
		// 0.9375 * 1.5 = 967.5.
		Assert.Equal (new Vector3 (960, 1080 - 80 * 0.9375f * 1.5f, 0).ToString (), Player.Find ("VideoDropdown").transform.position.ToString ());
		// Each native call must be logged exactly once, so a repeated init or prepare fails.
		Assert.Equal (1, p.Count ("android: VRPlayerInit(vrplayer, displayForAndroid)"));
		Assert.Equal (1, p.Count ("android: VRPlayerPrepareToPlay()"));
		Assert.IsType<Adapter_Android> (Player.Entrance.playerAdapter);
		foreach (string face in Player.Faces ("LeftModel").Concat (Player.Faces ("RightModel")))
			Assert.Equal ("blackBg", Player.Material (face).mainTexture.name);
		// The left eye sees layers 8 and 5 (mask 288) and the right eye layers 9 and 5 (mask 544).
		Assert.Equal (1 << 8 | 1 << 5, Player.Get<Camera> ("Main Camera Left").cullingMask);
		Assert.Equal (1 << 9 | 1 << 5, Player.Get<Camera> ("Main Camera Right").cullingMask);
	}

	[Fact]
	public void IosStartSendsEveryCommandToTheIosPlayer () {
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", "example.dll ios") {
			WorkingDirectory = AppContext.BaseDirectory,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		using Process host = Process.Start (start);
		// Closing stdin ends the command script, and the output is read to its end before
		// WaitForExit so that a full pipe cannot block the child.
		host.StandardInput.Write ("frames 1\npress back\nframes 1\nsend vrplayer SetUIMode 1\nclick 960 150\nframes 1\n");
		host.StandardInput.Close ();
		// Trailing whitespace, such as carriage returns, is trimmed and blank lines are dropped,
		// so the exact-sequence check below fails on any extra output line.
		string[] lines = host.StandardOutput.ReadToEnd ().Split ('\n').Select (l => l.TrimEnd ()).Where (l => l != "").ToArray ();
		host.WaitForExit ();
		Assert.Equal (new[] { "ios: VRPlayerInit(vrplayer, display3)", "ios: VRPlayerPrepareToPlay()", "ios: VRPlayerBack()", "ios: VRPlayerPlay(2)" }, lines);
	}

	[Fact]
	public void GearVRStartLabelsTheInnerMenuFromTheSavedList () {
		using Player p = new Player (2, Player.Saved ("one|u1|0|0|16", "two|u2|0|1|16"));
		Assert.True (Player.Find ("OVRObject").activeSelf);
		Assert.False (Player.Find ("GVRObject").activeSelf);
		Assert.False (Player.Find ("VRModeButton").activeSelf);
		Assert.False (Player.Find ("InnerMenuPanel").activeSelf);
		// Each label is the first field of a saved entry, taken in order, and the rest of the
		// seven buttons show "?".
		Assert.Equal (new[] { "one", "two", "?", "?", "?", "?", "?" }, Enumerable.Range (0, 7).Select (i => Player.Get<Text> ("InnerMenuButton" + i + "/Text").text));
		Assert.False (Player.Entrance.IsGVR ());
		Assert.Equal (1 << 8 | 1 << 5, Player.Get<Camera> ("LeftEyeAnchor").cullingMask);
	}
}
