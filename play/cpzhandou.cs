// play: scene "cpzhandou", the help screen: the battle's parts as buttons that tell jcscript
// their name (namebutton), the text panel (its "close" covers the screen) and the ring.
using UnityEngine;

static partial class scenes {
	public static void cpzhandou() {
		camera();
		GameObject go = obj("jc");
		jcscript jc = go.AddComponent<jcscript>();
		jc.loading = cover();
		jc.quan = obj("quan").transform;
		jc.sm = obj("sm", go);
		jc.txt = text(obj("smtxt", jc.sm));
		part(jc, "close", jc.sm, 0, 0).size = new Vector2(8.4f, 5);
		string[] parts = { "unityj", "bunit1", "bunit2", "bunit3", "bunitboss", "uskill1", "uskill2",
			"uskill3", "skillyj", "hpshiqi", "mpexp", "zhiy", "renkou", "chengbao", "jinbi", "exp" };
		for (int i = 0; i < parts.Length; i++) part(jc, parts[i], go, -3.5f + 0.5f * i, -2.1f);
		part(jc, "tuichu", go, -3.71f, 2.1f);
		part(jc, "background", go, 0, 0.5f).size = new Vector2(8, 2.5f);
	}

	static BoxCollider2D part(jcscript jc, string name, GameObject parent, float x, float y) {
		GameObject b = obj(name, parent, x, y);
		sprite(b);
		namebutton n = b.AddComponent<namebutton>();
		n.target = jc;
		n.method = "clickbt";
		return button(b, 0.45f, 0.45f);
	}
}
