/*
 * Checks gaze control: holding the head on a direction or on a control for long enough picks a
 * stream, toggles pause, opens the volume list and sets a level, or switches the definition, and
 * the controls fade and follow the head. "look" aims by yaw and pitch or at a named object, and
 * "frames n" runs n frames, so every dwell is counted in frames. Native calls are read back as
 * "android: " lines of the output.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GazeTests {
	/// <summary>
	/// Counts every stream switch printed, whatever stream it names.
	/// </summary>
	static int Switches (Player p) { return p.Lines ("android: VRPlayerSwitchStream").Length; }
	static float Fill (string path) { return Player.Get<Image> (path).fillAmount; }

	[Theory]
	[InlineData (12, "100 0", "0205")]
	[InlineData (12, "22.5 0", "0105")]
	[InlineData (12, "45 -22.5", "0105")]
	[InlineData (12, "67.5 22.5", "0205")]
	[InlineData (12, "135 -60", "0104")]
	[InlineData (12, "90 67.5", "0006")]
	[InlineData (12, "337.5 -67.5", "0004")]
	[InlineData (6, "135 0", "0405")]
	[InlineData (6, "270 60", "0006")]
	public void GazePicksTheStreamWhereTheHeadPoints (int count, string look, string stream) {
		using Player p = new Player ().Run ("send vrplayer SetStreamSwitchCount " + count, "send vrplayer dismissLoading", "look " + look, "frames 20");
		Assert.Equal (1, p.Count ("android: VRPlayerSwitchStream(" + stream + ")"));
		Assert.Equal (1, Switches (p));
	}

	[Theory]
	[InlineData ("7")]
	[InlineData ("six")]
	public void IllegalStreamCountsKeepTheLayout (string count) {
		using Player p = new Player ().Run ("send vrplayer SetStreamSwitchCount 6", "send vrplayer SetStreamSwitchCount " + count, "send vrplayer dismissLoading", "look 135 0", "frames 20");
		Assert.Equal (1, p.Count ("android: VRPlayerSwitchStream(0405)"));
	}

	[Fact]
	public void StreamSwitchWaitsForTheDwellOncePerChangeAndNotWhileLoading () {
		using Player p = new Player ().Run ("look 100 0", "frames 30");
		Assert.Equal (0, Switches (p));
		// With a stay time of 1, 50 frames after dismissal are too few; 80 more give exactly one
		// switch.
		p.Run ("send vrplayer SetStayDeltaTime 1", "send vrplayer dismissLoading", "frames 50");
		Assert.Equal (0, Switches (p));
		p.Run ("frames 20", "frames 60");
		Assert.Equal (1, p.Count ("android: VRPlayerSwitchStream(0205)"));
		// Looking away and back again gives one switch per change, 3 in all, with 0405 sent once.
		p.Run ("look 180 0", "frames 70", "look 100 0", "frames 70");
		Assert.Equal (1, p.Count ("android: VRPlayerSwitchStream(0405)"));
		Assert.Equal (3, Switches (p));
	}

	[Fact]
	public void GazeOnPauseTogglesThePause () {
		using Player p = new Player ().Run ("look Pause", "frames 61");
		Assert.InRange (Fill ("Pause/cd"), 0.45f, 0.55f);
		Assert.Equal ("pause1", Player.Material ("Pause").mainTexture.name);
		p.Run ("frames 64");
		Assert.Equal (1, p.Count ("android: VRPlayerPause()"));
		Assert.Equal ("play1", Player.Material ("Pause").mainTexture.name);
		// Once paused, gaze sends no stream switch, and a speed report does not show loading.
		p.Run ("send vrplayer dismissLoading", "look 100 0", "frames 20", "send vrplayer showNetworkSpeed 0KB/s");
		Assert.Equal (0, Switches (p));
		Assert.False (Player.Find ("LoadText").activeSelf);
	}

	[Fact]
	public void GazeOnVolumeOpensTheListAndSetsALevel () {
		using Player p = new Player ().Run ("look Volume", "frames 50");
		Assert.False (Player.Find ("VolumeListObject").activeSelf);
		p.Run ("frames 15");
		Assert.True (Player.Find ("VolumeListObject").activeSelf);
		// Cell 2 sends nothing after 14 frames but sends level 0.375 (3 / 8) by 24, filling the
		// first three cells.
		p.Run ("look Volume2", "frames 14");
		Assert.DoesNotContain ("VRPlayerSetVolume", p.Output);
		p.Run ("frames 10");
		Assert.Equal (1, p.Count ("android: VRPlayerSetVolume(0.375)"));
		Assert.Equal (new float[] { 1, 1, 1, 0, 0, 0, 0, 0 }, Enumerable.Range (0, 8).Select (i => Fill ("Volume" + i + "/cd")));
		// After the gaze leaves, the list stays open for 170 frames and closes within 15 more.
		p.Run ("look 0 0", "frames 170");
		Assert.True (Player.Find ("VolumeListObject").activeSelf);
		p.Run ("frames 15");
		Assert.False (Player.Find ("VolumeListObject").activeSelf);
	}

	[Fact]
	public void LookingFromVolumeToPauseStartsANewDwell () {
		using Player p = new Player ().Run ("look Volume", "frames 125", "look Pause", "frames 2");
		Assert.DoesNotContain ("VRPlayerPause", p.Output);
	}

	[Theory]
	[InlineData ("0.5", 4)]
	[InlineData ("1", 8)]
	[InlineData ("0.0625", 1)]
	[InlineData ("0", 0)]
	public void NativeVolumeFillsTheCellsUpToItsLevel (string volume, int full) {
		using Player p = new Player ().Run ("send vrplayer changeVolumeList " + volume);
		Assert.Equal (Enumerable.Range (0, 8).Select (i => i < full ? 1f : 0f), Enumerable.Range (0, 8).Select (i => Fill ("Volume" + i + "/cd")));
	}

	[Fact]
	public void GazeOnDefinitionSwitchesToTheOtherQualityOnce () {
		using Player p = new Player ().Run ("send vrplayer setVideoWidthAndHeight 3840-1920-3840-16-hd", "look DefinitionText", "frames 60");
		Assert.InRange (Fill ("DefinitionText/SDAnimation"), 0.45f, 0.55f);
		p.Run ("frames 65");
		Assert.Equal (1, p.Count ("android: VRPlayerSwitchDefination(sd)"));
		p.Run ("frames 130");
		Assert.Equal (1, p.Count ("android: VRPlayerSwitchDefination(sd)"));
	}

	[Fact]
	public void ControlsFadeWithTheGazeAndFollowTheHead () {
		using Player p = new Player ().Run ("look Set", "frames 10");
		Assert.Equal (1, Player.Material ("Pause").color.a, 3);
		Assert.True (Player.Find ("Pause").activeSelf);
		Assert.Equal ("GvrReticle shown", Player.Get<GvrReticle> ("Cardboard Reticle").ToString ());
		// After the gaze leaves, the controls stay opaque for 175 frames and are hidden by 285;
		// the reticle hides 30 frames after that. The buttons then sit at yaw 90 with a 60 degree
		// tilt.
		p.Run ("look 90 0", "frames 175");
		Assert.Equal (1, Player.Material ("Pause").color.a, 3);
		p.Run ("frames 110");
		Assert.False (Player.Find ("Pause").activeSelf);
		Assert.Equal ("GvrReticle shown", Player.Get<GvrReticle> ("Cardboard Reticle").ToString ());
		p.Run ("frames 30");
		Assert.Equal ("GvrReticle hidden", Player.Get<GvrReticle> ("Cardboard Reticle").ToString ());
		Assert.Equal (new Vector3 (60, 90, 0).ToString (), Player.Find ("Buttons").transform.eulerAngles.ToString ());
		Assert.Equal (new Vector3 (2.5f, -4, 0).ToString (), Player.Find ("Buttons").transform.position.ToString ());
	}
}
