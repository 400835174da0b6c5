// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
// Plain, but real where the scripts rest on it: parent-child poses, `== null` once destroyed, Instantiate
// copying a prefab's hierarchy and components, Find/FindWithTag over active objects, GetComponent and
// SendMessage by name. The frame loop that drives them is Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Object {
	string objectName = "";
	internal bool destroyed;

	public virtual string name { get => objectName; set => objectName = value ?? ""; }

	public static bool operator == (Object a, Object b) {
		bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
		if (aNull || bNull) return aNull && bNull;
		return ReferenceEquals(a, b);
	}
	public static bool operator != (Object a, Object b) => !(a == b);
	public static implicit operator bool (Object o) => o != null;
	public override bool Equals (object o) => o is Object other ? this == other : o == null && destroyed;
	public override int GetHashCode () => base.GetHashCode();
	public override string ToString () => name;

	public static Object Instantiate (Object original) => Engine.Clone(original, null, null);
	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
	public static void Destroy (Object o) => Engine.Destroy(o);
	public static void DontDestroyOnLoad (Object o) {
		GameObject go = o as GameObject ?? (o as Component)?.gameObject;
		if (go != null) go.transform.root.gameObject.persistent = true;
	}
}

public class HeaderAttribute : Attribute { public HeaderAttribute (string header) {} }
public class HideInInspector : Attribute {}

public sealed class GameObject : Object {
	internal readonly List<Component> components = new List<Component>();
	internal bool activeSelf = true, persistent, prefab;
	/// <summary>
	/// A plain field here, so any string is taken; Unity throws when a tag not defined in the
	/// project is set.
	/// </summary>
	public string tag = "Untagged";
	public int layer;
	public Transform transform { get; private set; }

	public GameObject (string name, params Type[] componentTypes) {
		this.name = name;
		transform = componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
		transform.gameObject = this;
		components.Add(transform);
		Engine.objects.Add(this);
		foreach (Type t in componentTypes) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
	}

	public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	internal bool inScene => !destroyed && !transform.root.gameObject.prefab;

	public void SetActive (bool value) {
		// Deactivating only clears the flag here, whereas Unity also calls OnDisable on the
		// object's enabled behaviours.
		activeSelf = value;
		if (value) Engine.AwakeTree(this);
	}

	public T AddComponent<T> () where T : Component => (T)AddComponent(typeof(T));
	public Component AddComponent (Type t) {
		Component c = (Component)Activator.CreateInstance(t);
		c.gameObject = this;
		components.Add(c);
		if (c is BoxCollider box) Engine.colliders.Add(box);
		if (c is MonoBehaviour mb) Engine.Register(mb);
		return c;
	}

	public T GetComponent<T> () where T : class => GetComponent(typeof(T)) as T;
	public Component GetComponent (Type t) => components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
	public Component GetComponent (string typeName) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == typeName);

	public Component[] GetComponentsInChildren (Type t) {
		var found = new List<Component>();
		void Walk (Transform tr) {
			if (!tr.gameObject.activeSelf) return;
			found.AddRange(tr.gameObject.components.Where(c => !c.destroyed && t.IsInstanceOfType(c)));
			foreach (Transform child in tr.children) Walk(child);
		}
		Walk(transform);
		return found.ToArray();
	}

	public void SendMessage (string methodName) => Engine.Send(this, methodName, null, false);
	public void SendMessage (string methodName, object value) => Engine.Send(this, methodName, value, true);

	public static GameObject Find (string name) => Engine.objects.FirstOrDefault(g => g.inScene && g.activeInHierarchy && g.name == name);
	/// <summary>
	/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
	/// </summary>
	public static GameObject FindWithTag (string tag) => Engine.objects.FirstOrDefault(g => g.inScene && g.activeInHierarchy && g.tag == tag);
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	/// <summary>
	/// Read-only here; Unity's Component.tag can also be set, which sets the GameObject's tag.
	/// </summary>
	public string tag => gameObject.tag;
	public T GetComponent<T> () where T : class => gameObject.GetComponent<T>();
	public Component GetComponent (Type t) => gameObject.GetComponent(t);
	public Component GetComponent (string typeName) => gameObject.GetComponent(typeName);
	public Component[] GetComponentsInChildren (Type t) => gameObject.GetComponentsInChildren(t);
	public void SendMessage (string methodName) => gameObject.SendMessage(methodName);
	public void SendMessage (string methodName, object value) => gameObject.SendMessage(methodName, value);
	// A copy made by Instantiate gets its own state where a component holds any.
	internal virtual void OnClone () {}
}

