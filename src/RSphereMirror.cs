using UnityEngine;

public class RSphereMirror : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Squeezes V into the upper half (0..1 becomes 0.5..1), e.g. 0.2 becomes 0.6, so this mesh
		// samples only the top half of a stacked frame.
		Vector2[] uvs = GetComponent<MeshFilter> ().mesh.uv;
		for ( int i = 0; i < uvs.Length; ++i ) {
			uvs[i] = new Vector2(uvs[i].x, uvs[i].y/2.0f + 0.5f);
		}
		GetComponent<MeshFilter> ().mesh.uv = uvs;
	}
	
	// Update is called once per frame
	void Update () {

	}
}
