// The battle (scene "zhandou"): a battle won and lost, its rules, research, the hunt, the skills.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a fresh battle with battle(), drives it with text commands (click, wait, show)
/// through Program.run, then searches the printed screen or reads the scene's scripts directly.
/// </summary>
public class battletests {
	/// <summary>
	/// The scene's controler, found once per test by battle(); enemy() and the tests spawn from its
	/// emys and units prefab arrays.
	/// </summary>
	controler ctl;

	static string run(string command) {
		return Program.run(command);
	}

	// A level started as the map starts it (single-player, level 1, faction zu).
	void battle(int zu) {
		// A new temp file for the prefs, so no saved progress carries from one test to the next.
		Program.start(Path.GetTempFileName());
		playdata.isnet = false;
		playdata.myzu = zu;
		playdata.cpid = 1;
		playdata.lg = 0;
		// A fixed seed, so the random draws repeat from run to run and the asserts on cards and
		// waves hold.
		Random.InitState(3);
		Engine.load("zhandou");
		Engine.step();
		ctl = GameObject.Find("controler").GetComponent<controler>();
	}

	static GameObject spawn(GameObject prefab, float x, float y) {
		return Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
	}

	/// <summary>
	/// Gives the spawned enemy hp as all three of init's arguments.
	/// </summary>
	emyscript enemy(int id, float x, float y, int hp) {
		emyscript e = spawn(ctl.emys[id], x, y).GetComponent<emyscript>();
		e.init(hp, hp, hp);
		return e;
	}

	/// <summary>
	/// Only active objects count, so destroyed or hidden clones drop out of the lengths asserted.
	/// </summary>
	static GameObject[] all(string name) {
		return Engine.objects.Where(o => o.name == name && o.activeInHierarchy).ToArray();
	}

	/// <summary>
	/// The sprite name on the i-th active card, 0-based, in Engine.objects order.
	/// </summary>
	static string face(int i) {
		return all("card(Clone)")[i].GetComponent<SpriteRenderer>().sprite.name;
	}

	// The 1-based number of the road card in the newest column.
	static int road() {
		// FindLastIndex gives -1 when no card shows road, so the result is then 0.
		return all("card(Clone)").ToList().FindLastIndex(c => c.GetComponent<SpriteRenderer>().sprite.name == "road") + 1;
	}

	[Fact]
	public void won() {
		battle(0);
		cpdata.loadsv();
		cpdata.setgsid(0);
		cpdata.setzz(0);
		run("click bunit3");
		run("wait 9");
		// The siege unit crossed: 150 off the enemy castle's 1000.
		Assert.Equal(0.85f, GameObject.Find("emyhpbar").transform.localScale.x, 3);
		ctl.makeajb(new int[] {150, 850, 10, 3, 0, 0}, 0);
		Assert.Contains("youwin: YOUWIN", run("show"));
		// Reloading the save shows the win was written: field 2 of getss(0) is now "1".
		cpdata.loadsv();
		Assert.Equal("1", cpdata.getss(0)[2]);
		run("click tuichu");
		run("wait 1.1");
		Assert.Equal("campaign", Engine.scene);
	}

	[Fact]
	public void lost() {
		battle(1);
		// Opens the hunt first, so the last assert can see that the end closed it.
		run("click unityj");
		// An arrow from the second enemy prefab at x -2 carrying 500 damage, the whole 500 hp that
		// the next assert sees at 0.
		jianscript arrow = spawn(ctl.emys[1].GetComponent<emyscript>().jians, -2f, 0.2f).GetComponent<jianscript>();
		arrow.setdmg(500);
		string s = run("wait 1");
		Assert.Contains("hpnum: 0/500", s);
		Assert.Contains("youlose: YOULOSE", s);
		Assert.DoesNotContain("warntxt", s);
		// The end closes the hunt.
		Assert.DoesNotContain("card(Clone)", s);
	}

	[Fact]
	public void surrender() {
		battle(0);
		run("click tuichu");
		run("click tuichu");
		run("wait 1");
		run("click tuichu");
		// The fourth press of tuichu still gives no YOULOSE; only the fifth surrenders.
		Assert.DoesNotContain("YOULOSE", run("click tuichu"));
		string s = run("click tuichu");
		Assert.Contains("youlose: YOULOSE", s);
		Assert.Contains("warntxt: 您已投降", s);
	}

	[Fact]
	public void hiring() {
		battle(0);
		// The first hire leaves 40 gold, a second is refused for gold, and bunitboss is refused
		// until getshiqi(100).
		Assert.Contains("gold: 40", run("click bunit3"));
		Assert.Contains("warntxt: 金钱不够。", run("click bunit3"));
		Assert.Contains("warntxt: 不能训练", run("click bunitboss"));
		ctl.getshiqi(100);
		run("click bunitboss");
		Assert.Single(all("Human-boss(Clone)"));
	}

