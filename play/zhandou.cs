// play: the scene "zhandou", the battle. The castle stands on the left, five lanes at y 0.8 to -1.6,
// the buttons below, the HUD above; units, enemies, arrows and effects are inactive prefabs.
using UnityEngine;

static partial class scenes {
	/// <summary>
	/// Faction names indexed by zu; together with kinds they make prefab names such as Human-melee.
	/// </summary>
	static string[] zus = {"Human", "WindSprite", "HillSprite"};
	static string[] kinds = {"melee", "ranged", "siege", "boss", "support"};

	public static void zhandou() {
		Camera cam = camera();
		cam.gameObject.AddComponent<gamecamera>();
		// Made before the controler, so the Find for messageget further down has an object to
		// return.
		obj("messageget").AddComponent<Message>().gameObject.AddComponent<NetworkView>();
		// The castle's 1 by 4 box, centred at y -0.4, spans y -2.4 to 1.6 and so covers all five
		// lanes.
		GameObject c = obj("controler", null, -3.7f, -0.4f);
		sprite(c, "castle");
		button(c, 1f, 4f);
		controler ctl = c.AddComponent<controler>();
		ctl.hero = sprite(obj("hero", null, -3.5f, 0.2f)).transform;
		ctl.warn = warning();
		ctl.loading = cover();
		ctl.sounds = sounds(3);
		ctl.msg = GameObject.Find("messageget").GetComponent<Message>();
		GameObject kuang = obj("kuang", null, 0.1f, -0.4f);
		button(kuang, 8.8f, 4f);
		kuang.AddComponent<kuangscript>();
		// A release on this 8.3 by 3.4 field reaches controler as "background", which shoots
		// toward the pointer.
		battlebutton(ctl, "background", 0, -0.4f, 8.3f, 3.4f);
		hud(ctl);
		buttons(ctl);
		ctl.endsc = endpanel();
		ctl.reseach = reseachpanel(ctl);
		ctl.find = findpanel(ctl);
		units(ctl);
		effects(ctl);
	}

	/// <summary>
	/// flag and flag1 both carry the name; downc is set only for uskill1, the one button whose
	/// click controler acts on only after downbutton has set drag to it.
	/// </summary>
	static skillbutton battlebutton(controler ctl, string name, float x, float y, float w = 0.6f, float h = 0.6f) {
		GameObject b = obj(name, null, x, y);
		sprite(b);
		button(b, w, h);
		skillbutton s = b.AddComponent<skillbutton>();
		s.flag = s.flag1 = name;
		s.downc = name == "uskill1";
		s.control = ctl;
		return s;
	}

	static touxiangbt switchbutton(controler ctl, string name, float x, float y, string zz, string yy) {
		GameObject b = obj(name, null, x, y);
		sprite(b, zz);
		button(b);
		touxiangbt t = b.AddComponent<touxiangbt>();
		t.flag = name;
		t.control = ctl;
		t.zz = sp(zz);
		t.yy = sp(yy);
		return t;
	}

	// Digits 0-9 and a blank, slot 0 on the right.
	static numscript number(string name, float x, float y) {
		numscript n = obj(name, null, x, y).AddComponent<numscript>();
		n.numsp = new Sprite[11];
		for (int i = 0; i < 10; i++) n.numsp[i] = sp(i.ToString());
		n.numsp[10] = sp(" ");
		n.num = new SpriteRenderer[6];
		// Slots sit at x 0, -0.2 and so on down to -1.0, so slot 0 is the rightmost; all start on
		// the blank sprite, so screen() prints nothing after the name until digits are set.
		for (int i = 0; i < 6; i++) n.num[i] = sprite(obj(name + i, n.gameObject, -0.2f * i, 0), " ");
		return n;
	}

