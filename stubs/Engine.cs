// Stand-in for Unity's player loop: Awake, Start and Update in Unity's order, Invoke/InvokeRepeating and
// coroutines in scaled time (both stop with their owner), Destroy at the end of the frame, scene loads
// through the builders that the start program hands in, and Unity's error log for what a script throws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class YieldInstruction {}

public class WaitForSeconds : YieldInstruction {
	internal readonly float seconds;
	public WaitForSeconds (float seconds) { this.seconds = seconds; }
}

public class Coroutine : YieldInstruction {
	internal MonoBehaviour owner;
	internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
	internal float resumeTime;
	internal int resumeFrame;
	internal Coroutine waitFor;
	internal bool done;
}

public static class Engine {
	internal class Invocation { public MonoBehaviour owner; public string method; public float time, repeat; }

	internal static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
	internal static readonly List<Invocation> invokes = new List<Invocation>();
	internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
	internal static readonly List<BoxCollider> colliders = new List<BoxCollider>();
	static readonly List<Object> toDestroy = new List<Object>();
	static string pendingScene;
	static bool building;

	/// <summary>Where the log goes: what scripts print, errors, and the stand-in services' lines.</summary>
	public static TextWriter Output = Console.Out;
	/// <summary>Builds a scene's objects by name; the start program sets it.</summary>
	public static Action<string> SceneBuilder;
	public static string SceneName { get; private set; }

	public static void Log (string line) => Output.WriteLine(line);

	/// <summary>Marks an object as a prefab: kept out of the scene, copied by Instantiate.</summary>
	public static GameObject Prefab (GameObject go) { go.prefab = true; return go; }

	public static IEnumerable<GameObject> SceneObjects => objects.Where(g => g.inScene).ToList();

	public static void Reset () {
		foreach (GameObject g in objects.ToList()) Kill(g);
		objects.Clear(); behaviours.Clear(); colliders.Clear(); invokes.Clear(); coroutines.Clear(); toDestroy.Clear();
		pendingScene = null; SceneName = null;
		Time.Reset();
	}

	public static void LoadLevel (string name) => pendingScene = name;

	/// <summary>Loads a scene now: all but the DontDestroyOnLoad objects go, the builder makes the new
	/// ones, and they wake.</summary>
	public static void LoadScene (string name) {
		pendingScene = null;
		foreach (GameObject g in objects.Where(g => g.inScene && g.transform.parent == null && !g.persistent).ToList()) Kill(g);
		Sweep();
		building = true;
		try { SceneBuilder?.Invoke(name); } finally { building = false; }
		SceneName = name;
		Log("scene " + name);
		foreach (GameObject g in objects.Where(g => g.inScene && g.transform.parent == null).ToList()) AwakeTree(g);
	}

	internal static void Register (MonoBehaviour mb) {
		behaviours.Add(mb);
		if (!building && mb.gameObject.inScene && mb.gameObject.activeInHierarchy) Wake(mb);
	}

	internal static void AwakeTree (GameObject g) {
		if (building || !g.inScene || !g.activeInHierarchy) return;
		foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
		foreach (Transform child in g.transform.children.ToList()) AwakeTree(child.gameObject);
	}

	static void Wake (MonoBehaviour mb) {
		if (mb.awakened) return;
		mb.awakened = true;
		Call(mb, "Awake");
	}

