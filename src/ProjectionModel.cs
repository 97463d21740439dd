/*
 * Displays an image or video on six child planes, one per signed axis (Z, nZ, X, nX, Y, nY), by
 * pushing the same settings to each plane's material. Start finds the planes and paints them
 * black, so it must run before any public method touches the fields. SetMaterialYUV and
 * SetMaterialBlack replace all six materials. After either swap, SetTextures and SetRimWrapping
 * have to be called again, because the new materials carry their own texture and integer values.
 */
using UnityEngine;

public class ProjectionModel : MonoBehaviour {
	MeshRenderer planeF;
	MeshRenderer planeB;
	MeshRenderer planeL;
	MeshRenderer planeR;
	MeshRenderer planeU;
	MeshRenderer planeD;
	/// <summary>
	/// Loaded in Start through an as-cast, so it is null if the blackBg resource is missing or is
	/// not a Texture2D.
	/// </summary>
	Texture2D blackTexture;

	// Use this for initialization
	void Start () {
		blackTexture=Resources.Load ("blackBg") as Texture2D;
		// Each lookup throws if the named child is missing, since FindChild then returns null
		// before GetComponent is called. Front is Z, back nZ, left X, right nX, up Y, down nY.
		planeF = transform.FindChild ("Z").GetComponent<MeshRenderer>();
		planeB = transform.FindChild ("nZ").GetComponent<MeshRenderer>();
		planeL = transform.FindChild ("X").GetComponent<MeshRenderer>();
		planeR = transform.FindChild ("nX").GetComponent<MeshRenderer>();
		planeU = transform.FindChild ("Y").GetComponent<MeshRenderer>();
		planeD = transform.FindChild ("nY").GetComponent<MeshRenderer>();
		// Reading material on a renderer gives that renderer its own material instance, so setting
		// mainTexture here does not alter the shared asset.
		planeF.GetComponent<MeshRenderer> ().material.mainTexture=blackTexture;
		planeB.GetComponent<MeshRenderer> ().material.mainTexture=blackTexture;
		planeL.GetComponent<MeshRenderer> ().material.mainTexture=blackTexture;
		planeR.GetComponent<MeshRenderer> ().material.mainTexture=blackTexture;
		planeU.GetComponent<MeshRenderer> ().material.mainTexture=blackTexture;
		planeD.GetComponent<MeshRenderer> ().material.mainTexture=blackTexture;
	}

	/// <summary>
	/// Splits a YUV frame across three slots on every one of the six materials: the Y plane becomes
	/// mainTexture, and the U and V planes go to the _MainTexU and _MainTexV properties. After
	/// SetMaterialYUV, these land on the newly loaded YUV materials.
	/// </summary>
	public void SetTextures(Texture2D texY, Texture2D texU, Texture2D texV){
		planeF.material.mainTexture = texY;
		planeF.material.SetTexture ("_MainTexU",texU);
		planeF.material.SetTexture ("_MainTexV",texV);
		planeB.material.mainTexture = texY;
		planeB.material.SetTexture ("_MainTexU",texU);
		planeB.material.SetTexture ("_MainTexV",texV);
		planeL.material.mainTexture = texY;
		planeL.material.SetTexture ("_MainTexU",texU);
		planeL.material.SetTexture ("_MainTexV",texV);
		planeR.material.mainTexture = texY;
		planeR.material.SetTexture ("_MainTexU",texU);
		planeR.material.SetTexture ("_MainTexV",texV);
		planeU.material.mainTexture = texY;
		planeU.material.SetTexture ("_MainTexU",texU);
		planeU.material.SetTexture ("_MainTexV",texV);
		planeD.material.mainTexture = texY;
		planeD.material.SetTexture ("_MainTexU",texU);
		planeD.material.SetTexture ("_MainTexV",texV);
	}

	/// <summary>
	/// Only mainTexture changes; any U and V textures already bound on the materials stay as they
	/// were.
	/// </summary>
	public void SetTextures(Texture2D tex){
		planeF.material.mainTexture = tex;
		planeB.material.mainTexture = tex;
		planeL.material.mainTexture = tex;
		planeR.material.mainTexture = tex;
		planeU.material.mainTexture = tex;
		planeD.material.mainTexture = tex;
	}

