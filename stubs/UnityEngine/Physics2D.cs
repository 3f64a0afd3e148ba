// A plain stand-in for the Unity engine's 2D physics: axis-aligned boxes, gravity, push-out from solid boxes,
// and the trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force }

	public partial class Rigidbody2D : Component
	{
		internal Vector2 force;
		public Vector2 velocity { get; set; }
		public float gravityScale { get; set; } = 1;
		public float mass { get; set; } = 1;
		public bool simulated { get; set; } = true;
		/// <summary>
		/// The angular velocity is stored but never turns the body in this stub, unlike Unity,
		/// which rotates it.
		/// </summary>
		public float angularVelocity { get; set; }
		public void AddForce(Vector2 f) => AddForce(f, ForceMode2D.Force);
		public void AddForce(Vector2 f, ForceMode2D mode) => force = force + f;
	}

	public partial class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		public bool isTrigger { get; set; }
		internal virtual Vector2 LocalSize()
		{
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			return sr != null && sr.sprite != null ? sr.sprite.size : new Vector2(1, 1);
		}

		public Bounds bounds
		{
			get {
				Vector3 s = transform.lossyScale;
				Vector2 size = LocalSize();
				Vector3 center = transform.position + transform.rotation * Vector3.Scale(s, offset);
				// The box ignores rotation here and is just the unrotated size times the scale,
				// while Unity's bounds enclose the rotated shape.
				return new Bounds(center, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
			}
		}

		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
		public bool IsTouching(Collider2D other) => other != null && Physics2D.Touching(this, other);
	}

	public partial class BoxCollider2D : Collider2D
	{
		Vector2? boxSize;
		public Vector2 size { get => LocalSize(); set => boxSize = value; }
		internal override Vector2 LocalSize() => boxSize ?? base.LocalSize();
	}

	public partial class PolygonCollider2D : Collider2D { }

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		const float Skin = 0.01f;
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		internal static void Clear() => contacts.Clear();

		// A body that is not simulated takes its colliders out of the world with it.
		static bool Live(Collider2D c) => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && (c.attachedRigidbody == null || c.attachedRigidbody.simulated);
		static Rigidbody2D Body(Collider2D c) => c.attachedRigidbody;

		static bool Overlap(Bounds a, Bounds b, float skin) =>
			a.min.x < b.max.x + skin && b.min.x < a.max.x + skin && a.min.y < b.max.y + skin && b.min.y < a.max.y + skin;

		internal static bool Touching(Collider2D a, Collider2D b) =>
			Live(a) && Live(b) && Overlap(a.bounds, b.bounds, a.isTrigger || b.isTrigger ? 0 : Skin);

		static bool Pairs(Collider2D a, Collider2D b)
		{
			// Colliders under one root never pair here, even on separate bodies, while Unity lets
			// such bodies collide.
			if (a.transform.root == b.transform.root) return false;
			Rigidbody2D ra = Body(a), rb = Body(b);
			return (ra != null || rb != null) && ra != rb;
		}

		internal static void Simulate()
		{
			float dt = World.Step;
			List<Collider2D> colliders = World.objects.Where(o => o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<Collider2D>()).Where(Live).ToList();
			foreach (Rigidbody2D rb in World.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList()) {
				if (!rb.simulated) { rb.force = Vector2.zero; continue; }
				rb.velocity = rb.velocity + (gravity * rb.gravityScale + rb.force * (1 / rb.mass)) * dt;
				rb.force = Vector2.zero;
				rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
				foreach (Collider2D mine in colliders.Where(c => !c.isTrigger && Body(c) == rb)) {
					foreach (Collider2D wall in colliders) {
						// Only colliders with no body act as walls in this stub, so two bodies
						// pass through each other, unlike Unity, which resolves those contacts
						// too.
						if (wall.isTrigger || Body(wall) != null || !Pairs(mine, wall)) continue;
						PushOut(rb, mine.bounds, wall.bounds);
					}
				}
			}

			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					if (Pairs(colliders[i], colliders[j]) && Touching(colliders[i], colliders[j])) now.Add((colliders[i], colliders[j]));
				}
			}
			foreach (var pair in now) Notify(pair, contacts.Contains(pair) ? "Stay" : "Enter");
			foreach (var pair in contacts) if (!now.Contains(pair) && !pair.Item1.destroyed && !pair.Item2.destroyed) Notify(pair, "Exit");
			contacts = now;
		}

		static void PushOut(Rigidbody2D rb, Bounds a, Bounds b)
		{
			if (!Overlap(a, b, 0)) return;
			float left = a.max.x - b.min.x, right = b.max.x - a.min.x, down = a.max.y - b.min.y, up = b.max.y - a.min.y;
			float m = Mathf.Min(left, right, down, up);
			Vector3 p = rb.transform.position;
			Vector2 v = rb.velocity;
			if (m == up) { p.y += up; if (v.y < 0) v.y = 0; }
			else if (m == down) { p.y -= down; if (v.y > 0) v.y = 0; }
			else if (m == left) { p.x -= left; if (v.x > 0) v.x = 0; }
			else { p.x += right; if (v.x < 0) v.x = 0; }
			rb.transform.position = p;
			rb.velocity = v;
		}

		static void Notify((Collider2D, Collider2D) pair, string phase)
		{
			Collider2D a = pair.Item1, b = pair.Item2;
			bool trigger = a.isTrigger || b.isTrigger;
			Deliver(a, b, trigger, phase);
			Deliver(b, a, trigger, phase);
		}

		static void Deliver(Collider2D self, Collider2D other, bool trigger, string phase)
		{
			var targets = new List<GameObject> { self.gameObject };
			Rigidbody2D body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
			object arg;
			if (trigger) arg = other;
			else {
				Rigidbody2D otherBody = other.attachedRigidbody;
				arg = new Collision2D { collider = other,
					gameObject = otherBody != null ? otherBody.gameObject : other.gameObject };
			}
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
			foreach (GameObject target in targets) World.SendToObject(target, message, arg);
		}
	}
}