	/// <summary>One frame of 1/60 s, scaled by Time.timeScale.</summary>
	public static void Frame () {
		Time.Advance(1f / 60f);
		foreach (MonoBehaviour mb in Live().Where(b => !b.started).ToList()) {
			if (!Alive(mb) || !mb.enabled) continue;
			mb.started = true;
			Call(mb, "Start");
		}
		foreach (MonoBehaviour mb in Live().Where(b => b.started).ToList())
			if (Alive(mb) && mb.enabled) Call(mb, "Update");
		foreach (Invocation inv in invokes.ToList()) {
			if (!invokes.Contains(inv) || inv.time > Time.time) continue;
			if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
			if (inv.repeat >= 0) inv.time += inv.repeat; else invokes.Remove(inv);
			Call(inv.owner, inv.method);
		}
		foreach (Coroutine co in coroutines.ToList()) {
			if (co.done) continue;
			if (!Alive(co.owner)) { co.done = true; continue; }
			if (co.waitFor != null && !co.waitFor.done) continue;
			if (co.resumeFrame > Time.frameCount || co.resumeTime > Time.time) continue;
			Step(co);
		}
		coroutines.RemoveAll(c => c.done);
		Sweep();
		if (pendingScene != null) LoadScene(pendingScene);
	}

	static IEnumerable<MonoBehaviour> Live () => behaviours.Where(b => b.gameObject.inScene && b.awakened);
	static bool Alive (MonoBehaviour mb) => !mb.destroyed && mb.gameObject.inScene && mb.gameObject.activeInHierarchy;

	/// <summary>Sends a message to every active object's behaviours, as Unity does with OnApplicationPause.</summary>
	public static void Broadcast (string method, object value) {
		foreach (MonoBehaviour mb in Live().ToList())
			if (Alive(mb) && Method(mb.GetType(), method, 1) != null) Call(mb, method, value);
	}

	static readonly Dictionary<(Type, string, int?), MethodInfo> methods = new Dictionary<(Type, string, int?), MethodInfo>();

	internal static MethodInfo Method (Type type, string name, int? args = null) {
		if (methods.TryGetValue((type, name, args), out MethodInfo known)) return known;
		return methods[(type, name, args)] = Lookup(type, name, args);
	}

	static MethodInfo Lookup (Type t, string name, int? args) {
		for (; t != null; t = t.BaseType) {
			MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				.Where(x => x.Name == name && (args == null || x.GetParameters().Length == args)).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			if (m != null) return m;
		}
		return null;
	}

	/// <summary>Calls a script's method by name; what it throws is logged, as Unity logs it, and the game goes on.</summary>
	internal static bool Call (MonoBehaviour mb, string name, params object[] args) {
		MethodInfo m = Method(mb.GetType(), name, args.Length) ?? (args.Length > 0 ? Method(mb.GetType(), name, 0) : null);
		if (m == null) return false;
		object[] pars = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
		try {
			object result = m.Invoke(mb, pars);
			if (result is IEnumerator routine) StartCoroutine(mb, routine);
		} catch (TargetInvocationException e) {
			Error(mb, name, e.InnerException);
		}
		return true;
	}

	static object Convert (object value, Type to) =>
		value is IConvertible && to != value.GetType() && typeof(IConvertible).IsAssignableFrom(to) ? System.Convert.ChangeType(value, to) : value;

	static void Error (MonoBehaviour mb, string where, Exception e) =>
		Log("error " + e.GetType().Name + " in " + mb.GetType().Name + "." + where + ": " + e.Message);

	internal static void Send (GameObject go, string method, object value, bool hasValue) {
		if (!go.activeInHierarchy) return;
		bool received = false;
		foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			received |= hasValue ? Call(mb, method, value) : Call(mb, method);
		if (!received) Log("error SendMessage " + method + " has no receiver! (" + go.name + ")");
	}

	internal static void AddInvoke (MonoBehaviour owner, string method, float delay, float repeat) {
		if (Method(owner.GetType(), method, 0) == null) {
			Log("error Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
			return;
		}
		invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
	}

	internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
		var co = new Coroutine { owner = owner };
		co.stack.Push(routine);
		coroutines.Add(co);
		Step(co);
		return co;
	}

