// play: the host's part, the start of the game. It loads the scenes by name (the scenes' builders
// are the public methods of `scenes`), runs the engine's frame loop and reads typed commands:
// click NAME (or its N-th), click NAME X Y, key escape, wait SECONDS, show, quit. After each it prints
// the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program {
	static void Main() {
		string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
		Network.address = Environment.GetEnvironmentVariable("PLAY_IP") ?? Network.address;
		Console.Write(start(Environment.GetEnvironmentVariable("PLAY_PREFS") ?? Path.Combine(home, ".play-prefs")));
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Console.Write(run(line));
	}

	public static string start(string prefs) {
		Engine.reset();
		PlayerPrefs.path = prefs;
		foreach (MethodInfo m in typeof(scenes).GetMethods(BindingFlags.Public | BindingFlags.Static)) {
			Engine.scenes[m.Name] = () => m.Invoke(null, null);
		}
		Engine.load("title");
		Engine.step();
		return screen();
	}

	public static string run(string line) {
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		switch (w[0]) {
		case "click":
			if (w.Length < 2) return "usage: click NAME [N | X Y]\n";
			// click NAME N: the N-th of the objects of that name on the screen.
			GameObject g = w.Length == 3 ? Engine.objects.Where(o => o.name == w[1] && o.activeInHierarchy).ElementAtOrDefault((int)num(w[2]) - 1) : GameObject.Find(w[1]);
			if (g == null) return "no " + w[1] + " on the screen\n";
			if (w.Length >= 4) click(g, new Vector3(num(w[2]), num(w[3])));
			else click(g, null);
			Engine.step();
			break;
		case "key":
			if (w.Length > 1 && w[1] == "escape") Input.down.Add(KeyCode.Escape);
			Engine.step();
			break;
		case "wait":
			Engine.run(w.Length > 1 ? num(w[1]) : 1f);
			break;
		case "quit":
			Engine.quit = true;
			return "";
		case "show":
			break;
		default:
			return "commands: click NAME [N | X Y], key escape, wait SECONDS, show, quit\n";
		}
		return Engine.quit ? "== quit\n" : screen();
	}

	static float num(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// A touch on g: press there, release at the point (or on g itself).
	static void click(GameObject g, Vector3? to) {
		Camera cam = Camera.main;
		Input.mousePosition = cam.WorldToScreenPoint(g.transform.position);
		g.SendMessage("OnMouseEnter");
		g.SendMessage("OnMouseDown");
		Collider2D box = g.GetComponent<Collider2D>();
		if (to != null) {
			Input.mousePosition = cam.WorldToScreenPoint(to.Value);
			if (box == null || !box.OverlapPoint(to.Value)) g.SendMessage("OnMouseExit");
		}
		g.SendMessage("OnMouseUp");
		g.SendMessage("OnMouseExit");
	}

	// What the screen shows: the scene, the texts, the animators' states that are on, the buttons.
	public static string screen() {
		List<string> lines = new List<string>();
		List<string> buttons = new List<string>();
		List<string> pictures = new List<string>();
		foreach (GameObject g in Engine.objects) {
			if (!g.activeInHierarchy) continue;
			TextMesh t = g.GetComponent<TextMesh>();
			if (t != null && t.text != "") lines.Add(g.name + ": " + t.text.Replace("\n", " "));
			Animator a = g.GetComponent<Animator>();
			if (a != null && a.on.Any()) lines.Add(g.name + " [" + string.Join(", ", a.on) + "]");
			if (g.GetComponent<Collider2D>() != null && clickable(g) && !buttons.Contains(g.name)) buttons.Add(g.name);
			// Numbers drawn in digit sprites, and the pictures on buttons and in them (a slot's
			// faction) that differ from their names.
			numscript n = g.GetComponent<numscript>();
			if (n != null) lines.Add(g.name + ": " + string.Concat(n.num.OrderBy(r => r.transform.position.x).Select(r => r.sprite == null ? "" : r.sprite.name)).Trim());
			SpriteRenderer sr = g.GetComponent<SpriteRenderer>();
			if (sr != null && sr.sprite != null && sr.sprite.name != g.name && (clickable(g) || clickable(g.transform.parent?.gameObject))) pictures.Add(g.name + "=" + sr.sprite.name);
		}
		StringBuilder s = new StringBuilder();
		s.AppendFormat(CultureInfo.InvariantCulture, "== {0} t={1:F2}\n", Engine.scene, Time.time);
		foreach (var l in lines.GroupBy(x => x)) s.Append("  " + l.Key + (l.Count() > 1 ? " x" + l.Count() : "") + "\n");
		if (buttons.Count > 0) s.Append("  buttons: " + string.Join(" ", buttons) + "\n");
		if (pictures.Count > 0) s.Append("  pictures: " + string.Join(" ", pictures) + "\n");
		return s.ToString();
	}

	static bool clickable(GameObject g) {
		if (g == null) return false;
		foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>()) {
			if (m.GetType().GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null) return true;
		}
		return false;
	}
}
