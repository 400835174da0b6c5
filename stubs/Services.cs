// Stand-in for Unity's static services and plain-state components: Time, Application, PlayerPrefs (kept in a
// file), Input, Screen, the render and quality settings, audio, animation, cameras, GUITexture, renderers,
// assets and the UI's Image and Text. No sound or picture is made: each keeps the state the scripts set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

public static class Time {
	public static float deltaTime { get; private set; }
	public static float time { get; private set; }
	public static int frameCount { get; private set; }
	public static float timeScale = 1;
	internal static void Advance (float step) { frameCount++; deltaTime = step * timeScale; time += deltaTime; }
	internal static void Reset () { deltaTime = 0; time = 0; frameCount = 0; timeScale = 1; }
}

public enum SystemLanguage { English, Spanish, French, German, Italian, Portuguese, Unknown }

public static class Application {
	public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
	/// <summary>The page's address in a browser; empty elsewhere.</summary>
	public static string absoluteURL { get; set; } = "";
	public static void LoadLevel (string name) => Engine.LoadLevel(name);
	/// <summary>
	/// Only logs the address; Unity opens it in the browser.
	/// </summary>
	public static void OpenURL (string url) => Engine.Log("url " + url);
}

public static class PlayerPrefs {
	static readonly Dictionary<string, object> values = new Dictionary<string, object>();
	static string file;

	/// <summary>Keeps the prefs in a file, read now and written at each change; null keeps them in memory.</summary>
	public static void Open (string path) {
		file = path; values.Clear();
		if (path == null || !File.Exists(path)) return;
		foreach (string line in File.ReadAllLines(path)) {
			int eq = line.IndexOf('=');
			if (eq < 2) continue;
			string key = line.Substring(2, eq - 2), v = line.Substring(eq + 1);
			values[key] = line[0] == 'i' ? int.Parse(v, CultureInfo.InvariantCulture) : (object)float.Parse(v, CultureInfo.InvariantCulture);
		}
	}

	public static IEnumerable<KeyValuePair<string, object>> All => values.OrderBy(kv => kv.Key, StringComparer.Ordinal);

	public static int GetInt (string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
	public static float GetFloat (string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
	public static void SetInt (string key, int value) => Set(key, value);
	public static void SetFloat (string key, float value) => Set(key, value);

	static void Set (string key, object value) {
		values[key] = value;
		if (file == null) return;
		File.WriteAllLines(file, values.Select(kv => (kv.Value is int ? "i " : "f ") + kv.Key + "=" +
			Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
	}
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch {
	public Vector2 position { get; set; }
	public TouchPhase phase { get; set; }
}

public static class Input {
	/// <summary>The touches of this frame and the mouse buttons that went down in it, as the start feeds them.</summary>
	public static Touch[] touches { get; set; } = new Touch[0];
	public static bool[] mouseDown { get; set; } = new bool[3];
	public static int touchCount => touches.Length;
	public static bool GetMouseButtonDown (int button) => mouseDown[button];
}

public static class Screen {
	/// <summary>
	/// Fixed at 1024 by 768 here; Unity reports the size of the actual screen or window.
	/// </summary>
	public static int width => 1024;
	public static int height => 768;
}

public static class Cursor { public static bool visible = true; }
public static class QualitySettings { public static int level; public static void SetQualityLevel (int index) { level = index; } }
public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

public static class RenderSettings {
	public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
	public static bool fog;
	public static float fogDensity, fogStartDistance, fogEndDistance;
	public static FogMode fogMode = FogMode.ExponentialSquared;
	public static Color fogColor;
}

public class AudioClip : Object { public AudioClip (string name) { this.name = name; } }
public class Texture : Object {}
public class Texture2D : Texture { public Texture2D (string name) { this.name = name; } }
public class Sprite : Object { public Sprite (string name) { this.name = name; } }
public class Material : Object { public Texture mainTexture; }

public static class AudioListener { public static float volume = 1; }

public class AudioSource : Behaviour {
	AudioClip current;
	public float volume = 1, pitch = 1;
	public bool loop, isPlaying;
	public AudioClip lastOneShot { get; private set; }
	// A new clip stops the source.
	public AudioClip clip { get => current; set { current = value; isPlaying = false; } }
	/// <summary>
	/// isPlaying stays true until Stop or a new clip is set; in Unity it turns false when a
	/// non-looping clip ends.
	/// </summary>
	public void Play () => isPlaying = current != null;
	public void Stop () => isPlaying = false;
	public void PlayOneShot (AudioClip shot) => lastOneShot = shot;
}

public class AnimationClip : Object { public AnimationClip (string name) { this.name = name; } }

public class AnimationState {
	public string name;
	public float speed = 1, length = 1;
	internal float startTime = -1;
}

public class Animation : Behaviour {
	public AnimationClip clip;
	Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
	string playing;

	// A state is made on first use.
	public AnimationState this[string stateName] {
		get {
			// Any name yields a state here, one second long unless set; Unity gives null for a
			// name with no added clip.
			if (!states.TryGetValue(stateName, out AnimationState s)) states[stateName] = s = new AnimationState { name = stateName };
			return s;
		}
	}
	public bool Play () => Play(clip.name);
	/// <summary>
	/// True for any name; Unity returns false when no such clip can be played.
	/// </summary>
	public bool Play (string stateName) { this[stateName].startTime = Time.time; playing = stateName; return true; }
	/// <summary>
	/// No blend here; Unity fades over 0.3 seconds by default.
	/// </summary>
	public void CrossFade (string stateName) => Play(stateName);
	// A played clip counts as playing for its length.
	public bool IsPlaying (string stateName) {
		AnimationState s = this[stateName];
		return playing == stateName && s.startTime >= 0 && (Time.time - s.startTime) * Math.Abs(s.speed) < s.length;
	}
	internal override void OnClone () { states = new Dictionary<string, AnimationState>(); playing = null; }
}

public class Camera : Behaviour { public float fieldOfView = 60; }

public class GUITexture : Behaviour {
	public Rect pixelInset;
	public Rect GetScreenRect () => pixelInset;
}

public class Renderer : Component {
	public bool enabled = true;
	/// <summary>
	/// One shared instance; Unity's material getter returns a per-renderer copy on first access.
	/// </summary>
	public Material material = new Material();
	internal override void OnClone () { material = new Material { name = material.name, mainTexture = material.mainTexture }; }
}
}

namespace UnityEngine.UI {
public class Image : Behaviour {
	public Sprite sprite;
	public Color color = Color.white;
}

public class Text : Behaviour {
	public string text = "";
}
}
