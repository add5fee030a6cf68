// play: scene "campaign": the map with its ten level buttons, the upgrade panel, and the way back.
using UnityEngine;

static partial class scenes {
	public static void campaign() {
		camera();
		GameObject go = obj("map");
		mapcontroler m = go.AddComponent<mapcontroler>();
		m.loading = cover();
		m.sounds = sounds(2);
		mapbt("mapback", go, m, 1, -3.5f, -2);
		mapbt("upgradebt", go, m, 2, 3.5f, -2);
		m.upgrade = obj("upgrade", go);
		text(m.upgrade, "upgrade");
		mapbt("upgradeclose", m.upgrade, m, 3, 2, 1.5f);
		// Hidden after its close button is built, so screen() does not list that button until the
		// panel is shown.
		m.upgrade.SetActive(false);
		m.lvbt = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			// Ten level buttons with flags 4 to 13, spaced 0.7 apart from x -3 and zigzagging
			// between y 0 and 1: lv1 sits at (-3, 0) with flag 4, lv10 at (3.3, 1) with flag 13.
			m.lvbt[i] = mapbt("lv" + (i + 1), go, m, 4 + i, -3 + 0.7f * i, i % 2);
		}
	}

	static GameObject mapbt(string name, GameObject parent, mapcontroler m, int flag, float x, float y) {
		GameObject b = obj(name, parent, x, y);
		sprite(b);
		button(b);
		mapbutton s = b.AddComponent<mapbutton>();
		s.controler = m;
		s.flag = flag;
		s.evsp = new Sprite[0];
		return b;
	}
}
