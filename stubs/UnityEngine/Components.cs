// Stand-in for the Unity engine (not Unity): the built-in components the scripts use. Art is a blank
// placeholder with a name; sound and animation keep only their state, which the host reads.
using System.Collections.Generic;

namespace UnityEngine {
	public class Sprite : Object {
		public Sprite(string name) { this.name = name; }
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class TextMesh : Component {
		public string text = "";
		public float characterSize = 1f;
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		// A trigger stays set: no state machine here consumes it.
		public void SetTrigger(string name) { bools[name] = true; }
		public IEnumerable<string> on { get { foreach (var b in bools) if (b.Value) yield return b.Key; } }
	}

	public class AudioSource : Behaviour {
		public void Play() { }
		public void Stop() { }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
	}

	public abstract class Collider2D : Behaviour {
		internal abstract Vector2 half { get; }
		internal abstract bool round { get; }
		internal bool overlaps(Collider2D o) {
			Vector3 a = transform.position, b = o.transform.position;
			float dx = System.Math.Abs(a.x - b.x), dy = System.Math.Abs(a.y - b.y);
			if (round && o.round) return new Vector2(dx, dy).magnitude < half.x + o.half.x;
			if (round || o.round) {
				Collider2D box = round ? o : this, circle = round ? this : o;
				float ex = System.Math.Max(0, dx - box.half.x), ey = System.Math.Max(0, dy - box.half.y);
				return new Vector2(ex, ey).magnitude < circle.half.x;
			}
			return dx < half.x + o.half.x && dy < half.y + o.half.y;
		}
		public bool OverlapPoint(Vector2 p) {
			Vector3 c = transform.position;
			float dx = System.Math.Abs(p.x - c.x), dy = System.Math.Abs(p.y - c.y);
			return round ? new Vector2(dx, dy).magnitude <= half.x : dx <= half.x && dy <= half.y;
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 half {
			get { Vector3 s = transform.lossyScale; return new Vector2(System.Math.Abs(size.x * s.x) / 2, System.Math.Abs(size.y * s.y) / 2); }
		}
		internal override bool round { get { return false; } }
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal override Vector2 half {
			get { float r = System.Math.Abs(radius * transform.lossyScale.x); return new Vector2(r, r); }
		}
		internal override bool round { get { return true; } }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 2.5f;
		public static Camera main {
			get {
				foreach (GameObject g in Engine.objects) {
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() != null) return g.GetComponent<Camera>();
				}
				return null;
			}
		}
		float width { get { return orthographicSize * Screen.width / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * width, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / width + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
		}
	}
}