	// Hired soldiers take populace; a free unit that dies gives none back, a hired one does.
	[Fact]
	public void populace() {
		battle(0);
		ctl.getmoney(1000);
		// Ten hires plus the five free melee units of uskill2 make 15, the count asserted below.
		for (int i = 0; i < 10; i++) run("click bunit1");
		run("click uskill2");
		GameObject[] melee = all("Human-melee(Clone)");
		// Index 14 is the last spawned, one of the skill's free units; its death frees no
		// populace, so the next hire still meets ppnum 0.
		melee[14].GetComponent<myemyscript>().getdamage(1000);
		string s = run("click bunit1");
		Assert.Contains("ppnum: 0", s);
		Assert.Contains("warntxt: 人口已满", s);
		Assert.Equal(15, all("Human-melee(Clone)").Length);
		// melee[0] was hired, so its death gives one back: ppnum goes to 1 and the next hire makes
		// 16.
		melee[0].GetComponent<myemyscript>().getdamage(1000);
		Assert.Contains("ppnum: 1", run("wait 0.1"));
		run("click bunit1");
		Assert.Equal(16, all("Human-melee(Clone)").Length);
	}

	[Fact]
	public void trade() {
		battle(0);
		// A 150-hp enemy one unit right of a 100-hp melee unit; after a second the unit has died
		// and the enemy is down 100, to 50.
		emyscript e = enemy(2, 0, 0.8f, 150);
		spawn(ctl.units[0], -1, 0.8f).GetComponent<myemyscript>().init(100, 1f);
		string s = run("wait 1");
		Assert.Equal(50, e.hp);
		Assert.Contains("Human-melee(Clone) [die]", s);
	}

	// An enemy of a wave that appears on an own unit dies at once: it is paid for and removed.
	[Fact]
	public void killedonarrival() {
		battle(0);
		run("wait 5.9");
		// Five units at x 3.9 in rows 0.6 apart, y 0.8, 0.2, -0.4, -1.0 and -1.6, so the wave
		// arriving in the next wait lands on them.
		for (int r = 0; r < 5; r++) spawn(ctl.units[0], 3.9f, 0.8f - 0.6f * r).GetComponent<myemyscript>().init(1000, 1f);
		run("wait 2");
		Assert.Empty(Engine.errors);
		Assert.DoesNotContain(Engine.objects, o => o.name.StartsWith("enemy-") && o.activeInHierarchy);
		// A shiqibar scale above 0 shows the removed enemies were paid for.
		Assert.True(ctl.hm.shiqibar.localScale.x > 0);
	}

	[Fact]
	public void herokill() {
		battle(0);
		enemy(0, 0, 0.2f, 20).exp = 10;
		// A click at the enemy's point (0, 0.2); the 20-hp kill brings gold to 120 and, from its
		// exp of 10, 5 points.
		run("click background 0 0.2");
		string s = run("wait 1");
		Assert.Contains("gold: 120", s);
		Assert.Contains("exppoints: 5", s);
	}

	[Fact]
	public void research() {
		battle(1);
		Assert.Contains("rs0=cs5 rs1=hs7 rs2=hs8 rs3=hs9", run("click skillyj"));
		// A research takes two clicks of its button; the screen after the second shows the effect.
		run("click cs1");
		string s = run("click cs1");
		Assert.Contains("hpnum: 700/700", s);
		Assert.Contains("ppnum: 15", s);
		Assert.Contains("lv0: 1", s);
		Assert.Contains("skillst: 等级：1    700  15", s);
		ctl.getexp(10);
		run("click rs1");
		s = run("click rs1");
		Assert.Contains("skillst: 等级：1    6s", s);
		Assert.Contains("exppoints: 4", s);
		ctl.getshiqi(50);
		run("click rs0");
		run("click rs0");
		// After 100 damage, the 10 s wait with rs0 bought leaves hp at 610 of 700.
		ctl.getdamage(100);
		Assert.Contains("hpnum: 610/700", run("wait 10"));
		// The gold-mine icon, on no faction's panel: support units then bring 20 gold, not 10.
		reseachscript rs = ctl.reseach.GetComponent<reseachscript>();
		ctl.getshiqi(100);
		rs.clickbutton("cs7");
		rs.clickbutton("cs7");
		s = run("show");
		Assert.Contains("skillst: 等级：2    +10", s);
		Assert.Contains("hpnum: 610/700", s);
		Assert.Contains("gold: 10", s);
		// Ten seconds later gold rose from 10 to 30, the 20 of the gold-mine research.
		Assert.Contains("gold: 30", run("wait 10"));
	}

