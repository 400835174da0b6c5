// Stand-in for Unity's physics queries: Physics.Raycast against box colliders on layers. The nearest hit
// wins; a collider the ray starts inside is passed over, as in Unity.
using System;

namespace UnityEngine {

public class Collider : Component {
	public bool enabled = true;
}

public class BoxCollider : Collider {
	public Vector3 center;
	public Vector3 size = Vector3.one;

	// Distance along the ray to the box, or -1: the ray is taken into the box's own frame.
	internal float Hit (Vector3 origin, Vector3 dir, float maxDistance) {
		Quaternion inv = Quaternion.Inverse(transform.rotation);
		Vector3 s = transform.lossyScale, o = inv * (origin - transform.position), d = inv * dir;
		o = new Vector3(o.x / s.x, o.y / s.y, o.z / s.z);
		d = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
		Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
		float near = float.NegativeInfinity, far = float.PositiveInfinity;
		float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
		for (int i = 0; i < 3; i++) {
			if (Math.Abs(ds[i]) < 1e-9f) {
				if (os[i] < mins[i] || os[i] > maxs[i]) return -1;
				continue;
			}
			float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
		}
		if (near > far || near < 0 || near > maxDistance) return -1;
		return near;
	}
}

public struct RaycastHit {
	public Collider collider { get; internal set; }
	public Vector3 point { get; internal set; }
	public float distance { get; internal set; }
	/// <summary>
	/// Always the collider's own transform here, while Unity gives the transform of the collider's
	/// Rigidbody when it has one.
	/// </summary>
	public Transform transform => collider?.transform;
}

public static class Physics {
	public static bool Raycast (Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => Raycast(origin, direction, out _, maxDistance, layerMask);

	public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
		hitInfo = default;
		Vector3 dir = direction.normalized;
		float best = float.PositiveInfinity;
		// Only box colliders are tested here, while Unity also casts against sphere, capsule and
		// mesh colliders.
		foreach (BoxCollider box in Engine.colliders) {
			GameObject g = box.gameObject;
			if (!box.enabled || box.destroyed || (layerMask & (1 << g.layer)) == 0 || !g.inScene || !g.activeInHierarchy) continue;
			float t = box.Hit(origin, dir, maxDistance);
			if (t >= 0 && t < best) { best = t; hitInfo = new RaycastHit { collider = box, point = origin + dir * t, distance = t }; }
		}
		return hitInfo.collider != null;
	}
}
}
