// Starts the example host's player scene for a test, with PlayerPrefs of its own, runs the host's
// commands and keeps what the scripts and the native stand-in print.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public sealed class Player : IDisposable {
	static readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter ();
	public readonly string prefs;

	public Player (int vrStyle = 1, string prefs = null) {
		this.prefs = prefs ?? Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".json");
		Console.SetOut (output);
		PlayerPrefs.path = this.prefs;
		PlayerScene.Load (vrStyle);
		Run ("frames 1");
	}

	// The PlayerPrefs file of an earlier run that saved these videos.
	public static string Saved (params string[] videos) {
		using Player earlier = new Player ();
		foreach (string video in videos)
			Entrance.AddVideoToPlayList (video);
		return earlier.prefs;
	}

	public static PlayerEntrance Entrance { get { return PlayerScene.player; } }
	public string Output { get { return output.ToString (); } }

	public string[] Lines (string start = "") { return Output.Split ('\n').Select (l => l.TrimEnd ()).Where (l => l != "" && l.StartsWith (start)).ToArray (); }
	public int Count (string line) { return Lines ().Count (l => l == line); }

	public Player Run (params string[] lines) {
		foreach (string line in lines)
			Commands.Run (line);
		return this;
	}

	public static GameObject Find (string path) { return PlayerLoop.Find (path); }
	public static T Get<T> (string path) where T : class { return Find (path).GetComponent<T> (); }
	public static Material Material (string path) { return Get<MeshRenderer> (path).material; }
	public static string[] Faces (string cube) { return new[] { "Z", "nZ", "X", "nX", "Y", "nY" }.Select (f => cube + "/" + f).ToArray (); }

	public void Dispose () { Console.SetOut (console); }
}
