// Stand-in for the Unity engine's rendering side and assets (UnityEngine): materials, textures, meshes,
// renderers, cameras, text meshes, animators and Resources. Nothing is drawn: there is no renderer here,
// so these keep the state that the scripts set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Material : Object {
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture> ();
		readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public Color color = new Color (1, 1, 1, 1);

		public Material (string name) { this.name = name; }

		public Material (Material source) {
			name = source.name + " (Instance)";
			textures = new Dictionary<string, Texture> (source.textures);
			ints = new Dictionary<string, int> (source.ints);
			color = source.color;
		}

		public Texture mainTexture { get { return GetTexture ("_MainTex"); } set { SetTexture ("_MainTex", value); } }
		public void SetTexture (string name, Texture value) { textures[name] = value; }
		public Texture GetTexture (string name) { return textures.TryGetValue (name, out Texture t) ? t : null; }
		public void SetInt (string name, int value) { ints[name] = value; }
		public int GetInt (string name) { return ints.TryGetValue (name, out int v) ? v : 0; }

		public override string ToString () {
			return name + " " + string.Join (" ", textures.Select (t => t.Key + "=" + t.Value).Concat (ints.Select (i => i.Key + "=" + i.Value))) + " alpha=" + color.a;
		}
	}

	public enum TextureFormat {
		Alpha8 = 1,
		RGBA32 = 4,
	}

	public enum FilterMode {
		Point,
		Bilinear,
	}

	public enum TextureWrapMode {
		Repeat,
		Clamp,
	}

	public class Texture : Object {
		public int width;
		public int height;
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode;

		public override string ToString () { return (name ?? "texture") + " " + width + "x" + height; }
	}

	/// <summary>
	/// Keeps its size, format, raw data, pixels and native pointer. A texture that this stand-in makes
	/// gets a pointer of its own; an external one points where the native side says.
	/// </summary>
	public class Texture2D : Texture {
		static long nextPointer = 0x10000;
		public readonly TextureFormat format;
		IntPtr pointer;
		byte[] raw;
		Color[] pixels;

		public Texture2D (int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
			this.format = format;
			pointer = (IntPtr)nextPointer++;
		}

		public static Texture2D CreateExternalTexture (int width, int height, TextureFormat format, bool mipmap, bool linear, IntPtr nativeTex) {
			Texture2D t = new Texture2D (width, height, format, mipmap);
			t.pointer = nativeTex;
			return t;
		}

		public void UpdateExternalTexture (IntPtr nativeTex) { pointer = nativeTex; }
		public IntPtr GetNativeTexturePtr () { return pointer; }

		public void LoadRawTextureData (byte[] data) {
			int size = width * height * (format == TextureFormat.Alpha8 ? 1 : 4);
			raw = data.Take (size).ToArray ();
		}

		public byte[] GetRawTextureData () { return raw; }

		public void SetPixel (int x, int y, Color color) {
			pixels = pixels ?? new Color[width * height];
			pixels[y * width + x] = color;
		}

		public Color GetPixel (int x, int y) { return pixels == null ? new Color () : pixels[y * width + x]; }

		// Uploads to the GPU in the engine; there is none here.
		public void Apply () {
		}

		// The engine decodes PNG and JPG here; this stand-in has no image decoder.
		public bool LoadImage (byte[] data) { return false; }

		public override string ToString () { return base.ToString () + " " + format + " @" + pointer; }
	}

	public class TextAsset : Object {
		public byte[] bytes;
	}

	public class Mesh : Object {
		Vector2[] uvs = new Vector2[0];

		// Hands out and takes in copies, as the engine does.
		public Vector2[] uv { get { return (Vector2[])uvs.Clone (); } set { uvs = (Vector2[])value.Clone (); } }
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	/// <summary>
	/// material is this renderer's own copy of the material assigned to it, made on first use.
	/// </summary>
	public class MeshRenderer : Component {
		public bool enabled = true;
		Material assigned;
		bool own;

		public Material material {
			get {
				if (!own) {
					assigned = assigned ? new Material (assigned) : new Material ("Default-Material");
					own = true;
				}
				return assigned;
			}
			set { assigned = value; own = false; }
		}

		public override string ToString () { return "MeshRenderer " + (enabled ? "" : "(disabled) ") + material; }
	}

	public class Camera : Component {
		public int cullingMask = -1;

		public override string ToString () { return "Camera cullingMask=" + cullingMask; }
	}

	public class TextMesh : Component {
		public string text;

		public override string ToString () { return "TextMesh \"" + text + "\""; }
	}

	public class Animator : Component {
		public readonly List<string> triggers = new List<string> ();

		public void SetTrigger (string name) { triggers.Add (name); }

		public override string ToString () { return "Animator triggers: " + string.Join (", ", triggers); }
	}

	/// <summary>
	/// Loads assets from the Resources folder beside the program: .png as Texture2D, .mat as Material,
	/// .bytes as TextAsset. Each asset is loaded once.
	/// </summary>
	public static class Resources {
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object> ();

		public static Object Load (string path, Type systemTypeInstance = null) {
			if (!loaded.TryGetValue (path, out Object asset)) {
				string dir = Path.Combine (AppContext.BaseDirectory, "Resources");
				string file = Directory.GetFiles (dir).FirstOrDefault (f => Path.GetFileNameWithoutExtension (f) == path);
				if (file == null)
					return null;
				byte[] data = File.ReadAllBytes (file);
				switch (Path.GetExtension (file)) {
				case ".png":
					asset = new Texture2D (BigEndian (data, 16), BigEndian (data, 20), TextureFormat.RGBA32, false);
					break;
				case ".mat":
					asset = new Material (path);
					break;
				default:
					asset = new TextAsset { bytes = data };
					break;
				}
				asset.name = path;
				loaded[path] = asset;
			}
			return systemTypeInstance == null || systemTypeInstance.IsInstanceOfType (asset) ? asset : null;
		}

		static int BigEndian (byte[] data, int at) {
			return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
		}
	}
}

namespace UnityEngine.Rendering {
	// Imported by the player script, which uses nothing of it; a namespace needs one type to exist.
	public enum ShadowCastingMode {
		Off,
	}
}
