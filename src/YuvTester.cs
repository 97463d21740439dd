/*
 * Loads one raw planar YUV 4:2:0 frame of 1920×960 from Resources and shows it on this object's
 * material. Start reads the bytes, allocates a full-size Alpha8 texture for Y and half-size ones
 * for U and V, then calls GPU, which uploads each plane for the material's shader to combine.
 * CPU1, CPU2 and CPU3 instead convert each pixel to RGB on the CPU via SetPixel. Every path
 * expects the Y plane, then U, then V, packed without padding.
 */
using UnityEngine;

public class YuvTester : MonoBehaviour {

	Material mat;

	Texture2D _texY;
	Texture2D _texU;
	Texture2D _texV;

	Texture2D _test;

	// Use this for initialization
	void Start () {
		// Renderer.material gives this object its own material instance, which GPU and the CPU
		// paths later retarget.
		mat = this.gameObject.GetComponent<MeshRenderer>().material;

		// If the resource is missing, Load returns null and reading bytes throws.
		TextAsset yuvAsset = Resources.Load ("frame1001") as TextAsset; 
		// The size must match the frame: 1920×960 needs 1,843,200 Y bytes plus 460,800 each for U
		// and V.
		int width = 1920;
		int height = 960;

		byte[] bytes = yuvAsset.bytes;

		string s = string.Empty;

		// Debug dump of the first 100 bytes, so the asset must hold at least that many.
		for (int i = 0; i < 100; i++) {
			s += bytes [i] + " ";
		}

		print (s);

		_texY = new Texture2D (width, height, TextureFormat.Alpha8, false);
		_texU = new Texture2D (width / 2, height / 2, TextureFormat.Alpha8, false);
		_texV = new Texture2D (width / 2, height / 2, TextureFormat.Alpha8, false);

		_test = new Texture2D (2, 2, TextureFormat.Alpha8, false);

		GPU (bytes, width, height);
	}


	void GPU(byte[] bytes, int w, int h) {
		_texY.LoadRawTextureData (bytes);
		_texY.Apply ();

		// Y fills bytes 0 to w*h-1, U starts at w*h and V at w*h + w*h/4, for example 1,843,200
		// and 2,304,000 at 1920×960.
		byte[] uBytes = new byte[w * h / 4];
		System.Array.Copy (bytes, w * h, uBytes, 0, w * h / 4);
		_texU.LoadRawTextureData (uBytes);
		_texU.Apply ();

		System.Array.Copy (bytes, w * h + w * h / 4, uBytes, 0, w * h / 4);
		_texV.LoadRawTextureData (uBytes);
		_texV.Apply ();

		// The shader must read these exact property names to rebuild color.
		mat.mainTexture = _texY;
		mat.SetTexture ("_MainTexU", _texU);
		mat.SetTexture ("_MainTexV", _texV);
	}

	/// <summary>
	/// Clamps to 0..255 before the byte cast, which truncates: -12.3 gives 0, 300 gives 255, 127.9
	/// gives 127.
	/// </summary>
	byte CONVERT_ADJUST(double tmp) {
		return (byte)((tmp >= 0 && tmp <= 255)?tmp:(tmp < 0 ? 0 : 255));
	}

	void CPU1(byte[] bytes, int w, int h) {
		Texture2D tex = new Texture2D (w, h, TextureFormat.RGBA32, false);

		byte[] yBytes = bytes;
		byte[] uBytes = new byte[w * h / 4];
		System.Array.Copy (bytes, w * h, uBytes, 0, w * h / 4);
		byte[] vBytes = new byte[w * h / 4];
		System.Array.Copy (bytes, w * h + w * h / 4, vBytes, 0, w * h / 4);

		int[] data = new int[3];
		int yIndex, uIndex, vIndex;
		for (int i = 0; i < h; i++) {
			for (int j = 0; j < w; j ++) {
				yIndex = i * w + j;
				// Each 2×2 luma block shares one chroma sample; with w=1920, row 3 column 5 reads
				// index 1*960+2 = 962.
				uIndex = (i / 2) * (w / 2) + j / 2;
				vIndex = uIndex;

				//rgb转换优化2

				data[0] = (int)(yBytes[yIndex] + 1.4075 * (vBytes[uIndex] - 128));
				data[1] = (int)(yBytes[yIndex] - 0.3455 * (uBytes[vIndex] - 128) - 0.7169 * (vBytes[uIndex] - 128));
				data[2] = (int)(yBytes[yIndex] + 1.779 * (uBytes[vIndex] - 128));

				// data holds red, green and blue; each is clamped, then scaled to Unity's 0–1
				// range.
				tex.SetPixel(j, i, new Color(CONVERT_ADJUST(data[0])/255.0f, CONVERT_ADJUST(data[1])/255.0f, CONVERT_ADJUST(data[2])/255.0f, 1));
			}
		}


		tex.Apply ();
		mat.mainTexture = tex;
	}

