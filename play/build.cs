// play: the scenes' part. Helpers that build a scene's objects as the engine's scene files would:
// blank placeholder art, inactive prefabs, and the clips' animation events.
using UnityEngine;

static partial class scenes {
	static GameObject obj(string name, GameObject parent = null, float x = 0, float y = 0) {
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform, false);
		g.transform.localPosition = new Vector3(x, y);
		return g;
	}

	static Sprite sp(string name) {
		return new Sprite(name);
	}

	static Sprite[] sps(string prefix, int n) {
		Sprite[] s = new Sprite[n];
		for (int i = 0; i < n; i++) s[i] = sp(prefix + i);
		return s;
	}

	static SpriteRenderer sprite(GameObject go, string spname = null) {
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = sp(spname ?? go.name);
		return r;
	}

	static TextMesh text(GameObject go, string t = "") {
		TextMesh m = go.AddComponent<TextMesh>();
		m.text = t;
		return m;
	}

	static BoxCollider2D button(GameObject go, float w = 0.6f, float h = 0.6f) {
		BoxCollider2D b = go.AddComponent<BoxCollider2D>();
		b.size = new Vector2(w, h);
		return b;
	}

	static GameObject prefab(GameObject go) {
		return Engine.prefab(go);
	}

	static GameObject[] sounds(int n) {
		GameObject[] s = new GameObject[n];
		for (int i = 0; i < n; i++) {
			s[i] = prefab(obj("sound" + i));
			s[i].AddComponent<AudioSource>();
		}
		return s;
	}

	static void clip(MonoBehaviour target, string method, float delay, string param = null, bool value = true) {
		animevent e = target.gameObject.AddComponent<animevent>();
		e.target = target;
		e.method = method;
		e.delay = delay;
		e.param = param;
		e.value = value;
	}

	static Camera camera() {
		GameObject c = obj("Main Camera", null, 0, 0);
		c.tag = "MainCamera";
		c.transform.localPosition = new Vector3(0, 0, -10);
		return c.AddComponent<Camera>();
	}

	static GameObject cover() {
		GameObject c = obj("loadingcover");
		c.AddComponent<Animator>();
		S0_cover_script s = c.AddComponent<S0_cover_script>();
		s.closesd = obj("closesd", c).AddComponent<AudioSource>();
		s.pengsd = obj("pengsd", c).AddComponent<AudioSource>();
		s.ld = sps("loading", 2);
		s.ldgb = sprite(obj("ldgb", c));
		clip(s, "playnextscene", 1f);
		clip(s, "destoryit", 1f, "iscover");
		return prefab(c);
	}

	static warningmessage warning() {
		GameObject w = obj("warning", null, 0, 1.8f);
		w.AddComponent<Animator>();
		warningmessage m = w.AddComponent<warningmessage>();
		GameObject t = obj("warntxt", w), e = obj("warnetxt", w);
		m.txttransform = t.transform;
		m.etxttransform = e.transform;
		m.txt = text(t);
		m.etxt = text(e);
		return m;
	}
}

// An animation clip's event: with no param, target.method() once delay seconds after Start; with
// param, delay seconds after each time the Animator's bool param turns to value.
class animevent : MonoBehaviour {
	public MonoBehaviour target;
	public string method, param;
	public float delay;
	public bool value;
	float at = -1;
	bool was;

	void Start() {
		if (param == null) at = Time.time + delay;
	}

	void Update() {
		if (param != null) {
			bool now = GetComponent<Animator>().GetBool(param) == value;
			if (now && !was) at = Time.time + delay;
			was = now;
		}
		if (at >= 0 && Time.time >= at - Engine.dt / 2) {
			at = -1;
			target.SendMessage(method);
		}
	}
}

// A scene button with no script of its own (the LAN lobby's, the help screen's parts): a release on
// it calls the scene's controller method(its name), as the scene's button would.
class namebutton : MonoBehaviour {
	public MonoBehaviour target;
	public string method = "clickbutton";

	void OnMouseUp() {
		target.SendMessage(method, name);
	}
}