	static void hud(controler ctl) {
		GameObject h = obj("hud", null, 0, 2.1f);
		hpandmpscript hm = h.AddComponent<hpandmpscript>();
		// The bars form two rows under the HUD, y 0.2 and 0, at x -2.5 and -0.5; the hp and mp
		// numbers sit on their bars.
		hm.hpbar = sprite(obj("hpbar", h, -2.5f, 0.2f)).transform;
		hm.shiqibar = sprite(obj("shiqibar", h, -2.5f, 0)).transform;
		hm.mpbar = sprite(obj("mpbar", h, -0.5f, 0.2f)).transform;
		hm.expbar = sprite(obj("expbar", h, -0.5f, 0)).transform;
		hm.emyhpbar = sprite(obj("emyhpbar", h, 2.5f, 0.2f)).transform;
		hm.hpnum = text(obj("hpnum", h, -2.5f, 0.2f));
		hm.mpnum = text(obj("mpnum", h, -0.5f, 0.2f));
		hm.ppnum = text(obj("ppnum", h, 1f, 0.2f));
		hm.ppnums = text(obj("ppnums", h, 1f, 0.2f));
		ctl.hm = hm;
		ctl.goldnum = number("gold", 1.6f, 1.9f);
		ctl.expnum = number("exppoints", 1.6f, 1.6f);
	}

	static void buttons(controler ctl) {
		string[] bs = {"bunit1", "bunit2", "bunit3", "bunitboss", "uskill1", "uskill2"};
		skillscript ss = obj("skills").AddComponent<skillscript>();
		ss.allsp = new SpriteRenderer[bs.Length];
		ss.allsps = new Sprite[27];
		ss.costt = new TextMesh[6];
		for (int i = 0; i < bs.Length; i++) {
			// Unit buttons start at x -3.6 in steps of 0.7; the two skills get 0.3 more, so
			// uskill1 lands at -0.5 and uskill2 at 0.2.
			skillbutton b = battlebutton(ctl, bs[i], -3.6f + 0.7f * i + (i > 3 ? 0.3f : 0), -2.2f);
			ss.allsp[i] = b.GetComponent<SpriteRenderer>();
			// costt skips the boss: unit buttons 0-2 take slots 0-2, uskill1 and uskill2 take
			// slots 3 and 4, and uskill3's cost text fills slot 5 below, in the order controler's
			// showcost passes its six prices.
			if (i != 3) ss.costt[i < 3 ? i : i - 1] = text(obj(bs[i] + "cost", b.gameObject, 0.2f, -0.2f));
		}
		// 27 icons, nine per faction: z / 9 % 3 picks the faction and z % 9 the icon, the first
		// six named after the buttons; z 13 gives WindSprite-uskill1, z 16 gives WindSprite-icon7.
		for (int z = 0; z < 27; z++) ss.allsps[z] = sp(zus[z / 9 % 3] + "-" + (z % 9 < bs.Length ? bs[z % 9] : "icon" + z % 9));
		ctl.skills = ss;
		// uskill3's sprites are fixed from the faction chosen before the scene loads; % 3 keeps
		// the index inside zus.
		string zu = zus[playdata.myzu % 3];
		touxiangbt u3 = switchbutton(ctl, "uskill3", 0.9f, -2.2f, zu + "-uskill3", zu + "-uskill3-on");
		ss.costt[5] = text(obj("uskill3cost", u3.gameObject, 0.2f, -0.2f));
		battlebutton(ctl, "skillyj", 2.4f, -2.2f);
		battlebutton(ctl, "unityj", 3.1f, -2.2f);
		switchbutton(ctl, "tuichu", -3.8f, 2.2f, "tuichu", "tuichu-wave");
		// Kept on controler, whose Start hides it unless the game is on LAN and henet is set.
		ctl.zhiybt = switchbutton(ctl, "zhiy", 2.5f, 1.8f, "zhiy-red", "zhiy-blue").gameObject;
	}