	[Fact]
	public void researchwarnings() {
		battle(0);
		run("click skillyj");
		run("click cs1");
		run("click cs1");
		run("click cs2");
		Assert.Contains("warntxt: 金币不够", run("click cs2"));
		run("click hs1");
		Assert.Contains("warntxt: 没有足够的技能点数", run("click hs1"));
		// rs0 without enough shiqi is refused, and levels 1, 3 and 4 stay 0.
		run("click rs0");
		string s = run("click rs0");
		Assert.Contains("warntxt: 士气不足", s);
		Assert.Contains("lv1: 0", s);
		Assert.Contains("lv3: 0", s);
		Assert.Contains("lv4: 0", s);
		// An unknown id shows message 0.
		ctl.warn.showwarn(30);
		Assert.Contains("warntxt: 对不起，没有这个错误信息。", run("show"));
	}

	[Fact]
	public void hunt() {
		battle(2);
		run("click unityj");
		// With road card r (1-based), r % 3 + 1 is the next card in its column, wrapping 3 to 1 (r
		// = 3 gives 1), and r % 3 is that same card 0-based.
		run("click card(Clone) " + (road() % 3 + 1));
		Assert.Contains(face(road() % 3), new[] {"gold", "exp", "unit", "heal", "nothing"});
		// Eight more columns, five seconds apart, each followed along its road card.
		for (int i = 0; i < 8; i++) {
			run("wait 5");
			run("click card(Clone) " + road());
		}
		run("wait 5");
		// One column plus eight makes nine of three cards, so card 27 is the last one; it shows
		// one of the big rewards.
		run("click card(Clone) 27");
		Assert.Contains(face(26), new[] {"biggold", "bigexp", "fiveunits"});
		run("click unityj");
		run("click unityj");
		// After two more clicks of unityj only three cards are active; sorted by name their faces
		// are closed, closed, road.
		Assert.Equal(new[] {"closed", "closed", "road"}, Enumerable.Range(0, 3).Select(face).OrderBy(f => f));
	}

	[Fact]
	public void huntcooldown() {
		battle(1);
		run("click unityj");
		int r = road();
		// A wrong card clicked after the road stays closed: still closed 3.5 s later, turned once
		// 4 s have passed.
		run("click card(Clone) " + r);
		int other = r % 3 + 1;
		run("click card(Clone) " + other);
		Assert.Equal("closed", face(other - 1));
		run("wait 3.5");
		run("click card(Clone) " + other);
		Assert.Equal("closed", face(other - 1));
		run("wait 0.5");
		run("click card(Clone) " + other);
		Assert.NotEqual("closed", face(other - 1));
	}

	[Fact]
	public void humanskills() {
		battle(0);
		run("click uskill1 0 -1");
		run("click uskill2");
		string s = run("click uskill3");
		// The three skills leave 50 of 100 mana and five melee units.
		Assert.Contains("mpnum: 50/100", s);
		Assert.Contains("ppnum: 10", s);
		Assert.Equal(5, all("Human-melee(Clone)").Length);
		run("click background 3 0.2");
		Assert.Equal(100, GameObject.Find("jian(Clone)").GetComponent<myjianscript>().hittimes);
		run("wait 10");
		// After 10 s the support unit stands at y -1, the height uskill1 was clicked at.
		Assert.Equal(-1f, GameObject.Find("Human-support(Clone)").transform.position.y, 3);
	}

	[Fact]
	public void windskills() {
		battle(1);
		run("click uskill1 0 0");
		Assert.Equal(50, playdata.fenjy);
		run("click uskill2");
		Assert.Equal(5, all("jian(Clone)").Length);
		run("wait 1");
		emyscript e = enemy(0, -1, 0.2f, 100);
		// The enemy at (-1, 0.2) is then the target of uskill3 through the background click.
		run("click uskill3");
		run("click background -1 0.2");
		run("wait 2.5");
		// 30 (downwind) then poison ticks of 9.
		Assert.Equal(100 - 30 - 9 * 3, e.hp);
		run("wait 3");
		Assert.Equal(100, playdata.fenzy);
	}

	[Fact]
	public void hillskills() {
		battle(2);
		emyscript e = enemy(0, 1, 0.2f, 100);
		run("click uskill1 1 0.2");
		run("click uskill3");
		run("click background 1 0.2");
		run("wait 1");
		// Hit by uskill1 and uskill3 at its point, the enemy's money is 20 and its speed 0.25.
		Assert.Equal(20, e.money);
		Assert.Equal(0.25f, e.speed, 3);
		// uskill2 then sends a fireball whose screen line shows three shells.
		Assert.Contains("fireball(Clone): shell x3", run("click uskill2"));
	}

	[Fact]
	public void mpwarning() {
		battle(0);
		// Three uskill2 casts spawn five melee each (15); the fourth is refused for mana and adds
		// none.
		for (int i = 0; i < 3; i++) run("click uskill2");
		string s = run("click uskill2");
		Assert.Contains("warntxt: 法力不足。", s);
		Assert.Equal(15, all("Human-melee(Clone)").Length);
	}
}
