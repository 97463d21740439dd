// Stand-in for the Unity engine's Java bridge (AndroidJavaClass, AndroidJavaObject) and for the native
// Android player behind it. There is no JVM here: a Java class name is looked up as a C# class of that
// full name in this folder, and calls go to its methods by name.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		readonly object instance;
		readonly Type type;

		internal AndroidJavaObject (object instance, Type type) {
			this.instance = instance;
			this.type = type;
		}

		public void Call (string methodName, params object[] args) { Call<object> (methodName, args); }

		public T Call<T> (string methodName, params object[] args) {
			return (T)type.GetMethod (methodName).Invoke (instance, args);
		}

		public T GetStatic<T> (string fieldName) {
			object value = type.GetField (fieldName).GetValue (null);
			return (T)(typeof(T) == typeof(AndroidJavaObject) ? new AndroidJavaObject (value, value.GetType ()) : value);
		}

		// The engine releases the Java reference here; there is none to release.
		public void Dispose () {
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (null, typeof(AndroidJavaClass).Assembly.GetType (className, true)) {
		}
	}
}

namespace com.unity3d.player {
	public static class UnityPlayer {
		public static UnityPlayerActivity currentActivity = new UnityPlayerActivity ();
	}

	/// <summary>
	/// The native Android player's activity: prints every call it gets on one line, and holds the
	/// decoder's textures for the video it was last told to play, six for a 3D video, else three.
	/// </summary>
	public class UnityPlayerActivity {
		int nextTexture = 1;
		int[] textures;

		public UnityPlayerActivity () { Hold (3); }

		void Hold (int count) {
			textures = Enumerable.Range (nextTexture, count).ToArray ();
			nextTexture += count;
		}

		static void Print (string method, params object[] args) {
			Console.WriteLine ("android: " + method + "(" + string.Join (", ", args.Select (a => a is bool b ? (b ? "true" : "false") : Convert.ToString (a, CultureInfo.InvariantCulture))) + ")");
		}

		public string createUnityTextureId () {
			Print (nameof(createUnityTextureId));
			return string.Join ("|", textures);
		}

		public void VRPlayerInit (string goName, string funcName) { Print (nameof(VRPlayerInit), goName, funcName); }
		public void VRPlayerPrepareToPlay () { Print (nameof(VRPlayerPrepareToPlay)); }
		public void VRPlayerSwitchStream (string streamName) { Print (nameof(VRPlayerSwitchStream), streamName); }
		public void VRPlayerReload () { Print (nameof(VRPlayerReload)); }
		public void VRPlayerShutdown () { Print (nameof(VRPlayerShutdown)); }
		public void VRPlayerBack () { Print (nameof(VRPlayerBack)); }
		public void VRPlayerPause () { Print (nameof(VRPlayerPause)); }
		public void VRPlayerPlus () { Print (nameof(VRPlayerPlus)); }
		public void VRPlayerMinus () { Print (nameof(VRPlayerMinus)); }
		public void VRPlayerSetVolume (float volume) { Print (nameof(VRPlayerSetVolume), volume); }
		public void VRPlayerSwitchDefination (string defination) { Print (nameof(VRPlayerSwitchDefination), defination); }

		public void VRPlayerPlay (int number) {
			Print (nameof(VRPlayerPlay), number);
			Hold (3);
		}

		public void VRPlayerPlayVideo (string path, bool isLive, bool is3D, int wrappingSize) {
			Print (nameof(VRPlayerPlayVideo), path, isLive, is3D, wrappingSize);
			Hold (is3D ? 6 : 3);
		}
	}
}