public class Behaviour : Component {
	/// <summary>
	/// A plain field: changing it runs no OnEnable or OnDisable, which Unity's enabled property
	/// does.
	/// </summary>
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool awakened, started;

	public static void print (object message) => Engine.Log(message?.ToString() ?? "Null");

	public void Invoke (string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
	public void InvokeRepeating (string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
	public void CancelInvoke () => Engine.invokes.RemoveAll(i => i.owner == this);
	public void CancelInvoke (string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
	public Coroutine StartCoroutine (IEnumerator routine) => Engine.StartCoroutine(this, routine);
}

public enum Space { World, Self }

public class Transform : Component {
	Vector3 localPos, localScl = Vector3.one;
	Quaternion localRot = Quaternion.identity;
	Transform parentTr;
	internal readonly List<Transform> children = new List<Transform>();

	public Vector3 localPosition { get => localPos; set => localPos = value; }
	public Quaternion localRotation { get => localRot; set => localRot = value.Normalized(); }
	public Vector3 localScale { get => localScl; set => localScl = value; }
	public Vector3 lossyScale => parentTr == null ? localScl : Vector3.Scale(parentTr.lossyScale, localScl);

	public Vector3 position {
		get => parentTr == null ? localPos : parentTr.TransformPoint(localPos);
		set => localPos = parentTr == null ? value : parentTr.InverseTransformPoint(value);
	}
	public Quaternion rotation {
		get => parentTr == null ? localRot : parentTr.rotation * localRot;
		set => localRot = (parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value).Normalized();
	}

	public Vector3 forward => rotation * Vector3.forward;
	public Vector3 right => rotation * Vector3.right;
	public Vector3 up => rotation * Vector3.up;
	public Transform root => parentTr == null ? this : parentTr.root;
	public int childCount => children.Count;
	public Transform GetChild (int index) => children[index];

	public Vector3 TransformPoint (Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
	public Vector3 InverseTransformPoint (Vector3 p) {
		Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
		return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
	}

	public Transform parent { get => parentTr; set => SetParent(value, true); }

	public void SetParent (Transform p, bool worldPositionStays) {
		Vector3 pos = position; Quaternion rot = rotation;
		parentTr?.children.Remove(this);
		parentTr = p;
		p?.children.Add(this);
		if (worldPositionStays) { position = pos; rotation = rot; }
	}
	public void SetParent (Transform p) => SetParent(p, true);

	public void Translate (Vector3 v) => Translate(v, Space.Self);
	public void Translate (Vector3 v, Space relativeTo) => position += relativeTo == Space.Self ? rotation * v : v;
	public void Translate (float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
	public void Translate (float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);

	public void Rotate (Vector3 eulers) => localRotation = localRot * Quaternion.Euler(eulers);
	public void Rotate (float x, float y, float z) => Rotate(new Vector3(x, y, z));

	public void RotateAround (Vector3 point, Vector3 axis, float angle) {
		Quaternion q = Quaternion.AngleAxis(angle, axis);
		position = point + q * (position - point);
		rotation = q * rotation;
	}

	public void LookAt (Transform target) => rotation = Quaternion.LookRotation(target.position - position, Vector3.up);

}

public class RectTransform : Transform {}
}
