using UnityEngine;

/// <summary>
/// Each frame rebinds the texture to its own native pointer and reassigns it to this renderer.
/// </summary>
public class NewBehaviourScript : MonoBehaviour {
	public Texture2D a;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		System.IntPtr nativeTex=a.GetNativeTexturePtr();
		a.UpdateExternalTexture(nativeTex);
		GetComponent<MeshRenderer> ().material.mainTexture = a;
		Debug.Log ("aaa");
	}
}
