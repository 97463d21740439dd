/*
 * Checks scene scripts through the player loop: mirror scripts that remap mesh UVs, a behaviour
 * that binds its assigned texture again each frame, and a YUV tester's planes and I420
 * conversions. Each test resets the loop, builds one GameObject, then starts the scene and steps
 * frames.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SceneScriptTests {
	/// <summary>
	/// Resets the loop first so no earlier test leaves state behind, and attaches a three-point UV
	/// mesh only when a MeshFilter is present, before starting the scene and stepping one frame.
	/// </summary>
	static GameObject Run (params Type[] components) {
		PlayerLoop.Reset ();
		GameObject o = new GameObject ("Quad", components);
		if (o.GetComponent<MeshFilter> ())
			o.GetComponent<MeshFilter> ().mesh = new Mesh { uv = new[] { new Vector2 (0.5f, 0), new Vector2 (0.25f, 0.5f), new Vector2 (1, 1) } };
		PlayerLoop.StartScene ();
		PlayerLoop.Frame ();
		return o;
	}

	[Fact]
	public void SphereMirrorsMoveTheUvsIntoTheirHalf () {
		// LSphereMirror halves v and keeps u, so (0.25, 0.5) becomes (0.25, 0.25); RSphereMirror
		// maps v to v/2 + 0.5, so v = 0 becomes 0.5.
		Assert.Equal (new[] { new Vector2 (0.5f, 0), new Vector2 (0.25f, 0.25f), new Vector2 (1, 0.5f) }, Run (typeof(MeshFilter), typeof(LSphereMirror)).GetComponent<MeshFilter> ().mesh.uv);
		Assert.Equal (new[] { new Vector2 (0.5f, 0.5f), new Vector2 (0.25f, 0.75f), new Vector2 (1, 1) }, Run (typeof(MeshFilter), typeof(RSphereMirror)).GetComponent<MeshFilter> ().mesh.uv);
	}

	[Fact]
	public void ExternalTextureIsReboundEachFrame () {
		PlayerLoop.Reset ();
		GameObject o = new GameObject ("Quad", typeof(MeshRenderer), typeof(NewBehaviourScript));
		Texture2D a = Texture2D.CreateExternalTexture (4, 4, TextureFormat.Alpha8, false, false, (IntPtr)42);
		o.GetComponent<NewBehaviourScript> ().a = a;
		PlayerLoop.StartScene ();
		PlayerLoop.Frame ();
		// Clearing the slot after the first frame shows that the next frame assigns the texture
		// again.
		o.GetComponent<MeshRenderer> ().material.mainTexture = null;
		PlayerLoop.Frame ();
		Assert.Same (a, o.GetComponent<MeshRenderer> ().material.mainTexture);
		Assert.Equal ((IntPtr)42, a.GetNativeTexturePtr ());
	}

	[Fact]
	public void YuvTesterLoadsThePlanesAndConvertsI420 () {
		GameObject o = Run (typeof(MeshRenderer), typeof(YuvTester));
		Material m = o.GetComponent<MeshRenderer> ().material;
		// The byte count must equal w * h, so every byte of a plane holds the one value; the
		// chroma planes are half the luma size on each axis.
		foreach ((string slot, int w, int h, byte value) in new[] { ("_MainTex", 1920, 960, (byte)16), ("_MainTexU", 960, 480, (byte)128), ("_MainTexV", 960, 480, (byte)128) }) {
			Texture2D plane = (Texture2D)m.GetTexture (slot);
			Assert.Equal ((w, h, TextureFormat.Alpha8), (plane.width, plane.height, plane.format));
			Assert.Equal (w * h, plane.GetRawTextureData ().Count (b => b == value));
		}

		foreach (string method in new[] { "CPU1", "CPU2", "CPU3" }) {
			// The 12 bytes form a 4x2 I420 frame: eight luma bytes, then U = {90, 240} and V =
			// {240, 110}, one pair per 2x2 block, so pixel (0,0) uses U 90, V 240 and must be red,
			// and pixel (3,1) uses U 240, V 110 and must be blue.
			typeof(YuvTester).GetMethod (method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke (o.GetComponent<YuvTester> (), new object[] { new byte[] { 61, 61, 61, 61, 61, 61, 61, 61, 90, 240, 240, 110 }, 4, 2 });
			Color red = ((Texture2D)m.mainTexture).GetPixel (0, 0), blue = ((Texture2D)m.mainTexture).GetPixel (3, 1);
			Assert.True (red.r > 0.8f && red.b < 0.1f && blue.b > 0.9f && blue.r < 0.2f, method + " " + red + " " + blue);
		}
	}
}
