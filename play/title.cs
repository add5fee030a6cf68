// play: scene "title": the title art in both languages, the language picker (hidden until the
// intro's end, Showmenu) and the loading cover that takes the game to the menu.
using UnityEngine;

static partial class scenes {
	public static void title() {
		camera();
		GameObject go = obj("title");
		S0_zi_script zi = go.AddComponent<S0_zi_script>();
		zi.zz = obj("zz", go, 0, 1);
		text(zi.zz, "标题");
		zi.yz = obj("yz", go, 0, 1);
		text(zi.yz, "Title");
		zi.loading = cover();
		zi.sounds = sounds(2);
		zi.lgs = obj("lgs", go);
		for (int i = 1; i <= 2; i++) {
			GameObject b = obj(i == 1 ? "chinese" : "english", zi.lgs, i == 1 ? -1 : 1, -1);
			sprite(b);
			button(b, 1.5f, 0.6f);
			S0_button s = b.AddComponent<S0_button>();
			s.flag = i;
			s.controler = zi;
		}
		zi.lgs.SetActive(false);
		clip(zi, "Showmenu", 2f);
	}
}
