// The start's commands (see README): frames, presses, touches, and what the stand-in shows instead of a screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host {

public static class Game {
	/// <summary>Starts the game at its start-up scene, as a phone does.</summary>
	public static void Start (bool star, string lang, string prefsFile, int? seed) {
		// Invariant culture makes float parsing and the logged numbers use a dot on any machine,
		// so logs from different machines can be compared.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Reset kills the objects, invokes and coroutines left from any earlier start, so each
		// start begins empty.
		Engine.Reset();
		Input.touches = new Touch[0];
		// Enum.Parse is case-sensitive and throws on a name that is not a SystemLanguage member,
		// so "--lang spanish" fails.
		Application.systemLanguage = Enum.Parse<SystemLanguage>(lang);
		PlayerPrefs.Open(prefsFile);
		if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
		Scenes.tradGame = !star;
		// The builder must be set before LoadScene, which calls it to make the scene's objects.
		Engine.SceneBuilder = Scenes.Build;
		// LoadScene runs Awake only; each Start waits for the first Engine.Frame, which the first
		// frame-making command brings.
		Engine.LoadScene("startUp");
	}

	public static void Command (string line) {
		// Repeated spaces give no empty words, and a blank line does nothing.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0]) {
			case "wait": Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			case "press":
				// The object name is every word between the command and the last word. For
				// example, "press GooglePlay Smash showAch" finds "GooglePlay Smash" and sends it
				// "showAch".
				string name = string.Join(" ", w.Skip(1).Take(w.Length - 2));
				GameObject go = GameObject.Find(name);
				if (go == null) Engine.Log("error no active object " + name);
				else go.SendMessage(w[w.Length - 1]);
				break;
			case "click":
				// The mouse button is down for exactly one frame.
				Input.mouseDown[0] = true;
				Engine.Frame();
				Input.mouseDown[0] = false;
				break;
			case "swipe": Swipe(w[1]); break;
			case "hold": Hold(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			// Only the pause is sent, with true; no command sends a resume.
			case "background": Engine.Broadcast("OnApplicationPause", true); break;
			case "show": Show(); break;
			case "prefs":
				foreach (var kv in PlayerPrefs.All) Engine.Log("pref " + kv.Key + "=" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
				break;
			case "look": Look(); break;
			default: Engine.Log("error unknown command " + w[0]); break;
		}
	}

	public static void Wait (float seconds) {
		// This counts frames, not game time. For example, "wait 0.5" gives round(30) = 30 frames.
		for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame();
	}

	public static void Touching (TouchPhase phase, Vector2 at) {
		Input.touches = new[] { new Touch { phase = phase, position = at } };
		Engine.Frame();
	}

	static readonly Vector2 middle = new Vector2(512, 384);

	// A touch that begins mid-screen and ends 0.1 s later 100 pixels that way.
	static void Swipe (string way) {
		// Any word other than left, right or up swipes down.
		Vector2 dir = way == "left" ? new Vector2(-1, 0) : way == "right" ? new Vector2(1, 0) : way == "up" ? new Vector2(0, 1) : new Vector2(0, -1);
		Touching(TouchPhase.Began, middle);
		// The frames are Began, five Moved frames at 20, 40, 60, 80 and 100 pixels, then Ended, so
		// seven frames in all.
		for (int i = 1; i < 6; i++) Touching(TouchPhase.Moved, middle + dir * (20 * i));
		Touching(TouchPhase.Ended, middle + dir * 100);
		Input.touches = new Touch[0];
	}

	static void Hold (float seconds) {
		Touching(TouchPhase.Began, middle);
		// "hold 1" gives one Began frame, 59 Stationary frames and one Ended frame, which is 61
		// frames.
		for (int i = 1; i < Math.Round(seconds * 60); i++) Touching(TouchPhase.Stationary, middle);
		Touching(TouchPhase.Ended, middle);
		Input.touches = new Touch[0];
	}

	static void Show () {
		// Only active objects with an enabled Text or Image are logged. An Image with no sprite
		// prints "none", and the x scale prints with two decimals.
		foreach (GameObject go in Engine.SceneObjects.Where(g => g.activeInHierarchy)) {
			Text text = go.GetComponent<Text>();
			if (text != null && text.enabled) Engine.Log("text " + go.name + ": " + text.text);
			Image image = go.GetComponent<Image>();
			if (image != null && image.enabled)
				Engine.Log("image " + go.name + ": " + (image.sprite == null ? "none" : image.sprite.name) + " x" + go.transform.localScale.x.ToString("F2"));
		}
	}

	// The renderer's plain stand-in: what lies within 10 units in front of the main camera.
	static void Look () {
		GameObject cam = GameObject.FindWithTag("MainCamera");
		if (cam == null) return;
		// Rotating by the inverse puts each position in the camera's frame, so z is ahead and x is
		// right.
		Quaternion inv = Quaternion.Inverse(cam.transform.rotation);
		// Proxies are skipped, and so is anything without an enabled BoxCollider, such as a
		// barrier whose collider has been switched off.
		foreach (GameObject go in Engine.SceneObjects.Where(g => g.activeInHierarchy && g.layer != Scenes.Proxy)) {
			BoxCollider box = go.GetComponent<BoxCollider>();
			if (box == null || !box.enabled) continue;
			Vector3 rel = inv * (go.transform.position - cam.transform.position);
			// An object is listed only if it is in front of the camera (z > 0) and within 10 units
			// in straight-line distance.
			if (rel.z > 0 && rel.magnitude <= 10)
				Engine.Log("see " + go.name + " " + rel.z.ToString("F1") + " ahead " + rel.x.ToString("F1") + " right");
		}
	}
}
}
