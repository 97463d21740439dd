/*
 * Checks the flat menus: which controls each UI mode shows, the saved video list kept in
 * PlayerPrefs across starts, which entries AddVideoToPlayList accepts, and playing or deleting
 * entries. It also covers URL input, VR and gesture toggles, the back key and the GearVR inner
 * menu. An entry is saved under its name, and the names are joined with "|" under
 * "$VideoNameList". The test PlayingASavedVideoSendsItsEntry shows that the third and fourth
 * fields become the two flags of PlayVideo (1 gives true) and that the last number is passed as it
 * is.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Reads the texts of the dropdown's options in order.
	/// </summary>
	static string[] Options () { return PlayerScene.videoDropdown.options.Select (o => o.text).ToArray (); }
	static float Yaw (string path) { return Player.Find (path).transform.eulerAngles.y; }

	[Fact]
	public void UIModesShowTheirControlsAgainAndAgain () {
		using Player p = new Player ();
		// Each row gives a UI mode, then 1 or 0 for whether DeleteButton, InputContent and
		// VideoDropdown are shown. Mode 2 comes again at the end to check that its controls return
		// after other modes hid them.
		foreach (int[] mode in new[] { new[] { 2, 0, 1, 1 }, new[] { 4, 1, 1, 1 }, new[] { 3, 0, 0, 1 }, new[] { 0, 0, 0, 0 }, new[] { 2, 0, 1, 1 } }) {
			p.Run ("send vrplayer SetUIMode " + mode[0]);
			Assert.Equal (mode.Skip (1).Select (shown => shown == 1), new[] { "DeleteButton", "InputContent", "VideoDropdown" }.Select (o => Player.Find (o).activeSelf));
		}
		// Of these clicks, the native Play call is expected twice, first with 2 and then with 0.
		p.Run ("click 960 150", "frames 1", "send vrplayer SetUIMode 1", "click 960 150", "frames 1", "click 1850 50", "frames 1");
		Assert.Equal (new[] { "android: VRPlayerPlay(2)", "android: VRPlayerPlay(0)" }, p.Lines ("android: VRPlayerPlay("));
	}

	[Fact]
	public void SavedListIsKeptFromOneStartToTheNext () {
		string prefs;
		using (Player p = new Player ()) {
			// A second entry named "a" replaces the first one's saved value, while the name is
			// listed only once.
			Assert.True (Player.Entrance.AddVideoToPlayList ("abc|u1|0|0|16"));
			Assert.True (Player.Entrance.AddVideoToPlayList ("a|u2|1|1|8"));
			Assert.True (Player.Entrance.AddVideoToPlayList ("a|u3|1|1|8"));
			Assert.Equal (new[] { "abc", "a" }, Options ());
			prefs = p.prefs;
		}
		// The new Player reuses the earlier prefs file, so UpdateVideoList finds the saved names
		// again.
		using (Player p = new Player (1, prefs).Run ("send vrplayer UpdateVideoList")) {
			Assert.Equal (new[] { "abc", "a" }, Options ());
			Assert.Equal ("a|u3|1|1|8", PlayerPrefs.GetString ("a", ""));
			p.Run ("send vrplayer ClearVideoList");
			Assert.Empty (Options ());
			Assert.Equal ("", PlayerPrefs.GetString ("$VideoNameList", ""));
		}
	}

	[Theory]
	[InlineData ("t|u|0|1|16", true, "t", "t|u|0|1|16")]
	[InlineData ("u|1|0|8", true, "u", "u|u|1|0|8")]
	[InlineData ("t|u|x|1|16", false, "t", "")]
	[InlineData ("u|x|0|8", false, "u", "")]
	[InlineData ("t|u", false, "t", "")]
	[InlineData (" ", false, " ", "")]
	public void AddVideoToPlayListTakesFourOrFiveFields (string info, bool added, string tag, string saved) {
		using Player p = new Player ().Run ("send vrplayer SetUIMode 4");
		Assert.Equal (added, Player.Entrance.AddVideoToPlayList (info));
		Assert.Equal (saved, PlayerPrefs.GetString (tag, ""));
		Assert.Equal (added ? new[] { tag } : new string[0], Options ());
		Assert.Equal (!added && info.Trim () != "", Player.Find ("Tips").activeSelf);
	}

	[Fact]
	public void PlayingASavedVideoSendsItsEntry () {
		using Player p = new Player ();
		Player.Entrance.AddVideoToPlayList ("demo|file:///v.mp4|1|1|8");
		Player.Entrance.AddVideoToPlayList ("file:///w.mp4|0|0|16");
		// "pick" chooses a dropdown entry by name; playing a name that is not saved sends nothing,
		// so two lines are expected.
		p.Run ("send vrplayer Play demo", "pick file:///w.mp4", "send vrplayer Play missing");
		Assert.Equal (new[] { "android: VRPlayerPlayVideo(file:///v.mp4, true, true, 8)", "android: VRPlayerPlayVideo(file:///w.mp4, false, false, 16)" }, p.Lines ("android: VRPlayerPlayVideo"));
	}

	[Fact]
	public void DeletingTheCurrentEntryKeepsTheNameListInStep () {
		using Player p = new Player ();
		foreach (string name in new[] { "a", "b", "c" })
			Player.Entrance.AddVideoToPlayList (name + "|u|0|0|16");
		// Deleting the picked entry "b" removes its option, its saved value and its name, and the
		// caption moves to the first entry.
		p.Run ("pick b", "send vrplayer OnDeleteCurrentFromVideoList");
		Assert.Equal (new[] { "a", "c" }, Options ());
		Assert.Equal ("a|c", PlayerPrefs.GetString ("$VideoNameList", ""));
		Assert.Equal ("", PlayerPrefs.GetString ("b", ""));
		Assert.Equal ("a", PlayerScene.videoDropdown.captionText.text);
		// Deleting from an empty list keeps it empty.
		p.Run ("send vrplayer ClearVideoList", "send vrplayer OnDeleteCurrentFromVideoList");
		Assert.Empty (Options ());
	}

	[Theory]
	[InlineData (2, "rtsp://cam", true, false)]
	[InlineData (4, "rtsp://cam", true, true)]
	[InlineData (2, "cam|rtsp://cam|0|0|16", false, true)]
	[InlineData (4, "", false, false)]
	public void UrlInputPlaysOrSavesByUIMode (int mode, string text, bool plays, bool saves) {
		using Player p = new Player ().Run ("send vrplayer SetUIMode " + mode, "type InputContent " + text, "send vrplayer OnVideoInputSubmit");
		Assert.Equal (plays ? 1 : 0, p.Count ("android: VRPlayerPlayVideo(rtsp://cam, false, false, 16)"));
		Assert.Equal (saves, PlayerPrefs.GetString ("$VideoNameList", "") != "");
		Assert.Equal (plays && saves, Player.Find ("Tips").activeSelf);
		p.Run ("frames 125");
		Assert.False (Player.Find ("Tips").activeSelf);
	}

	[Fact]
	public void VRModeToggleSwapsTheIconsAndGestureMode () {
		using Player p = new Player ().Run ("send vrplayer ToggleVRMode", "drag 0 0 100 0", "frames 1");
		Assert.False (GvrViewer.Instance.VRModeEnabled);
		Assert.Equal (new[] { false, true }, new[] { "PanoramaImage", "VRImage" }.Select (i => Player.Find ("VRModeButton/" + i).activeSelf));
		Assert.Equal (340, Yaw ("CardboardMain"), 3);
		p.Run ("send vrplayer ToggleVRMode", "drag 0 0 100 0", "frames 1");
		Assert.True (GvrViewer.Instance.VRModeEnabled);
		Assert.Equal (new[] { true, false }, new[] { "PanoramaImage", "VRImage" }.Select (i => Player.Find ("VRModeButton/" + i).activeSelf));
		Assert.Equal (0, Yaw ("CardboardMain"), 3);
		// Screen.width is set to 1024 only for this updateUI and restored at once. The button's
		// scale is 0.4, and x = 1024 - 160 * 0.4 * 0.8 = 972.8.
		Screen.width = 1024;
		p.Run ("send vrplayer updateUI x");
		Screen.width = 1920;
		Assert.Equal (0.4f, Player.Find ("VRModeButton").transform.localScale.x, 4);
		Assert.Equal (new Vector3 (1024 - 160 * 0.4f * 0.8f, 32, 0).ToString (), Player.Find ("VRModeButton").transform.position.ToString ());
		// The test ends by initialising a new controller of style 0 with VRImage active; with no
		// assert after it, only an exception from Init would fail it.
		Player.Find ("VRModeButton/VRImage").SetActive (true);
		new VRController (0).Init ();
	}

	[Fact]
	public void GestureDragTurnsTheRigAndReEntryRestoresIt () {
		using Player p = new Player ().Run ("drag 100 0 200 0", "frames 1");
		Assert.Equal (0, Yaw ("CardboardMain"), 3);
		p.Run ("send vrplayer ToggleGesture", "drag 100 0 200 0", "frames 1");
		Assert.Equal (340, Yaw ("CardboardMain"), 3);
		p.Run ("send vrplayer ToggleGesture");
		Assert.Equal (0, Yaw ("CardboardMain"), 3);
		p.Run ("send vrplayer ToggleGesture");
		Assert.Equal (340, Yaw ("CardboardMain"), 3);
	}

	[Fact]
	public void BackButtonGoesBack () {
		using Player p = new Player ().Run ("press back", "frames 2");
		Assert.Equal (1, p.Count ("android: VRPlayerBack()"));
	}

	[Fact]
	public void GearVRMenuWrapsAndPlaysTheChosenVideo () {
		using Player p = new Player (2, Player.Saved ("one|u1|0|0|16", "two|u2|0|1|16")).Run ("press Two", "frames 1");
		Assert.True (Player.Find ("InnerMenuPanel").activeSelf);
		foreach ((string button, int selected) in new[] { ("Down", 0), ("Up", 6), ("Up", 5), ("One", 5), ("Down", 6), ("Down", 0), ("Down", 1) }) {
			p.Run ("press " + button, "frames 1");
			Assert.Same (Player.Get<Button> ("InnerMenuButton" + selected), Button.selected);
		}
		Assert.True (Player.Find ("InnerMenuPanel").activeSelf);
		// Pressing One closes the panel. The expected lines show the second saved entry played
		// first, then button 0 playing the first entry.
		p.Run ("press One", "frames 1");
		Assert.False (Player.Find ("InnerMenuPanel").activeSelf);
		p.Run ("send vrplayer OnClickInnerMenuButton0");
		Assert.Equal (new[] { "android: VRPlayerPlayVideo(u2, false, true, 16)", "android: VRPlayerPlayVideo(u1, false, false, 16)" }, p.Lines ("android: VRPlayerPlayVideo"));

		// Reads PlayerEntrance's private vrController through reflection.
		VRController vr = (VRController)typeof(PlayerEntrance).GetField ("vrController", BindingFlags.Instance | BindingFlags.NonPublic).GetValue (Player.Entrance);
		p.Run ("send vrplayer ToggleVRMode", "send vrplayer ToggleGesture");
		Assert.True (vr.IsVRMode ());
		Assert.False (vr.IsGestureMode ());
		// A horizontal offset of 100 is expected to give OVRObject a yaw of 20.
		vr.TurnByTouchOffset (100, 50);
		Assert.Equal (new Vector3 (0, 20, 0).ToString (), Player.Find ("OVRObject").transform.eulerAngles.ToString ());
	}
}
