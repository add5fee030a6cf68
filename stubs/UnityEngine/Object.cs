// Stand-in for the Unity engine (not Unity): Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform with the members the game's scripts call, plus what the host (play/) needs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		string objname = "";
		internal bool destroyed;
		public virtual string name { get { return objname; } set { objname = value; } }

		static bool dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			if (dead(a) || dead(b)) return dead(a) && dead(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && dead(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object { return Engine.clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return Engine.clone(original, position, rotation);
		}
		public static void Destroy(Object o, float t = 0f) { Engine.destroy(o, t); }
		public static void DontDestroyOnLoad(Object o) {
			GameObject g = o as GameObject ?? ((Component)o).gameObject;
			g.transform.root.gameObject.persist = true;
		}
	}

	public class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool active = true, template, persist;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws for a tag not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name = "New Game Object") {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			comps.Add(transform);
			Engine.objects.Add(this);
		}
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool v) {
			active = v;
			if (v && !Engine.loading) Engine.awake(this);
		}
		public T GetComponent<T>() {
			foreach (Component c in comps) if (c is T t && !c.destroyed) return t;
			return default(T);
		}
		public T[] GetComponents<T>() {
			List<T> l = new List<T>();
			foreach (Component c in comps) if (c is T t && !c.destroyed) l.Add(t);
			return l.ToArray();
		}
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			comps.Add(c);
			if (!Engine.loading) Engine.awake(this);
			return c;
		}
		public void SendMessage(string method, object value = null) {
			foreach (Component c in comps.ToArray()) if (c is MonoBehaviour) Engine.call(c, method, value);
		}
		public static GameObject Find(string name) {
			foreach (GameObject g in Engine.objects) if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }
	}

	public class Behaviour : Component {
		/// <summary>
		/// Enabled is a plain field in this stub, so setting it calls no OnEnable or OnDisable, as
		/// Unity's property does.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float until;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.routines.Add(c);
			Engine.resume(c);
			return c;
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform up;
		internal List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return up; }
			set { SetParent(value); }
		}
		public void SetParent(Transform p, bool worldPositionStays = true) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (up != null) up.children.Remove(this);
			up = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
		}
		public Transform root { get { return up == null ? this : up.root; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 lossyScale {
			get { return up == null ? localScale : Vector3.Scale(up.lossyScale, localScale); }
		}
		public Quaternion rotation {
			get { return up == null ? localRotation : up.rotation * localRotation; }
			// This setter subtracts the parent's Euler angles, which matches Unity's quaternion
			// inverse only for turns about z.
			set { localRotation = up == null ? value : Quaternion.Euler(value.eulerAngles - up.rotation.eulerAngles); }
		}
		public Vector3 position {
			get { return up == null ? localPosition : up.TransformPoint(localPosition); }
			set { localPosition = up == null ? value : up.InverseTransformPoint(value); }
		}
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 d = Quaternion.Euler(-rotation.eulerAngles) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}
	}
}