	static endscript endpanel() {
		string[] names = {"YOUWIN", "YOULOSE", "UPOLING", "DONSHENG", "UPOLINGN", "DNSHENGN", "WINAD", "NWINAD", "NLOSEAD", "LOSEAD", "RESBG"};
		GameObject e = obj("end", null, 0, 0.5f);
		endscript es = e.AddComponent<endscript>();
		es.allgo = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) {
			// Names are lowercased and stacked 0.2 apart from y 1, so the eleventh, resbg, sits at
			// y -1.
			es.allgo[i] = obj(names[i].ToLower(), e, 0, 1f - 0.2f * i);
			text(es.allgo[i], names[i]);
			es.allgo[i].SetActive(false);
		}
		// Both texts hang under winad, the seventh object, and show only when it does.
		es.txt = new TextMesh[] { text(obj("bs", es.allgo[6])), text(obj("bs2", es.allgo[6])) };
		es.wantc = new SpriteRenderer[0];
		es.givec = new Sprite[0];
		e.SetActive(false);
		return es;
	}

	// Icons in the order of their levels: cs1-cs3, the faction's castle skill, hs1-hs3, its three
	// hero skills (rs0-rs3 carry Human's flags; reseachscript swaps the other factions').
	static GameObject reseachpanel(controler ctl) {
		string[] flags = {"cs1", "cs2", "cs3", "cs4", "hs1", "hs2", "hs3", "hs4", "hs5", "hs6"};
		GameObject p = obj("reseach", null, 0, 0.3f);
		reseachscript rs = p.AddComponent<reseachscript>();
		rs.ctler = ctl;
		rs.selectkuang = sprite(obj("selectkuang", p)).transform;
		rs.allreseach = new SpriteRenderer[4];
		rs.allreseachbt = new reseachbutton[4];
		rs.allreseachlv = new TextMesh[10];
		for (int i = 0; i < 10; i++) {
			// f marks the faction-dependent icons, i 3 and i 7 to 9, which are named rs0 to rs3
			// and recorded in allreseach and allreseachbt: i 7 becomes rs1, i 9 becomes rs3.
			bool f = i == 3 || i > 6;
			GameObject b = obj(f ? "rs" + (i == 3 ? 0 : i - 6) : flags[i], p, -3.6f + 0.8f * i, 0.6f);
			SpriteRenderer r = sprite(b, flags[i]);
			button(b);
			reseachbutton rb = b.AddComponent<reseachbutton>();
			rb.fa = rs;
			rb.flag = flags[i];
			if (f) {
				rs.allreseach[i == 3 ? 0 : i - 6] = r;
				rs.allreseachbt[i == 3 ? 0 : i - 6] = rb;
			}
			// Ten level texts, one under each icon, as many as controler's lv array holds.
			rs.allreseachlv[i] = text(obj("lv" + i, p, -3.6f + 0.8f * i, 0.1f));
		}
		rs.allreseachs = new Sprite[] { sp("cs5"), sp("hs7"), sp("hs8"), sp("hs9"), sp("cs6"), sp("hs10"), sp("hs11"), sp("hs12") };
		rs.skilltt = text(obj("skilltt", p, -3.6f, -0.4f), "技能名称");
		rs.skillsm = text(obj("skillsm", p, -3.6f, -0.8f), "技能说明");
		rs.skillst = text(obj("skillst", p, -3.6f, -1.4f), "技能状态");
		p.SetActive(false);
		return p;
	}

	static findscript findpanel(controler ctl) {
		GameObject p = obj("find", null, 0, 1.2f);
		findscript fs = p.AddComponent<findscript>();
		fs.ctler = ctl;
		fs.tilitiao = sprite(obj("tili", p, -2.9f, 0.5f)).transform;
		// The card is a top-level template; cardscript reads findscript from its parent on
		// release, so each copy has to be placed under the find panel.
		GameObject card = obj("card");
		sprite(card, "closed");
		button(card);
		cardscript cs = card.AddComponent<cardscript>();
		cs.road = sp("road");
		cs.closed = sp("closed");
		string[] faces = {"path", "gold", "exp", "unit", "nothing", "biggold", "bigexp", "fiveunits", "heal"};
		cs.faces = new Sprite[faces.Length];
		for (int i = 0; i < faces.Length; i++) cs.faces[i] = sp(faces[i]);
		fs.card = prefab(card);
		p.SetActive(false);
		return fs;
	}

	// Own units and enemies, zu*5+kind; the enemy's shade child meets own units.
	static void units(controler ctl) {
		// Per-kind values indexed by id % 5: a siege unit does 150 damage and brings 3 morale, the
		// boss brings none; only ranged enemies get atkdistance 0, the rest -2.6.
		int[] dmg = {50, 60, 150, 300, 30};
		int[] shiqi = {1, 2, 3, 0, 1};
		float[] atkd = {-2.6f, 0f, -2.6f, -2.6f, -2.6f};
		// One enemy arrow template, handed only to ranged enemies.
		GameObject jians = prefab(obj("emyjian"));
		sprite(jians);
		button(jians, 0.2f, 0.1f);
		jians.AddComponent<Rigidbody2D>();
		jians.AddComponent<jianscript>().speed = 3f;
		ctl.units = new GameObject[15];
		ctl.emys = new GameObject[15];
		for (int id = 0; id < 15; id++) {
			// id 7 gives zus[1] and kinds[2], so WindSprite-siege and the enemy
			// enemy-WindSprite-siege, matching controler's zu*5+k index.
			string name = zus[id / 5] + "-" + kinds[id % 5];
			GameObject u = body(name, "myenemy");
			myemyscript m = u.AddComponent<myemyscript>();
			m.emyid = id;
			m.speed = 1f;
			m.damage = dmg[id % 5];
			m.shiqi = shiqi[id % 5];
			m.bc2d = u.GetComponent<BoxCollider2D>();
			bars(u, out m.hpbar, out m.hpbarsp, out m.hpback);
			m.bao = obj("bao", u, 0.2f, 0).transform;
			m.baosp = prefab(obj("explosion"));
			ctl.units[id] = prefab(u);

			GameObject e = body("enemy-" + name, "enemy");
			emyscript es = e.AddComponent<emyscript>();
			es.speed = 0.5f;
			es.atkdistance = atkd[id % 5];
			es.atkagl = 5f;
			es.atkagh = 10f;
			es.ismid = id % 5 == 4;
			es.jians = id % 5 == 1 ? jians : null;
			es.body = e.GetComponent<SpriteRenderer>();
			es.bc2da = e.GetComponent<BoxCollider2D>();
			es.atkp = obj("atkp", e, -0.2f, 0.1f).transform;
			bars(e, out es.hpbar, out es.hpbarsp, out es.hpback);
			GameObject s = obj("shade", e);
			s.tag = "emyshade";
			es.bc2ds = button(s, 0.4f, 0.4f);
			s.AddComponent<shadescript>().emys = es;
			// Both fire after each time the enemy Animator's atk bool turns true, at 0.3 and 0.5
			// seconds.
			clip(es, "gavedamage", 0.3f, "atk");
			clip(es, "endatk", 0.5f, "atk");
			ctl.emys[id] = prefab(e);
		}
	}

	static GameObject body(string name, string tag) {
		GameObject g = obj(name);
		g.tag = tag;
		sprite(g);
		// The text lets screen() list every live unit and enemy as a line, with repeats counted as
		// x N.
		text(g, tag == "enemy" ? "enemy" : "unit");
		button(g, 0.4f, 0.4f);
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<Animator>();
		return g;
	}

	static void bars(GameObject g, out Transform bar, out SpriteRenderer barsp, out SpriteRenderer back) {
		barsp = sprite(obj("hpbar", g, 0, 0.3f));
		back = sprite(obj("hpback", g, 0, 0.3f));
		bar = barsp.transform;
		barsp.enabled = back.enabled = false;
	}

	static void effects(controler ctl) {
		GameObject j = obj("jian");
		sprite(j);
		button(j, 0.3f, 0.1f);
		j.AddComponent<Rigidbody2D>();
		j.AddComponent<myjianscript>().speed = 6f;
		ctl.jian = prefab(j);
		GameObject f = obj("fireball");
		sprite(f);
		text(f, "shell");
		f.AddComponent<AudioSource>();
		// The shell's collider starts off; with no param its clips run once after Start, at 0.5,
		// 0.7 and 1 second.
		f.AddComponent<CircleCollider2D>().enabled = false;
		fireball fb = f.AddComponent<fireball>();
		clip(fb, "givedamage", 0.5f);
		clip(fb, "enddamage", 0.7f);
		clip(fb, "destoryit", 1f);
		ctl.fire = prefab(f);
		GameObject g = obj("wanted");
		sprite(g);
		text(g, "wanted");
		g.AddComponent<AudioSource>();
		g.AddComponent<CircleCollider2D>().radius = 1f;
		g.AddComponent<goldscript>();
		ctl.gold = prefab(g);
		// An empty template that controler's playshuye drops at a point.
		ctl.shuye = prefab(obj("shuye"));
	}
}
