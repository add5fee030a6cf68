// play: scene "netwar", the LAN lobby: Hostgame with its panels (their animators only keep their
// bools), the address box and keypad, the host and join buttons, both sides' faction pickers, the
// rich-mode and difficulty buttons, "messageget" (Message and its NetworkView), the warning panel.
using UnityEngine;

static partial class scenes {
	public static void netwar() {
		camera();
		GameObject go = obj("netwar");
		Hostgame h = go.AddComponent<Hostgame>();
		h.auds = go.AddComponent<AudioSource>();
		h.warn = warning();
		h.loading = cover();
		h.sounds = sounds(5);
		// messageget carries Message and NetworkView on one object, as the battle scene also
		// builds it.
		h.mb = obj("messageget");
		h.mb.AddComponent<Message>();
		h.mb.AddComponent<NetworkView>();

		h.mainjoin = lobbypanel("mainjoin", go);
		// Lobby buttons send clickbutton with their own name to Hostgame, through namebutton's
		// default method.
		lobbybutton("starthost", h.mainjoin, h, -1, 0.5f);
		lobbybutton("starthost1", h.mainjoin, h, -1, -0.5f);
		h.clientjoin = lobbypanel("clientjoin", go);
		h.iphost = text(obj("iphost", h.clientjoin.gameObject, 1.5f, 1.5f));
		string keys = "1234567890dc";
		// Twelve keys, num1 to num0 and then numd and numc, in three columns 0.6 apart: the fifth
		// key, i 4, lands in column 1, row 1, at (1.4, 0.2).
		for (int i = 0; i < keys.Length; i++) lobbybutton("num" + keys[i], h.clientjoin, h, 0.8f + 0.6f * (i % 3), 0.8f - 0.6f * (i / 3));
		lobbybutton("startclient", h.clientjoin, h, 1.5f, -1.8f);
		h.backtom = lobbypanel("backtom", go);
		lobbybutton("backtomenu", h.backtom, h, -3.5f, -2);

		h.joinleft = lobbypanel("joinleft", go);
		GameObject left = h.joinleft.gameObject;
		h.forceback = obj("forceback", left).transform;
		h.mcb = new Transform[6];
		h.ocb = new Transform[6];
		// Only the own side's six faction boxes are buttons; the rival's ocb boxes further down
		// are plain objects.
		for (int i = 0; i < 6; i++) h.mcb[i] = lobbybutton("myz" + i, h.joinleft, h, -3.4f + 0.6f * i, 1.9f).transform;
		h.mcl = obj("mcl", left).transform;
		h.zztxt = new TextMesh[4];
		// i / 2 gives the row: texts 0 and 1 sit at y 1.2, texts 2 and 3 at 0.7, all at the same
		// x.
		for (int i = 0; i < 4; i++) h.zztxt[i] = text(obj("zztxt" + i, left, -2.4f, 1.2f - 0.5f * (i / 2)));
		h.fkb = lobbybutton("fukai", h.joinleft, h, -0.32f, 1.2f);
		h.nds = obj("nds", left);
		for (int i = 0; i < 4; i++) lobbybutton("nandu" + i, h.nds.transform, h, -0.32f, 1.2f - 0.7f * i);
		// fk starts at x -10, far to the left of every other part.
		h.fk = obj("fk", left, -10, 1.2f).transform;
		h.seeob = new GameObject[6];
		string[] see = { "duel", "co-op", "duel", "co-op" };
		// The texts are mymode0, mymode1, othermode0 and othermode1, the own pair at x -2 and the
		// rival's pair at x 2.
		for (int i = 0; i < 4; i++) text(h.seeob[i] = obj((i < 2 ? "mymode" : "othermode") + i % 2, left, i < 2 ? -2 : 2, -1.5f), see[i]);
		h.seeob[4] = obj("hostset", left);
		h.seeob[5] = obj("hostsettxt", left);
		text(h.seeob[5], "host");
		h.joinright = lobbypanel("joinright", go);
		for (int i = 0; i < 6; i++) h.ocb[i] = obj("ocb" + i, h.joinright.gameObject, 0.4f + 0.6f * i, 1.9f).transform;
		h.ocl = obj("ocl", h.joinright.gameObject).transform;
		h.hostip = lobbypanel("hostip", go);
		h.iptxt = text(obj("iptxt", h.hostip.gameObject, 0, 2.2f));
		h.back = lobbypanel("backpanel", go);
		lobbybutton("back", h.back, h, -3.5f, -2);
		h.start = lobbypanel("startpanel", go);
		lobbybutton("start", h.start, h, 3.5f, -2);
		// The mode texts, the host marker, the rich-mode button and the difficulty buttons all
		// start hidden.
		foreach (GameObject g in h.seeob) g.SetActive(false);
		h.fkb.SetActive(false);
		h.nds.SetActive(false);
		h.wantc = new[] { left.GetComponent<SpriteRenderer>() };
		h.givec = new[] { sp("joinleft_en") };
	}

	/// <summary>
	/// Unlike the menu's panels there is no slide here, so setting these Animators' bools leaves
	/// their parts as they are.
	/// </summary>
	static Animator lobbypanel(string name, GameObject parent) {
		GameObject p = obj(name, parent);
		sprite(p);
		return p.AddComponent<Animator>();
	}

	static GameObject lobbybutton(string name, Component parent, Hostgame h, float x, float y) {
		GameObject b = obj(name, parent.gameObject, x, y);
		sprite(b);
		button(b, 0.5f, 0.5f);
		b.AddComponent<namebutton>().target = h;
		return b;
	}
}
