using UnityEngine;
using UnityEngine.UI;

public class LSphereMirror : MonoBehaviour {

	// Use this for initialization
	void Start () {
		var uvs = transform.GetComponent<MeshFilter> ().mesh.uv;
		
        for( int i = 0; i < uvs.Length; i++ ) {
            // Halving v maps every vertex into the lower half of the texture, so one half of a
            // stacked frame fills the sphere.
            uvs [i] = new Vector2 (uvs[i].x, uvs[i].y / 2);
        }

        // Assigning back is required because the uv getter returns a copy.
        transform.GetComponent<MeshFilter> ().mesh.uv = uvs;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