	void CPU2(byte[] bytes, int w, int h) {
		Texture2D tex = new Texture2D (w, h, TextureFormat.RGBA32, false);
		int count = 0;

		byte[] yBytes = bytes;
		byte[] uBytes = new byte[w * h / 4];
		System.Array.Copy (bytes, w * h, uBytes, 0, w * h / 4);
		byte[] vBytes = new byte[w * h / 4];
		System.Array.Copy (bytes, w * h + w * h / 4, vBytes, 0, w * h / 4);

		int offset = 0;

		byte _y, _u, _v, _r, _g, _b;
		
		// HW is the chroma row width; the shifts halve row and column as CPU1 does.
		int HW = w >> 1;

		for (int i = 0; i < h; i++) {
			for (int j = 0; j < w; j++) {
				_y = yBytes [w * i + j];
				offset = (i >> 1) * HW
					+ (j >> 1);
				_u = uBytes [offset];
				_v = vBytes [offset];

				_r = CONVERT_ADJUST (_y + 1.4075 * (_v - 128));
				_g = CONVERT_ADJUST (_y - 0.3455 * (_u - 128) - 0.7169 * (_v - 128));
				_b = CONVERT_ADJUST (_y + 1.779 * (_u - 128));

				// Only the first 500 pixels are logged, which all lie in row 0 when w is at least
				// 500.
				if (count < 500) {
					count++;
					print ("i=" + i + " j=" + j+" offset="+offset);
					print ("yuv=" + _y + " " + _u + " " + _v);
					print (_r + " " + _g + " " + _b);
				}


				tex.SetPixel(j, i, new Color(_r/255.0f, _g/255.0f, _b/255.0f));
			}
		}


		tex.Apply ();
		mat.mainTexture = tex;
	}

	/// <summary>
	/// Returns channels on a 0–255 scale, so callers divide by 255; the final formula maps Y=16 to
	/// black and Y=235 with U=V=128 to 254.
	/// </summary>
	Color yuvTorgb(int Y, int U, int V) {
		Color rgb;
		rgb = new Color ();
		rgb.r = ((int)((Y & 0xff) + 1.4075 * ((V & 0xff) - 128)));
		rgb.g = ((int)((Y & 0xff) - 0.3455 * ((U & 0xff) - 128)
			- 0.7169 * ((V & 0xff) - 128)));
		rgb.b = ((int)((Y & 0xff) + 1.779 * ((U & 0xff) - 128)));

		rgb.r = (int)(1.164 * (Y - 16) + 1.596 * (V - 128));
		rgb.g = (int)(1.164 * (Y - 16) - 0.813 * (V - 128) - 0.391 * (U - 128));
		rgb.b = (int)(1.164 * (Y - 16) + 2.018 * (U - 128));

		rgb.r = (rgb.r < 0 ? 0 : (rgb.r > 255 ? 255 : rgb.r));
		rgb.g = (rgb.g < 0 ? 0 : (rgb.g > 255 ? 255 : rgb.g));
		rgb.b = (rgb.b < 0 ? 0 : (rgb.b > 255 ? 255 : rgb.b));
		return rgb;
	}

	public void CPU3(byte[] src, int width, int height) {
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGBA32, false);

		string yN = string.Empty;
		string uN = string.Empty;
		string vN = string.Empty;
		string rgbN = string.Empty;

		int count = 0;

		// uIndex and vIndex here are plane start offsets within src, not per-pixel indices.
		int area = width * height;
		int uIndex = area;
		int vIndex = uIndex + area / 4;

		for (int j = 0; j < height; j++) {
			int pixPtr = j * width;

			int jDiv2 = j / 2;
			// Rows j and j+1 share a chroma row; at 1920×960, j=3 and i=5 give Y=5,765 and
			// U=1,844,162.
			int jDiv2Mulw = jDiv2 * (width / 2);
			int uPtr = uIndex + jDiv2Mulw;
			int vPtr = vIndex + jDiv2Mulw;
			for (int i = 0; i < width; i++) {
				int Y = pixPtr + i;
				int U = uPtr + i / 2;
				int V = vPtr + i / 2;

				Color c = yuvTorgb(src[Y], src[U], src[V]);

				// The first 100 pixels' values are gathered and printed after the loop.
				if (count < 100) {
					count++;
					yN += src [Y] + " ";
					uN += src [U] + " ";
					vN += src [V] + " ";
					rgbN += c.ToString () + " | ";
				}

				tex.SetPixel (i, j, new Color (c.r/255.0f, c.g/255.0f, c.b/255.0f));
			}
		}


		print (yN);
		print (uN);
		print (vN);
		print (rgbN);

		tex.Apply ();
		mat.mainTexture = tex;
	}

	/// <summary>
	/// LoadImage decodes PNG or JPEG bytes and resizes the texture to the image, so 1024×1024 is
	/// only a starting size.
	/// </summary>
	void TestPNG() {
		TextAsset texAsset = Resources.Load ("spot_texture") as TextAsset; 

		Texture2D tex = new Texture2D (1024, 1024, TextureFormat.RGBA32, false);
		tex.LoadImage (texAsset.bytes);

		mat.mainTexture = tex;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
