/*
 * Checks what the player scene shows: the loading spinner and speed text, the network tips, the
 * materials and plane textures set up from the video size, mono and stereo frames, the cube's
 * turn, and the eyes' culling masks. Each test starts a fresh Player, drives it with host commands
 * such as "send", "frames" and "press", then reads scene objects by path. In texture strings the
 * part after "@" is the texture's native pointer, so those asserts also fix which handle each
 * plane receives.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DisplayTests {
	/// <summary>
	/// Reads the name of the texture on LoadQuad's own material copy; Resources names each asset
	/// after its file name without extension.
	/// </summary>
	static string Spinner () { return Player.Material ("LoadQuad").mainTexture.name; }
	/// <summary>
	/// Loading counts as shown only when LoadText is active and the LoadQuad renderer is enabled.
	/// </summary>
	static bool Loading () { return Player.Find ("LoadText").activeSelf && Player.Get<MeshRenderer> ("LoadQuad").enabled; }

	[Fact]
	public void LoadingIndicatorFollowsTheFramesShown () {
		using Player p = new Player ();
		Assert.Equal ("load1", Spinner ());
		// After 4 frames the spinner is on its second image, and 35 frames later it is back on the
		// first, so one cycle ends within those 39 frames.
		p.Run ("frames 4");
		Assert.Equal ("load2", Spinner ());
		p.Run ("frames 35");
		Assert.Equal ("load1", Spinner ());
		// A speed report makes the indicator show, with the speed as its text.
		p.Run ("send vrplayer showNetworkSpeed 12KB/s", "frames 1");
		Assert.True (Loading ());
		Assert.Equal ("12KB/s", Player.Get<TextMesh> ("LoadText").text);
		// Once frames have been displayed, a later speed report is expected to leave the indicator
		// hidden.
		p.Run ("send vrplayer display3 1|2|3", "send vrplayer display3 1|2|3", "send vrplayer showNetworkSpeed 90KB/s");
		Assert.False (Loading ());
		// One more frame followed by a low speed brings it back.
		p.Run ("send vrplayer display3 1|2|3", "send vrplayer showNetworkSpeed 1KB/s");
		Assert.True (Loading ());
		// After dismissLoading and the end of the video, even a zero speed keeps it hidden.
		p.Run ("send vrplayer dismissLoading", "send vrplayer videoPlayEof", "send vrplayer showNetworkSpeed 0KB/s");
		Assert.False (Loading ());
	}

	[Fact]
	public void NetworkTipsShowTheStatus () {
		using Player p = new Player ().Run ("send vrplayer reachabilityStatusChange offline");
		Assert.True (Player.Find ("NetText").activeSelf);
		Assert.Equal ("offline", Player.Get<TextMesh> ("NetText").text);
		Assert.Equal (new[] { "show_tips" }, Player.Get<Animator> ("NetText").triggers);
	}

	[Theory]
	[InlineData ("hd", "sd")]
	[InlineData ("sd", "hd")]
	public void VideoSetUpLoadsTheYuvMaterials (string quality, string otherArt) {
		using Player p = new Player ().Run ("send vrplayer setVideoWidthAndHeight 3840-1920-3840-16-" + quality);
		Assert.False (Player.Find ("LoadText").activeSelf);
		// The definition button shows the art of the quality not in use.
		Assert.Equal (otherArt, Player.Material ("DefinitionText/DefinitionBG").mainTexture.name);
		foreach (string cube in new[] { "LeftModel", "RightModel" })
			foreach (string face in Player.Faces (cube))
				Assert.Equal ("sphereYUV_" + face.Split ('/')[1].ToLower () + (cube == "LeftModel" ? "" : " 1") + " (Instance)", Player.Material (face).name);
	}

	[Fact]
	public void MonoFramesGoToTheLeftFaces () {
		using Player p = new Player ().Run ("send vrplayer SetSupport3D false", "send vrplayer setVideoWidthAndHeight 3840-1920-4096-16-hd", "send vrplayer displayForAndroid x");
		foreach (string face in Player.Faces ("LeftModel")) {
			Material m = Player.Material (face);
			// The Y plane is lineWidth by height, 4096x1920, and U and V are half of that each
			// way, 2048x960, with handles 1, 2 and 3.
			Assert.Equal ("texture 4096x1920 Alpha8 @1", m.mainTexture.ToString ());
			Assert.Equal ("texture 2048x960 Alpha8 @2", m.GetTexture ("_MainTexU").ToString ());
			Assert.Equal ("texture 2048x960 Alpha8 @3", m.GetTexture ("_MainTexV").ToString ());
			Assert.Equal (new[] { 3840, 1920, 4096, 16 }, new[] { "_VideoWidth", "_VideoHeight", "_VideoLineWidth", "_VideoEdgeSize" }.Select (m.GetInt));
		}
		// With 3D off, the right cube gets no texture.
		Assert.Null (Player.Material ("RightModel/Z").mainTexture);
	}

	[Fact]
	public void StereoFramesTakeSixHandlesAndDropOtherCounts () {
		using Player p = new Player ().Run ("send vrplayer setVideoWidthAndHeight 3840-1920-3840-16-hd", "send vrplayer displayForAndroid x");
		// Before the Play call, this frame is dropped with one "display6" error and leaves the
		// left faces untextured.
		Assert.Equal (1, p.Count ("Unity Error! display6"));
		Assert.Null (Player.Material ("LeftModel/Z").mainTexture);
		// After this Play call, the same frame command is accepted.
		Player.Entrance.playerAdapter.Play ("file:///v.mp4", false, true, 16);
		p.Run ("send vrplayer displayForAndroid x");
		foreach (string face in Player.Faces ("LeftModel").Concat (Player.Faces ("RightModel"))) {
			Material m = Player.Material (face);
			// The left eye expects handles 4 to 6 and the right eye 7 to 9, one Y, U, V triple per
			// eye.
			int first = face.StartsWith ("Left") ? 4 : 7;
			// Each eye gets half the height, 1920 / 2 = 960, and its U and V planes are 1920x480.
			Assert.Equal ("texture 3840x960 Alpha8 @" + first, m.mainTexture.ToString ());
			Assert.Equal ("texture 1920x480 Alpha8 @" + (first + 1), m.GetTexture ("_MainTexU").ToString ());
			Assert.Equal ("texture 1920x480 Alpha8 @" + (first + 2), m.GetTexture ("_MainTexV").ToString ());
			Assert.Equal (960, m.GetInt ("_VideoHeight"));
		}
	}

	[Fact]
	public void BackTurnsEveryFaceBlack () {
		using Player p = new Player ().Run ("send vrplayer setVideoWidthAndHeight 3840-1920-3840-16-hd", "send vrplayer onBack x");
		foreach (string face in Player.Faces ("LeftModel").Concat (Player.Faces ("RightModel")))
			Assert.Equal ("sphereRGB_black (Instance)", Player.Material (face).name);
	}

	[Theory]
	[InlineData ("0305", true, 0, 135)]
	[InlineData ("0206", true, 90, 0)]
	[InlineData ("0104", true, 270, 45)]
	[InlineData ("0703", false, 270, 315)]
	public void CubeTurnsToTheSide (string side, bool support3d, float pitch, float yaw) {
		using Player p = new Player ().Run ("send vrplayer SetSupport3D " + (support3d ? "true" : "false"), "send vrplayer rotationCubeWithSideName2 " + side);
		Vector3 left = Player.Find ("LeftModel").transform.eulerAngles;
		Assert.Equal (pitch, left.x, 3);
		Assert.Equal (yaw, left.y, 3);
		Assert.Equal (support3d ? left.ToString () : Vector3.zero.ToString (), Player.Find ("RightModel").transform.eulerAngles.ToString ());
	}

	[Fact]
	public void Support3DSetsTheEyesMasks () {
		using Player p = new Player ().Run ("send vrplayer SetSupport3D false");
		// With 3D off, both cameras see every layer (-1), both toggle masks are 0 and the right
		// cube is hidden.
		Assert.Equal (new[] { -1, -1, 0, 0 }, new[] { Player.Get<Camera> ("Main Camera Left").cullingMask, Player.Get<Camera> ("Main Camera Right").cullingMask, Player.Get<GvrEye> ("Main Camera Left").toggleCullingMask, Player.Get<GvrEye> ("Main Camera Right").toggleCullingMask });
		Assert.False (Player.Find ("RightModel").activeSelf);
		p.Run ("send vrplayer SetSupport3D true");
		// With 3D on, the left camera sees layers 8 and 5 (256 | 32 = 288) and the right sees 9
		// and 5 (544); each eye's toggle mask holds the other eye's layer.
		Assert.Equal (new[] { 1 << 8 | 1 << 5, 1 << 9 | 1 << 5, 1 << 9, 1 << 8 }, new[] { Player.Get<Camera> ("Main Camera Left").cullingMask, Player.Get<Camera> ("Main Camera Right").cullingMask, Player.Get<GvrEye> ("Main Camera Left").toggleCullingMask, Player.Get<GvrEye> ("Main Camera Right").toggleCullingMask });
		Assert.True (Player.Find ("RightModel").activeSelf);
		// Pressing G turns the left cube to a yaw of 90 within one frame.
		p.Run ("press G", "frames 1");
		Assert.Equal (90, Player.Find ("LeftModel").transform.eulerAngles.y, 3);
	}
}
