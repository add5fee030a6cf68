// Tests of the title, menu, exit dialog, help screen, the save slots and the campaign map, driven
// through play's scenes as a user would.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test and disposes it afterwards, so every test gets its own
/// temporary prefs file, which is removed when the test ends.
/// </summary>
public class menutests : System.IDisposable {
	string prefs = Path.GetTempFileName();

	public void Dispose() {
		File.Delete(prefs);
	}

	string run(params string[] commands) {
		string s = "";
		// Only the output of the last command is returned; earlier outputs are dropped, and an
		// empty command list gives "".
		foreach (string c in commands) s = Program.run(c);
		return s;
	}

	// A first start: the language picker, then the menu with its main panel in.
	string tomenu(string lg = "chinese") {
		// With no prefs file the start counts as a first start, which is why the language picker
		// appears before the menu.
		File.Delete(prefs);
		// Sound starts on, so the single sound click in the options test is expected to leave it
		// off.
		playdata.issdon = true;
		Program.start(prefs);
		return run("wait 2", "click " + lg, "wait 3");
	}

	static GameObject find(string name) {
		return GameObject.Find(name);
	}

	// A slot in play with faction z, made through cpdata as the menu does.
	static void slot(int i, int z) {
		// Saves are loaded before the slot and its faction are set, so the change lands on the
		// stored data.
		cpdata.loadsv();
		cpdata.setgsid(i);
		cpdata.setzz(z);
	}

	[Fact]
	public void title_picks_language_once_then_goes_straight_to_menu() {
		File.Delete(prefs);
		Program.start(prefs);
		Assert.Contains("buttons: chinese english", run("wait 2"));
		Assert.StartsWith("== menu", run("click english", "wait 2"));
		Assert.Equal("101" + cpdata.gmb + "00000000000000", PlayerPrefs.GetString("option"));
		Assert.Equal(1, playdata.lg);
		// A preset option string is written before restarting. The later asserts check that the
		// picker is skipped, the string is rewritten and language and sound follow from it.
		PlayerPrefs.SetString("option", "01109900000000000000");
		Program.start(prefs);
		Assert.DoesNotContain("chinese", run("wait 2"));
		Assert.StartsWith("== menu", run("wait 2"));
		Assert.Equal("01110000001000000000", PlayerPrefs.GetString("option"));
		Assert.Equal(0, playdata.lg);
		Assert.False(playdata.issdon);
	}

	[Fact]
	public void menu_options_change_sound_and_language_and_lan_loads_netwar() {
		tomenu();
		// Registers an empty entry for netwar in Engine.scenes before the lan click loads that
		// scene.
		Engine.scenes["netwar"] = () => { };
		Assert.Contains("option [optionin]", run("click options", "wait 2"));
		run("click sound", "click english");
		Assert.False(playdata.issdon);
		Assert.Equal(1, playdata.lg);
		Assert.StartsWith("001", PlayerPrefs.GetString("option"));
		Assert.Contains("back [backin]", run("click optionback", "wait 1.1"));
		Assert.StartsWith("== netwar", run("click lan", "wait 3"));
	}

	[Fact]
	public void exit_dialog_opens_once_cancels_and_quits() {
		tomenu();
		// Escape is pressed twice; the single match below shows that the second press opens no
		// second dialog.
		run("key escape", "key escape");
		Assert.Single(Engine.objects, g => g.name == "exit(Clone)");
		run("click exitcancel", "wait 1.2");
		Assert.Null(find("exit(Clone)"));
		Assert.Equal("== quit\n", run("key escape", "click exitquit", "wait 1.2"));
	}

	[Fact]
	public void help_screen_shows_texts_in_english_closes_and_goes_back_once() {
		tomenu("english");
		Assert.StartsWith("== cpzhandou", run("click about", "wait 4"));
		Assert.Contains("smtxt: Hi!", run("show"));
		Assert.Contains("smtxt: This is 'long range soldiers'", run("click bunit2"));
		Assert.DoesNotContain("smtxt", run("click close"));
		// A double click on tuichu must still produce only one loading cover.
		run("click tuichu", "click tuichu");
		Assert.Single(Engine.objects, g => g.name == "loadingcover(Clone)");
		Assert.StartsWith("== menu", run("wait 1.5"));
	}

	[Fact]
	public void new_slot_takes_a_faction_to_the_map_and_is_kept_after_restart() {
		tomenu();
		Assert.Contains("newgame1: new game", run("click start", "wait 2"));
		Assert.Contains("zz [chu]", run("click slot1", "wait 1.2"));
		Assert.StartsWith("== campaign", run("click hillsprite", "wait 3"));
		Assert.Equal(2, playdata.myzu);
		Assert.False(playdata.isnet);
		Program.start(prefs);
		// Faction is cleared after the restart, so the value 2 at the end must come from the saved
		// slot.
		playdata.myzu = 0;
		string s = run("wait 5", "click start", "wait 2");
		Assert.Contains("passed1: 0", s);
		Assert.Contains("record1=faction2", s);
		Assert.StartsWith("== campaign", run("click slot1", "wait 3"));
		Assert.Equal(2, playdata.myzu);
	}

	[Fact]
	public void delete_asks_no_keeps_the_slot_yes_empties_it() {
		tomenu();
		// Slot index 1 appears as del2 and passed2, so indexes here are zero-based while button
		// names count from 1.
		slot(1, 0);
		Program.start(prefs);
		run("wait 5", "click start", "wait 2");
		Assert.Contains("del [chu]", run("click del2", "wait 1.2"));
		Assert.Contains("passed2: 0", run("click no", "wait 1.2"));
		Assert.Contains("newgame2: new game", run("click del2", "wait 1.2", "click yes", "wait 1.2"));
		Program.start(prefs);
		Assert.Contains("newgame2: new game", run("wait 5", "click start", "wait 2"));
	}

	[Fact]
	public void map_shows_reached_levels_upgrade_panel_back_and_starts_a_level() {
		tomenu();
		slot(0, 1);
		// With level 3 won, the map lists lv1 to lv4, one level past the best win.
		cpdata.setwin(3);
		Program.start(prefs);
		Engine.scenes["zhandou"] = () => { };
		run("wait 5", "click start", "wait 2", "click slot1", "wait 3");
		Assert.Contains("buttons: mapback upgradebt lv1 lv2 lv3 lv4\n", run("show"));
		Assert.Contains("upgrade: upgrade", run("click upgradebt"));
		Assert.DoesNotContain("upgrade:", run("click upgradeclose"));
		Assert.StartsWith("== menu", run("click mapback", "wait 1.5"));
		run("wait 1.5", "click start", "wait 2", "click slot1", "wait 3");
		// Set beforehand to show that starting a level from the campaign map resets it to false.
		playdata.isnet = true;
		Assert.StartsWith("== zhandou", run("click lv3", "wait 1.5"));
		Assert.Equal(3, playdata.cpid);
		Assert.False(playdata.isnet);
	}

	[Fact]
	public void a_win_keeps_the_best_level_and_level_10_counts_for_the_faction() {
		Program.start(prefs);
		slot(2, 1);
		// Wins of 10, then 4, then 10: the slot keeps "10" as its best, and both level-10 wins
		// count for faction 1, giving 2, while faction 0 stays at 0.
		cpdata.setwin(10);
		cpdata.setwin(4);
		cpdata.setwin(10);
		// Reloading makes the asserts read what was saved, not only the in-memory state.
		cpdata.loadsv();
		Assert.Equal("10", cpdata.getss(2)[2]);
		Assert.Equal(2, cpdata.getstat(1));
		Assert.Equal(0, cpdata.getstat(0));
	}
}
