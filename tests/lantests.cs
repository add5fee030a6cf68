// The LAN lobby over loopback: this test process is one side, a second play process (its own
// address and prefs, driven through its stdin) the other.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class lantests : IDisposable {
	static readonly string[] tolobby = { "wait 6", "click lan", "wait 4" };
	readonly string dir = Directory.CreateTempSubdirectory().FullName;
	Process peer;

	public void Dispose() {
		if (peer != null && !peer.HasExited) peer.Kill(true);
		Network.Disconnect();
		Directory.Delete(dir, true);
	}

	// A prefs file with the option saved (English), so the title goes on to the menu.
	string prefs(string name, bool stats) {
		string f = Path.Combine(dir, name);
		File.WriteAllText(f, "option=101" + cpdata.gmb + "00000000000000\n" + (stats ? "stat0=1\nstat1=1\nstat2=1\n" : ""));
		return f;
	}

	void client(string prefsfile) {
		ProcessStartInfo si = new ProcessStartInfo("dotnet", Path.ChangeExtension(typeof(Program).Assembly.Location, "dll")) {
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
		};
		si.Environment["PLAY_IP"] = "127.0.2.1";
		si.Environment["PLAY_PREFS"] = prefsfile;
		peer = Process.Start(si);
	}

	// A command to the client; the unknown "?" after it prints the command list, which ends the screen.
	void tell(string cmd) {
		peer.StandardInput.WriteLine(cmd);
		peer.StandardInput.WriteLine("?");
	}

	string screen() {
		string s = "";
		while (true) {
			Task<string> t = peer.StandardOutput.ReadLineAsync();
			Assert.True(t.Wait(60000) && t.Result != null, "the client stopped answering");
			if (t.Result.StartsWith("commands:")) return s;
			s += t.Result + "\n";
		}
	}

	string ask(string cmd) {
		tell(cmd);
		return screen();
	}

	// The same command on both sides at once (each side's frames keep to the clock while linked).
	(string host, string client) both(string cmd) {
		tell(cmd);
		string h = Program.run(cmd);
		return (h, screen());
	}

	// Both sides to the lobby; the host opens it (starthost: duel, starthost1: co-op), the client
	// types the host's address and joins.
	(string host, string client) join(string how) {
		Network.address = "127.0.1.1";
		Program.start(prefs("host", true));
		client(prefs("client", true));
		foreach (string c in tolobby) {
			Program.run(c);
			ask(c);
		}
		Program.run("click " + how);
		Program.run("wait 1.5");
		foreach (string k in new[] { "numc", "numc", "num1", "numd", "num1", "startclient" }) ask("click " + k);
		return both("wait 3");
	}

	// A LAN battle as the host starts it; a melee unit hired on this side is put just before the
	// right edge, so it crosses in the next wait.
	void battle(string how) {
		join(how);
		Program.run("click start");
		both("wait 3");
	}

	static void crossing() {
		Program.run("click bunit1");
		GameObject u = Engine.objects.Find(o => o.name.EndsWith("-melee(Clone)"));
		u.transform.position = new Vector3(4.4f, u.transform.position.y);
	}

	[Fact]
	public void lobby_over_loopback_from_host_to_start() {
		var s = join("starthost");
		Assert.Contains("iptxt: 127.0.1.1", s.host);
		Assert.Contains("joinright [chu]", s.host);
		Assert.Contains("startpanel [chu]", s.host);
		Assert.Contains("joinright [chu]", s.client);
		Assert.Contains("mymode0: duel", s.client);
		ask("click myz2");
		Program.run("click fukai");
		both("wait 1");
		Assert.Equal(GameObject.Find("ocb2").transform.position, GameObject.Find("ocl").transform.position);
		Program.run("click start");
		s = both("wait 3");
		Assert.StartsWith("== zhandou", s.host);
		Assert.Contains("== zhandou", s.client);
		Assert.True(playdata.isnet && playdata.af && !playdata.henet);
	}

	[Fact]
	public void duel_unit_crossing_and_surrender() {
		battle("starthost");
		crossing();
		Assert.Matches(@"enemy-\w+-melee\(Clone\): enemy", both("wait 1").client);
		ask("click tuichu");
		ask("click tuichu");
		string c = ask("click tuichu");
		Assert.Contains("youlose: YOULOSE", c);
		Assert.Contains("You was capitulate", c);
		Assert.Contains("youwin: YOUWIN", both("wait 0.5").host);
	}

	[Fact]
	public void coop_support_and_lost_connection() {
		battle("starthost1");
		crossing();
		Assert.DoesNotMatch(@"-melee\(Clone\): unit", both("wait 1").client);
		Assert.True(GameObject.Find("emyhpbar").transform.localScale.x < 1);
		Program.run("click zhiy");
		crossing();
		Assert.Matches(@"-melee\(Clone\): unit", both("wait 1").client);
		peer.Kill(true);
		Assert.Contains("The connection is lost", Program.run("wait 1"));
		Program.run("wait 4");
		Assert.Equal("menu", Engine.scene);
	}

	[Fact]
	public void client_address_warnings() {
		Network.address = "127.0.2.1";
		Program.start(prefs("client", false));
		foreach (string c in tolobby) Program.run(c);
		string[][] typed = {
			new[] { "startclient" },
			new[] { "num1", "startclient" },
			new[] { "numc", "numc", "numc", "num0", "numd", "startclient" },
			new[] { "num1", "startclient" }
		};
		string[] warned = { "not completed", "of your device", "not completed", "of your device" };
		for (int i = 0; i < typed.Length; i++) {
			string s = "";
			foreach (string k in typed[i]) s = Program.run("click " + k);
			Assert.Contains(warned[i], s);
		}
		foreach (string k in new[] { "numc", "numc", "numc", "num9", "numd", "num1", "startclient" }) Program.run("click " + k);
		Assert.DoesNotContain("connect", Program.run("wait 2.5"));
		Assert.Contains("Can't connect", Program.run("wait 0.6"));
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
		Assert.Empty(Engine.errors);
	}
}