	/// <summary>
	/// Writes the four video layout integers into every one of the six materials. The values live
	/// on each material, so a later SetMaterialYUV or SetMaterialBlack drops them.
	/// </summary>
	public void SetRimWrapping(int videoW, int videoH, int videoLineW, int videoEdgeSize){
		planeF.material.SetInt ("_VideoWidth", videoW);
		planeF.material.SetInt ("_VideoHeight", videoH);
		planeF.material.SetInt ("_VideoLineWidth", videoLineW);
		planeF.material.SetInt ("_VideoEdgeSize", videoEdgeSize);
		planeB.material.SetInt ("_VideoWidth", videoW);
		planeB.material.SetInt ("_VideoHeight", videoH);
		planeB.material.SetInt ("_VideoLineWidth", videoLineW);
		planeB.material.SetInt ("_VideoEdgeSize", videoEdgeSize);
		planeL.material.SetInt ("_VideoWidth", videoW);
		planeL.material.SetInt ("_VideoHeight", videoH);
		planeL.material.SetInt ("_VideoLineWidth", videoLineW);
		planeL.material.SetInt ("_VideoEdgeSize", videoEdgeSize);
		planeR.material.SetInt ("_VideoWidth", videoW);
		planeR.material.SetInt ("_VideoHeight", videoH);
		planeR.material.SetInt ("_VideoLineWidth", videoLineW);
		planeR.material.SetInt ("_VideoEdgeSize", videoEdgeSize);
		planeU.material.SetInt ("_VideoWidth", videoW);
		planeU.material.SetInt ("_VideoHeight", videoH);
		planeU.material.SetInt ("_VideoLineWidth", videoLineW);
		planeU.material.SetInt ("_VideoEdgeSize", videoEdgeSize);
		planeD.material.SetInt ("_VideoWidth", videoW);
		planeD.material.SetInt ("_VideoHeight", videoH);
		planeD.material.SetInt ("_VideoLineWidth", videoLineW);
		planeD.material.SetInt ("_VideoEdgeSize", videoEdgeSize);
	}

	/// <summary>
	/// Loads one material asset per face from Resources: names without a suffix for the left eye,
	/// and the same names ending in " 1" for the right eye. A missing asset yields null through the
	/// as-cast, and null is what that face receives.
	/// </summary>
	public void SetMaterialYUV(bool leftEye){
		if (leftEye) {
			planeF.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereYUV_z", typeof(Material)) as Material;
			planeB.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereYUV_nz", typeof(Material)) as Material;
			planeL.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereYUV_x", typeof(Material)) as Material;
			planeR.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereYUV_nx", typeof(Material)) as Material;
			planeU.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereYUV_y", typeof(Material)) as Material;
			planeD.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereYUV_ny", typeof(Material)) as Material;
		} else {
			planeF.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereYUV_z 1", typeof(Material)) as Material;
			planeB.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereYUV_nz 1", typeof(Material)) as Material;
			planeL.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereYUV_x 1", typeof(Material)) as Material;
			planeR.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereYUV_nx 1", typeof(Material)) as Material;
			planeU.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereYUV_y 1", typeof(Material)) as Material;
			planeD.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereYUV_ny 1", typeof(Material)) as Material;
		}
	}

	/// <summary>
	/// Puts the sphereRGB_black material on all six faces, discarding any YUV textures and rim
	/// settings applied earlier.
	/// </summary>
	public void SetMaterialBlack() {
		planeF.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereRGB_black", typeof(Material)) as Material;
		planeB.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereRGB_black", typeof(Material)) as Material;
		planeL.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereRGB_black", typeof(Material)) as Material;
		planeR.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereRGB_black", typeof(Material)) as Material;
		planeU.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereRGB_black", typeof(Material)) as Material;
		planeD.GetComponent<MeshRenderer> ().material = Resources.Load ("sphereRGB_black", typeof(Material)) as Material;
	}
}
