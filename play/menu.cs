// play: scene "menu": the main panel, options, save slots, faction choice, delete question and
// the exit dialog prefab. A panel's parts show while its Animator's bool is on (slide, below).
using UnityEngine;

static partial class scenes {
	public static void menu() {
		camera();
		GameObject go = obj("menu");
		// The menu's own AudioSource; the options script gets it as auds further down.
		go.AddComponent<AudioSource>();
		s1_menu_controler c = go.AddComponent<s1_menu_controler>();
		c.loading = cover();
		c.sounds = sounds(3);
		c.lt = obj("lt", go, 0, 2);
		text(c.lt, "lane war");
		c.lt.SetActive(false);
		// Each panel's children follow its Animator bool through slide, so the main buttons show
		// only while "backin" is on.
		c.backanim = panel("back", go, "backin");
		menubutton("start", c.backanim, c, 1, 0, 0.9f);
		menubutton("lan", c.backanim, c, 2, 0, 0.3f);
		menubutton("options", c.backanim, c, 3, 0, -0.3f);
		menubutton("about", c.backanim, c, 18, 0, -0.9f); // a flag not listed: about
		c.saveanim = panel("save", go, "chu");
		menubutton("saveback", c.saveanim, c, 5, -3, -2);
		s1_savescript[] sv = new s1_savescript[3];
		for (int i = 0; i < 3; i++) {
			// Slots are menubuttons with flags 6 to 8 at x -2, 0 and 2, and each one also carries
			// the save script that owns the parts built below.
			GameObject slot = menubutton("slot" + (i + 1), c.saveanim, c, 6 + i, -2 + 2 * i, 0);
			sv[i] = slot.AddComponent<s1_savescript>();
			sv[i].ngm = obj("newgame" + (i + 1), slot);
			text(sv[i].ngm, "new game");
			sv[i].jl = obj("record" + (i + 1), slot);
			sv[i].sssr = sprite(sv[i].jl);
			sv[i].sps = sps("faction", 6);
			sv[i].jdtxt = text(obj("passed" + (i + 1), sv[i].jl, 0, -0.5f));
			// Delete buttons take flags 13 to 15 and hang under their slot, so they hide and show
			// with it.
			sv[i].del = menubutton("del" + (i + 1), slot.transform, c, 13 + i, 0, -1);
		}
		c.sv1 = sv[0];
		c.sv2 = sv[1];
		c.sv3 = sv[2];
		// Faction choice: zzback is 9, then human, windsprite and hillsprite are 10 to 12; the
		// delete question answers yes with 16 and no with 17.
		c.zzanim = panel("zz", go, "chu");
		menubutton("zzback", c.zzanim, c, 9, -3, -2);
		menubutton("human", c.zzanim, c, 10, -2, 0);
		menubutton("windsprite", c.zzanim, c, 11, 0, 0);
		menubutton("hillsprite", c.zzanim, c, 12, 2, 0);
		c.delanim = panel("del", go, "chu");
		menubutton("yes", c.delanim, c, 16, -1, 0);
		menubutton("no", c.delanim, c, 17, 1, 0);
		// Options slides on its own bool, "optionin", as back uses "backin", while save, faction
		// choice and delete share "chu".
		c.optionanim = panel("option", go, "optionin");
		menubutton("optionback", c.optionanim, c, 4, -3, -2);
		s1_option_script o = c.optionanim.gameObject.AddComponent<s1_option_script>();
		o.auds = go.GetComponent<AudioSource>();
		o.fa = c;
		o.butt = new GameObject[3];
		string[] names = { "sound", "chinese", "english" };
		for (int i = 0; i < 3; i++) {
			o.butt[i] = obj(names[i], o.gameObject, -1 + i, 0);
			sprite(o.butt[i]);
			button(o.butt[i]);
			s1_option_button b = o.butt[i].AddComponent<s1_option_button>();
			b.checkid = i;
			b.checkon = sp("checkon");
			b.checkoff = sp("checkoff");
			b.controler = o;
			b.others = new GameObject[0];
		}
		// The two language boxes list each other in others; sound lists none.
		o.butt[1].GetComponent<s1_option_button>().others = new[] { o.butt[2] };
		o.butt[2].GetComponent<s1_option_button>().others = new[] { o.butt[1] };
		// wantc and givec are paired by index: the save panel's renderer with save_en, the faction
		// panel's renderer with zz_en.
		c.wantc = new[] { c.saveanim.GetComponent<SpriteRenderer>(), c.zzanim.GetComponent<SpriteRenderer>() };
		c.givec = new[] { sp("save_en"), sp("zz_en") };
		c.exitgob = exitdialog();
	}

	static Animator panel(string name, GameObject parent, string param) {
		GameObject p = obj(name, parent);
		sprite(p);
		p.AddComponent<slide>().param = param;
		return p.AddComponent<Animator>();
	}

	/// <summary>
	/// Menu buttons get a 1.2 by 0.5 box and three sprites named from the button, such as start_en0
	/// to start_en2.
	/// </summary>
	static GameObject menubutton(string name, Component parent, s1_menu_controler c, int flag, float x, float y) {
		GameObject b = obj(name, parent.gameObject, x, y);
		sprite(b);
		button(b, 1.2f, 0.5f);
		S1_menu_button m = b.AddComponent<S1_menu_button>();
		m.controler = c;
		m.flag = flag;
		m.evsp = sps(name + "_en", 3);
		return b;
	}

	// The exit dialog (Back on the phone): quit (flag 1) or cancel (flag 2).
	static GameObject exitdialog() {
		GameObject e = obj("exit");
		sprite(e);
		e.AddComponent<Animator>();
		e.AddComponent<slide>().param = "chu";
		exitscript s = e.AddComponent<exitscript>();
		s.sounds = sounds(2);
		s.wantc = new[] { e.GetComponent<SpriteRenderer>() };
		s.givec = new[] { sp("exit_en") };
		string[] names = { "exitquit", "exitcancel" };
		for (int i = 0; i < 2; i++) {
			// Quit sits at x -1 and cancel at x 1, both half a unit below the dialog's centre.
			GameObject b = obj(names[i], e, -1 + 2 * i, -0.5f);
			sprite(b);
			button(b);
			exitbutton x = b.AddComponent<exitbutton>();
			x.controler = s;
			x.flag = i + 1;
			x.evsp = sps(names[i] + "_en", 3);
		}
		// Returned through prefab, like the other templates the scenes hand to their controllers.
		return prefab(e);
	}
}

// A panel's clip: it slides into view while its Animator's bool is on (its parts show) and out
// when it turns off.
class slide : MonoBehaviour {
	public string param;

	/// <summary>
	/// Every frame each direct child is set to the bool, so a SetActive done on one of them
	/// elsewhere lasts only until the next Update; grandchildren follow through activeInHierarchy.
	/// </summary>
	void Update() {
		bool on = GetComponent<Animator>().GetBool(param);
		foreach (Transform t in transform) t.gameObject.SetActive(on);
	}
}
