// The example host: plays the engine's part. It loads the player scene on the engine stand-in, then runs
// the commands typed on standard input, one a line, until it ends. `ios` starts on iOS, `ovr` with the
// Gear VR rig.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

Application.platform = args.Contains ("ios") ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android;
PlayerPrefs.path = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.json");
PlayerScene.Load (args.Contains ("ovr") ? 2 : 1);
string line;
while ((line = Console.ReadLine ()) != null) {
	try {
		Commands.Run (line);
	} catch (Exception e) {
		Console.WriteLine ("error: " + e.GetType ().Name + ": " + e.Message);
	}
}
