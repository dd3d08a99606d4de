// Stand-in for Unity's 2D physics (not Unity): written from the calls that the game's scripts make.
// Bodies fall and move by their velocity, are pushed out of solid colliders that belong to no body,
// and colliders that touch or overlap send the collision and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal virtual Vector2 Size => new Vector2(0, 0);

		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				// These bounds ignore rotation, which Unity's bounds take into account.
				return new Bounds(transform.position + (Vector3)offset, new Vector3(Size.x * Math.Abs(scale.x), Size.y * Math.Abs(scale.y), 0));
			}
		}

		internal Rigidbody2D body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D found = t.GetComponent<Rigidbody2D>();
					if (found != null)
					{
						return found;
					}
				}
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 Size => size;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector2 Size => new Vector2(radius * 2, radius * 2);
	}

	public class Collision2D
	{
		public Collider2D collider;
		public Transform transform => collider.transform;
	}

	public struct RaycastHit2D
	{
		internal Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>
		/// This returns the first matching collider in scene order, where Unity returns the one
		/// nearest the start.
		/// </summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) =>
			new RaycastHit2D { collider = Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && Crosses(c.bounds, start, end)) };

		static List<Collider2D> Colliders() => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();

		static bool Crosses(Bounds box, Vector2 start, Vector2 end)
		{
			float enter = 0, leave = 1;
			return Slab(start.x, end.x - start.x, box.min.x, box.max.x, ref enter, ref leave)
				&& Slab(start.y, end.y - start.y, box.min.y, box.max.y, ref enter, ref leave);
		}

		static bool Slab(float from, float way, float min, float max, ref float enter, ref float leave)
		{
			if (way == 0)
			{
				return from >= min && from <= max;
			}
			float a = (min - from) / way, b = (max - from) / way;
			enter = Math.Max(enter, Math.Min(a, b));
			leave = Math.Min(leave, Math.Max(a, b));
			return enter <= leave;
		}

		static bool Overlap(Bounds a, Bounds b, out float dx, out float dy)
		{
			dx = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
			dy = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
			return dx > 0 && dy > 0;
		}

		internal static void Step()
		{
			List<Collider2D> colliders = Colliders();
			// Bodies are pushed out only of solid colliders that have no body, so two bodies pass
			// through each other, unlike Unity.
			List<Collider2D> walls = colliders.Where(c => !c.isTrigger && c.body == null).ToList();
			HashSet<(Collider2D, Collider2D)> touchingNow = new HashSet<(Collider2D, Collider2D)>();
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
			{
				body.velocity += Vector2.up * (-9.81f * Time.deltaTime);
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
				foreach (Collider2D solid in colliders.Where(c => !c.isTrigger && c.body == body))
				{
					foreach (Collider2D wall in walls.Where(w => PushOut(body, solid, w)))
					{
						touchingNow.Add((solid, wall));
					}
				}
			}
			Report(touching, touchingNow, "OnCollision", other => new Collision2D { collider = other });
			touching = touchingNow;

			HashSet<(Collider2D, Collider2D)> overlappingNow = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && a.body != b.body && Overlap(a.bounds, b.bounds, out _, out _))
					{
						overlappingNow.Add((a, b));
					}
				}
			}
			Report(overlapping, overlappingNow, "OnTrigger", other => other);
			overlapping = overlappingNow;
		}

		static bool PushOut(Rigidbody2D body, Collider2D solid, Collider2D wall)
		{
			Bounds a = solid.bounds, b = wall.bounds;
			if (!Overlap(a, b, out float dx, out float dy))
			{
				return false;
			}
			Vector2 velocity = body.velocity;
			if (dx < dy)
			{
				float push = a.center.x < b.center.x ? -dx : dx;
				body.transform.position += new Vector3(push, 0);
				velocity.x = velocity.x * push < 0 ? 0 : velocity.x;
			}
			else
			{
				float push = a.center.y < b.center.y ? -dy : dy;
				body.transform.position += new Vector3(0, push);
				velocity.y = velocity.y * push < 0 ? 0 : velocity.y;
			}
			body.velocity = velocity;
			return true;
		}

		static void Report(HashSet<(Collider2D, Collider2D)> before, HashSet<(Collider2D, Collider2D)> now, string message, Func<Collider2D, object> about)
		{
			foreach ((Collider2D a, Collider2D b) in now)
			{
				Tell(a, b, message + (before.Contains((a, b)) ? "Stay2D" : "Enter2D"), about);
			}
			foreach ((Collider2D a, Collider2D b) in before.Where(pair => !now.Contains(pair)))
			{
				Tell(a, b, message + "Exit2D", about);
			}
		}

		static void Tell(Collider2D a, Collider2D b, string message, Func<Collider2D, object> about)
		{
			foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
			{
				Engine.SendAll(self.gameObject, message, about(other));
				GameObject bodyObject = self.body?.gameObject;
				if (bodyObject != null && bodyObject != self.gameObject)
				{
					Engine.SendAll(bodyObject, message, about(other));
				}
			}
		}

		internal static void Clear()
		{
			touching.Clear();
			overlapping.Clear();
		}
	}

	public static class Physics
	{
		/// <summary>
		/// This always returns false; Unity casts against 3D colliders.
		/// </summary>
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) => false;
	}

	public class Collision
	{
		public Transform transform;
	}
}