	// Runs a coroutine to its next yield and works out when it goes on.
	static void Step (Coroutine co) {
		co.waitFor = null; co.resumeTime = 0; co.resumeFrame = Time.frameCount + 1;
		while (co.stack.Count > 0) {
			IEnumerator top = co.stack.Peek();
			bool more;
			try { more = top.MoveNext(); }
			catch (Exception e) { Error(co.owner, "coroutine", e); co.done = true; return; }
			if (!more) { co.stack.Pop(); continue; }
			switch (top.Current) {
				case WaitForSeconds w: co.resumeTime = Time.time + w.seconds; co.resumeFrame = 0; return;
				case Coroutine other: co.waitFor = other; co.resumeFrame = 0; return;
				case IEnumerator nested: co.stack.Push(nested); continue;
				default: return;
			}
		}
		co.done = true;
	}

	internal static void Destroy (Object o) { if (o != null) toDestroy.Add(o); }

	static void Sweep () {
		foreach (Object o in toDestroy.ToList()) {
			if (o is GameObject g) Kill(g);
			else if (o is Component c && !c.destroyed) { c.destroyed = true; c.gameObject.components.Remove(c); }
			else o.destroyed = true;
		}
		toDestroy.Clear();
		behaviours.RemoveAll(b => b.destroyed);
		colliders.RemoveAll(b => b.destroyed);
		invokes.RemoveAll(i => i.owner.destroyed);
		objects.RemoveAll(g => g.destroyed);
	}

	static void Kill (GameObject g) {
		if (g.destroyed) return;
		foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
		g.transform.SetParent(null, false);
		g.destroyed = true;
		foreach (Component c in g.components) c.destroyed = true;
	}

	/// <summary>Instantiate: copies the hierarchy and its components; references inside the copied hierarchy
	/// point at the copies, the rest stay.</summary>
	internal static Object Clone (Object original, Vector3? position, Quaternion? rotation) {
		GameObject source = original as GameObject ?? ((Component)original).gameObject;
		var map = new Dictionary<Object, Object>();
		GameObject CopyTree (GameObject src, Transform parent) {
			var copy = new GameObject(src.name + (parent == null ? "(Clone)" : ""), src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			copy.tag = src.tag; copy.layer = src.layer; copy.activeSelf = src.activeSelf; copy.prefab = true;
			map[src] = copy; map[src.transform] = copy.transform;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = src.transform.localPosition;
			copy.transform.localRotation = src.transform.localRotation;
			copy.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components.Where(c => !(c is Transform))) {
				// MemberwiseClone copies every field, including private ones Unity does not
				// serialize, and it leaves non-Object arrays and other references shared with the
				// original. Unity's Instantiate copies only serialized fields, gives copies of
				// serialized arrays, and starts other fields from their initializers.
				Component cc = (Component)CloneMember(c);
				cc.gameObject = copy;
				cc.OnClone();
				if (cc is BoxCollider box) colliders.Add(box);
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, copy.transform);
			return copy;
		}
		GameObject root = CopyTree(source, null);
		foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList()) {
			foreach (FieldInfo f in Fields(c.GetType())) {
				object v = f.GetValue(c);
				if (v is Object ov && map.TryGetValue(ov, out Object mapped)) f.SetValue(c, mapped);
				else if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType())) {
					Array a2 = (Array)arr.Clone();
					for (int i = 0; i < a2.Length; i++) if (a2.GetValue(i) is Object e && map.TryGetValue(e, out Object m2)) a2.SetValue(m2, i);
					f.SetValue(c, a2);
				}
			}
			if (c is MonoBehaviour mb) { mb.awakened = false; mb.started = false; behaviours.Add(mb); }
		}
		if (position.HasValue) root.transform.position = position.Value;
		if (rotation.HasValue) root.transform.rotation = rotation.Value;
		foreach (GameObject g in map.Values.OfType<GameObject>()) g.prefab = false;
		AwakeTree(root);
		return original is GameObject ? root : map[original];
	}

	static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
	static object CloneMember (object o) => memberwise.Invoke(o, null);

	static IEnumerable<FieldInfo> Fields (Type t) {
		for (; t != null && t != typeof(Component); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return f;
	}
}
}
