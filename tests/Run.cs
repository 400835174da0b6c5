// Starts the game through the start program (host/), with prefs in memory and the log captured.
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Run : IDisposable {
	readonly StringWriter log = new StringWriter();

	public Run (bool star = false, string lang = "English", int seed = 1, string prefs = null) {
		Engine.Output = log;
		Social.reported.Clear();
		Game.Start(star, lang, prefs, seed);
	}

	public string Log => log.ToString();
	public void Do (params string[] commands) { foreach (string c in commands) Game.Command(c); }
	public static GameObject Find (string name) => GameObject.Find(name);
	public static T Get<T> (string name) where T : class => GameObject.Find(name).GetComponent<T>();
	public static T[] All<T> () where T : class => Engine.SceneObjects.Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();

	public static playerScript Player => Get<playerScript>("player");
	public static guiScript Gui => Get<guiScript>("Gui");
	public static setupScript Setup => Get<setupScript>("setup");
	public static string Text (string name) => Get<UnityEngine.UI.Text>(name).text;

	/// <summary>From the menu to the run.</summary>
	public void Play () => Do("wait 1", "press menu startGame", "wait 3.5");

	/// <summary>The bull's lane, from its distance to the edge proxy on its right: 1, 2 or 3.</summary>
	public static int Lane () {
		Transform p = Find("player").transform;
		Physics.Raycast(p.position, p.right, out RaycastHit hit, 2, 1 << Scenes.Proxy);
		return (int)Math.Round((hit.distance - 0.3f) / 0.4f) + 1;
	}

	/// <summary>A copy of a prefab on the track, the given distance ahead of the bull.</summary>
	public static GameObject Ahead (GameObject prefab, float distance) {
		Transform p = Find("player").transform;
		return (GameObject)UnityEngine.Object.Instantiate(prefab, p.position + p.forward * distance, p.rotation);
	}

	/// <summary>Where a point lies from the bull: x to its right, z ahead.</summary>
	public static Vector3 FromBull (Vector3 point) {
		Transform p = Find("player").transform;
		return Quaternion.Inverse(p.rotation) * (point - p.position);
	}

	public void Dispose () => Engine.Output = Console.Out;
}
