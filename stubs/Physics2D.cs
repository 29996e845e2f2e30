// Stand-in for the Unity engine (not the real thing): 2D circle colliders, trigger messages, the layer matrix and point and circle queries.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
		internal virtual float worldRadius { get { return 0; } }
		internal Vector2 center { get { return transform.position; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override float worldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); }
		}
	}

	public enum RigidbodyConstraints2D { None = 0, FreezePosition = 3 }

	public class Rigidbody2D : Component
	{
		public RigidbodyConstraints2D constraints;
		Vector2? pending;
		public Vector2 position
		{
			get { return pending ?? (Vector2)transform.position; }
			set { pending = value; }
		}
		internal void Move()
		{
			if (pending.HasValue) transform.position = new Vector3(pending.Value.x, pending.Value.y, transform.position.z);
			pending = null;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider.attachedRigidbody ? collider.attachedRigidbody.transform : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider; }
	}

	public static class Physics2D
	{
		static bool[,] ignored = new bool[32, 32];
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static void Reset()
		{
			ignored = new bool[32, 32];
			touching.Clear();
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
		}

		static List<Collider2D> Colliders(int mask)
		{
			return Engine.Active().SelectMany(g => g.components.OfType<Collider2D>())
				.Where(c => c && c.enabled && (mask & 1 << c.gameObject.layer) != 0).ToList();
		}

		static bool Overlap(Collider2D c, Vector2 point, float radius)
		{
			return Vector2.Distance(c.center, point) <= c.worldRadius + radius;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			// Direction and distance are ignored here: this gives the first collider containing
			// origin, unlike Unity, which casts along direction up to distance.
			return new RaycastHit2D { collider = Colliders(layerMask).FirstOrDefault(c => Overlap(c, origin, 0)) };
		}

		public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
		{
			// Also ignores direction and distance, returning only overlaps at origin rather than a
			// sweep.
			return Colliders(layerMask).Where(c => Overlap(c, origin, radius)).Select(c => new RaycastHit2D { collider = c }).ToArray();
		}

		internal static void Step()
		{
			foreach (Rigidbody2D body in Engine.Active().SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList()) body.Move();
			List<Collider2D> all = Colliders(-1);
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					// Unlike Unity, trigger pairs need no Rigidbody2D here, and non-trigger pairs
					// get no contact or collision messages.
					if ((a.isTrigger || b.isTrigger) && !ignored[a.gameObject.layer, b.gameObject.layer] && Overlap(a, b.center, b.worldRadius))
						now.Add((a, b));
				}
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Message(pair, "OnTriggerExit2D");
			foreach (var pair in now) Message(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			touching = now;
		}

		static void Message((Collider2D, Collider2D) pair, string message)
		{
			Send(pair.Item1, pair.Item2, message);
			Send(pair.Item2, pair.Item1, message);
		}

		static void Send(Collider2D to, Collider2D other, string message)
		{
			if (!to.gameObject) return;
			foreach (MonoBehaviour m in to.gameObject.components.OfType<MonoBehaviour>().Where(m => m.started).ToList()) Engine.Send(m, message, other);
		}
	}
}
