/*
 * Checks that each IPlayerAdapter call prints its native call, in call order, ignoring lines
 * printed before. Start and Update print nothing. SetVolumeLevel sends (level + 1) / 8, so 3 gives
 * 0.5 and 7 gives 1. Init prints VRPlayerInit and then VRPlayerPrepareToPlay.
 */
using System.Linq;
using Xunit;

public class NativeTests {
	[Fact]
	public void EveryAdapterCommandReachesTheNativePlayer () {
		using Player p = new Player ();
		int start = p.Lines ().Length;
		IPlayerAdapter a = Player.Entrance.playerAdapter;
		a.Start ();
		a.Update ();
		a.Reload ();
		a.Shutdown ();
		a.Back ();
		a.Pause ();
		a.Plus ();
		a.Minus ();
		a.SetVolumeLevel (3);
		a.SetVolumeLevel (7);
		a.ReloadPlay (2);
		a.switchStreamWithName ("0205");
		a.SwitchDefination ("sd");
		a.Play ("rtmp://live", true, false, 32);
		a.Init ();
		Assert.Equal (new[] {
			"VRPlayerReload()", "VRPlayerShutdown()", "VRPlayerBack()", "VRPlayerPause()", "VRPlayerPlus()", "VRPlayerMinus()",
			"VRPlayerSetVolume(0.5)", "VRPlayerSetVolume(1)", "VRPlayerPlay(2)", "VRPlayerSwitchStream(0205)", "VRPlayerSwitchDefination(sd)",
			"VRPlayerPlayVideo(rtmp://live, true, false, 32)", "VRPlayerInit(vrplayer, displayForAndroid)", "VRPlayerPrepareToPlay()",
		}.Select (l => "android: " + l), p.Lines ().Skip (start));
	}
}
