// Stand-in for the Unity engine (not Unity): time, screen, input, application, PlayerPrefs (kept in
// the file that PlayerPrefs.path names), Debug and WaitForSeconds. The platform is Android, the
// game's own.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Time {
		public static float time;
		public static float deltaTime { get { return Engine.dt; } }
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen {
		/// <summary>
		/// Width and height are fixed at 800 by 480 here, where Unity reports the device's
		/// resolution.
		/// </summary>
		public static int width = 800, height = 480;
		public static ScreenOrientation orientation;
		public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait, autorotateToPortraitUpsideDown;
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static Vector3 mousePosition;
		public static HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
	}

	public enum RuntimePlatform { Android }

	public static class Application {
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static void LoadLevel(string name) { Engine.next = name; }
		public static void Quit() { Engine.quit = true; }
	}

	public static class PlayerPrefs {
		static string file;
		static Dictionary<string, string> prefs;
		public static string path {
			get { return file; }
			set { file = value; prefs = null; }
		}
		static Dictionary<string, string> all {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, string>();
					if (file != null && File.Exists(file)) {
						foreach (string l in File.ReadAllLines(file)) {
							int i = l.IndexOf('=');
							if (i > 0) prefs[l.Substring(0, i)] = l.Substring(i + 1).Replace("\\n", "\n");
						}
					}
				}
				return prefs;
			}
		}
		public static bool HasKey(string key) { return all.ContainsKey(key); }
		public static string GetString(string key, string def = "") { return all.TryGetValue(key, out string v) ? v : def; }
		public static int GetInt(string key, int def = 0) { return all.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : def; }
		/// <summary>
		/// Each set writes the file at once, while Unity keeps changes in memory until Save or
		/// quit.
		/// </summary>
		public static void SetString(string key, string value) { all[key] = value; Save(); }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void Save() {
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (var p in all) lines.Add(p.Key + "=" + p.Value.Replace("\n", "\\n"));
			File.WriteAllLines(file, lines);
		}
	}

	public static class Debug {
		public static void Log(object message) { System.Console.WriteLine(message); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
