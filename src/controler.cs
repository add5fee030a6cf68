using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The battle (scene "zhandou"): the castle and its hero on the left, hiring, enemy waves, support
/// units, research, the hunt, the faction skills and the LAN messages. Own units and enemies are
/// indexed zu*5+k: k 0 melee, 1 ranged, 2 siege, 3 boss, 4 support (the enemy's ismid).
/// </summary>
public class controler : MonoBehaviour {
	public hpandmpscript hm;
	public numscript goldnum;
	public numscript expnum;
	public skillscript skills;
	public endscript endsc;
	public warningmessage warn;
	public Message msg;
	public GameObject reseach;
	public findscript find;
	public GameObject zhiybt;
	public GameObject[] units;
	public GameObject[] emys;
	public GameObject jian;
	public GameObject fire;
	public GameObject gold;
	public GameObject shuye;
	public Transform hero;
	public GameObject loading;
	public GameObject[] sounds;

	// The rules' numbers: gold for bunit1-3, hp by unit kind, mp for uskill1-3, seconds between
	// waves and between support units, gold a support unit brings and a gold-mine level adds to
	// it, the first gold, gold a castle research level costs (times the level), seconds between
	// the surrender clicks, where units and enemies start.
	int[] unitcost = {20,35,60};
	int[] unithp = {100,80,150,500,60};
	int[] skillcost = {20,30,5};
	float wavetime = 12f;
	float suptime = 10f;
	int supgold = 10;
	int kuanggold = 5;
	int startgold = 100;
	int reseachgold = 100;
	float tuichutime = 0.5f;
	float unitx = -3.2f;
	float emyx = 4f;

	int hp, maxhp, maxmp, exp, shiqi, money, maxpeople, expp, jinkuang;
	List<myemyscript> hired = new List<myemyscript>();
	int maxexp = 10;
	int maxshiqi = 100;
	int emyhp = 1000;
	float mp, huifu;
	int[] lv = new int[10];
	bool isend, isleave, mywon, allywon, uskill3on;
	string drag = "";
	float nextwave, nextsup, nextshot, fenuntil, tclick;
	int tcount, jzroad, jzcount;
	int hpsent = -1;

	void Start(){
		GameObject cover = GameObject.Find("loadingcover(Clone)");
		if(cover != null){
			cover.GetComponent<Animator>().SetBool("iscover", true);
		}
		playdata.fenjy = playdata.fenzy = 100;
		playdata.isfanji = false;
		playdata.zhiy = false;
		zhiybt.SetActive(playdata.isnet && playdata.henet);
		maxhp = hp = castlehp();
		maxmp = mpmax();
		mp = maxmp;
		maxpeople = peoplemax();
		// Rich mode (LAN) starts with five times the gold.
		money = playdata.af && playdata.isnet ? startgold*5 : startgold;
		skills.exchangeskillpic(playdata.myzu+1);
		showcost();
		nextwave = Time.time+wavetime/2;
		nextsup = Time.time+supwait();
	}

	void Update(){
		if(playdata.isnet){
			readnet();
		}
		if(!isend){
			battle();
		}
		showhud();
	}

	void battle(){
		mp = Mathf.Min(maxmp, mp+(2f+lv[6])*Time.deltaTime);
		// WindSprite's vine heals lv[3] hp a second.
		if(playdata.myzu == 1){
			huifu += lv[3]*Time.deltaTime;
			if(huifu >= 1f){
				heal((int)huifu);
				huifu -= (int)huifu;
			}
		}
		if(playdata.fenzy != 100 && Time.time > fenuntil){
			playdata.fenjy = playdata.fenzy = 100;
		}
		if(Time.time > nextsup){
			nextsup = Time.time+supwait();
			support(suproad());
		}
		if(haswaves() && Time.time > nextwave){
			nextwave = Time.time+wavetime;
			wave();
		}
		// Duel: the rival's enemy bar shows this castle's hp out of 1000.
		if(playdata.isnet && !playdata.henet && hp*1000/maxhp != hpsent){
			hpsent = hp*1000/maxhp;
			send("h#"+hpsent);
		}
	}

	void showhud(){
		hm.showhm(hp, maxhp, (int)mp, maxmp);
		hm.showexp(exp, maxexp);
		hm.showshiqi(shiqi, maxshiqi);
		hm.showpp(maxpeople-people());
		hm.showemyhp(emyhp);
		goldnum.showmoney(money);
		expnum.showmoney(expp);
	}

	void showcost(){
		skills.changecostt(new int[]{unitprice(0), unitprice(1), unitprice(2), skillcost[0], skillcost[1], skillcost[2]});
	}

	// Enemy arrows are read back when they reach the castle.
	void OnTriggerEnter2D(Collider2D other){
		jianscript j = other.GetComponent<jianscript>();
		if(j != null){
			getdamage(j.getdmg());
			Destroy(other.gameObject);
		}
	}

	public void downbutton(string s){
		drag = s;
	}

	public void clickbutton(string s){
		if(s == "tuichu"){
			tuichu();
			return;
		}
		if(isend){
			return;
		}
		switch(s){
		case "bunit1":
			hire(0);
			break;
		case "bunit2":
			hire(1);
			break;
		case "bunit3":
			hire(2);
			break;
		case "bunitboss":
			boss();
			break;
		case "uskill1":
			if(drag == "uskill1"){
				skill1(pointer());
			}
			drag = "";
			break;
		case "uskill2":
			skill2();
			break;
		case "uskill3":
			uskill3on = !uskill3on;
			break;
		case "skillyj":
			reseach.SetActive(!reseach.activeSelf);
			break;
		case "unityj":
			find.gameObject.SetActive(!find.gameObject.activeSelf);
			if(find.gameObject.activeSelf){
				find.initcard();
			}
			break;
		case "background":
			// No shooting while hunting.
			if(!find.gameObject.activeSelf){
				shoot(pointer());
			}
			break;
		case "zhiy":
			playdata.zhiy = !playdata.zhiy;
			break;
		}
	}

	Vector3 pointer(){
		Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		return new Vector3(p.x, p.y, 0);
	}

	float roady(int road){
		return 0.8f-0.6f*road;
	}

	// --- units ---

	float soldier(){
		return 1f+0.2f*lv[1];
	}

	int unitprice(int k){
		return Mathf.RoundToInt(unitcost[k]*soldier());
	}

	GameObject makeunit(int k, int road, float hpx = 1f){
		GameObject u = Instantiate(units[playdata.myzu*5+k], new Vector3(unitx, roady(road), 0), Quaternion.identity);
		u.GetComponent<myemyscript>().init(Mathf.RoundToInt(unithp[k]*soldier()*hpx), soldier());
		return u;
	}

	void makeemy(int id, int road, int h, int mh){
		GameObject e = Instantiate(emys[id], new Vector3(emyx, roady(road), 0), Quaternion.identity);
		e.GetComponent<emyscript>().init(h, mh, unithp[id%5]);
	}

	void hire(int k){
		if(money < unitprice(k)){
			warn.showwarn(8);
		}else if(people() >= maxpeople){
			warn.showwarn(7);
		}else{
			money -= unitprice(k);
			hired.Add(makeunit(k, Random.Range(0,5)).GetComponent<myemyscript>());
			playsound(0);
		}
	}

	void boss(){
		if(shiqi < maxshiqi){
			warn.showwarn(10);
			return;
		}
		shiqi = 0;
		makeunit(3, Random.Range(0,5));
		playsound(0);
	}

	// Support units are free and bring gold; research, full morale and downwind bring them sooner.
	float supwait(){
		return suptime/((1f+0.25f*lv[2])*(shiqi >= maxshiqi ? 2f : 1f)*playdata.fenzy/100f);
	}

	void support(int road){
		makeunit(4, road);
		getmoney(supgold+jinkuang);
	}

	int suproad(){
		if(jzcount > 0){
			jzcount--;
			return jzroad;
		}
		return Random.Range(0,5);
	}

	bool haswaves(){
		return !playdata.isnet || (playdata.henet && !mywon);
	}

	// A wave: enemies of any faction's first three kinds on random lanes, stronger with the level
	// (single-player) or the difficulty (co-op).
	void wave(){
		float per = playdata.isnet ? 1f+0.5f*playdata.nandu : 0.8f+0.2f*playdata.cpid;
		int n = 2+(playdata.isnet ? playdata.nandu : playdata.cpid/3);
		for(int i=0; i<n; i++){
			int id = Random.Range(0,3)*5+Random.Range(0,3);
			int h = Mathf.RoundToInt(unithp[id%5]*per);
			makeemy(id, Random.Range(0,5), h, h);
		}
	}

	// --- the hero ---

	int herodmg(){
		return (20+10*lv[4])*playdata.fenzy/100;
	}

	float herocd(){
		return 1f/(1f+0.25f*lv[5]);
	}

	myjianscript arrow(Vector3 from, Vector3 to, int dmg){
		Vector3 d = to-from;
		// The arrow flies along -right.
		float a = Mathf.Atan2(-d.y, -d.x)*Mathf.Rad2Deg;
		GameObject j = Instantiate(jian, new Vector3(from.x, from.y, 0), Quaternion.Euler(0, 0, a));
		myjianscript js = j.GetComponent<myjianscript>();
		js.setjian(dmg);
		return js;
	}

	void shoot(Vector3 to){
		if(Time.time < nextshot){
			return;
		}
		nextshot = Time.time+herocd();
		myjianscript js = arrow(hero.position, to, herodmg());
		playsound(1);
		// uskill3 on: each shot carries the faction's shot while mp lasts.
		if(!uskill3on || mp < skillcost[2]){
			return;
		}
		mp -= skillcost[2];
		if(playdata.myzu == 0){
			js.setjian(herodmg(), 100);
			js.setzhongji(zhong());
		}else if(playdata.myzu == 1){
			js.setdu(0.3f+0.1f*lv[9]);
		}else{
			js.setmabi(0.5f-0.05f*lv[9], 1f+0.2f*lv[9]);
		}
	}

	// --- skills ---

	bool usemp(int i){
		if(mp < skillcost[i]){
			warn.showwarn(9);
			return false;
		}
		mp -= skillcost[i];
		return true;
	}

	// uskill1, released at p: focus, downwind, wanted.
	void skill1(Vector3 p){
		if(!usemp(0)){
			return;
		}
		if(playdata.myzu == 0){
			jzroad = Mathf.Clamp(Mathf.RoundToInt((0.8f-p.y)/0.6f), 0, 4);
			jzcount = jizhong();
		}else if(playdata.myzu == 1){
			playdata.fenjy = 50;
			playdata.fenzy = 150;
			fenuntil = Time.time+fentime();
		}else{
			Instantiate(gold, p, Quaternion.identity);
		}
	}

	// uskill2: stormer, multiple arrow, shell rain.
	void skill2(){
		if(!usemp(1)){
			return;
		}
		if(playdata.myzu == 0){
			for(int r=0; r<5; r++){
				makeunit(0, r, stormer()).GetComponent<myemyscript>().setnottoemy();
			}
		}else if(playdata.myzu == 1){
			for(int r=0; r<5; r++){
				arrow(new Vector3(unitx, roady(r)), new Vector3(emyx, roady(r)), duochong());
			}
		}else{
			for(int i=0; i<3+lv[8]; i++){
				Instantiate(fire, new Vector3(Random.Range(-2f, emyx), roady(Random.Range(0,5)), 0), Quaternion.identity);
			}
		}
	}

	int jizhong(){
		return 3+2*lv[7];
	}

	float stormer(){
		return 2f+lv[8];
	}

	float zhong(){
		return 2f+0.5f*lv[9];
	}

	float fentime(){
		return 5f+lv[7];
	}

	int duochong(){
		return herodmg()*(2+lv[8])/2;
	}

	public int getdutimes(){
		return 5+lv[9];
	}

	// 20: a shell's damage; 25: wanted enemies' worth in percent.
	public int getmagicstat(int id){
		if(id == 20){
			return 30+15*lv[8];
		}
		if(id == 25){
			return 200+50*lv[7];
		}
		return 0;
	}

	// --- called by units ---

	public void getdamage(int d){
		if(isend){
			return;
		}
		hp = hp > d ? hp-d : 0;
		if(hp == 0){
			send("e#0");
			end(false, playdata.isnet ? 18 : 0);
		}
	}

	void heal(int h){
		hp = Mathf.Min(maxhp, hp+h);
	}

	public void getmoney(int m){
		money += m;
	}

	public void givemoney(int m){
		if(playdata.isnet && !playdata.henet){
			send("g#"+m);
		}
	}

	// A full bar is a hero level: 5 exp points and a longer bar.
	public void getexp(int e){
		exp += e;
		while(exp >= maxexp){
			exp -= maxexp;
			expp += 5;
			maxexp += 5;
			playsound(2);
		}
	}

	public void getshiqi(int s){
		shiqi = Mathf.Min(maxshiqi, shiqi+s);
	}

	// myemyscript tells of every own unit that dies or crosses, hired or free, so the populace in
	// use is counted on the field: the hired soldiers not yet gone or dying.
	public void chgpeople(int n){
	}

	int people(){
		hired.RemoveAll(u => u == null || !u.bc2d.enabled);
		return hired.Count;
	}

	// A unit that crossed hits the enemy castle for its damage.
	public void makeajb(int[] attr, int road){
		if(isend || mywon){
			return;
		}
		emyhp = emyhp > attr[1] ? emyhp-attr[1] : 0;
		if(emyhp > 0){
			return;
		}
		if(playdata.isnet){
			mywon = true;
			send("e#2");
			warn.showwarn(19);
			if(allywon){
				end(true, 0);
			}
		}else{
			end(true, 0);
		}
	}

	public void playsound(int id, int id2 = -1){
		if(id >= 0 && id < sounds.Length && playdata.issdon){
			if(id2 >= 0){
				Instantiate(sounds[Random.Range(id, id2)]);
			}else{
				Instantiate(sounds[id]);
			}
		}
	}

	// --- the end ---

	void tuichu(){
		if(isend){
			leave();
			return;
		}
		// Three clicks, each soon after the last, surrender.
		tcount = Time.time-tclick < tuichutime ? tcount+1 : 1;
		tclick = Time.time;
		if(tcount >= 3){
			send("e#1");
			end(false, 17);
		}
	}

	// bs: the enemy castle's share destroyed, in tenths.
	void end(bool win, int w){
		if(isend){
			return;
		}
		isend = true;
		if(w > 0){
			warn.showwarn(w);
		}
		if(win && !playdata.isnet){
			cpdata.setwin(playdata.cpid);
		}
		find.gameObject.SetActive(false);
		endsc.gameObject.SetActive(true);
		endsc.initend(win, (1000-emyhp)/100);
	}

	void leave(){
		if(isleave){
			return;
		}
		isleave = true;
		if(playdata.isnet){
			Network.Disconnect();
		}
		loading = Instantiate(loading);
		loading.GetComponent<S0_cover_script>().setnextscence(playdata.isnet ? "menu" : "campaign");
	}

	// --- LAN ---

	void send(string s){
		if(playdata.isnet){
			msg.sendcmd(s);
		}
	}

	void readnet(){
		bool host = Network.peerType == NetworkPeerType.Server;
		string m = host ? msg.getcmds() : msg.getcmdc();
		while(m != null){
			docmd(m.Split('#'));
			m = host ? msg.getcmds() : msg.getcmdc();
		}
		if(!isend && (Network.peerType == NetworkPeerType.Disconnected || (host && Network.connections.Length == 0))){
			isend = true;
			StartCoroutine(lostnet());
		}
	}

	IEnumerator lostnet(){
		warn.showwarn(6);
		yield return new WaitForSeconds(3f);
		leave();
	}

	// c#id#road#hp#maxhp an enemy, p#... an ally's unit, h#hp the rival's castle, g#gold,
	// e#0 castle fallen, e#1 surrender, e#2 enemy castle beaten (co-op).
	void docmd(string[] c){
		int a = c.Length > 1 ? int.Parse(c[1]) : 0;
		switch(c[0]){
		case "c":
			makeemy(a, int.Parse(c[2]), int.Parse(c[3]), int.Parse(c[4]));
			break;
		case "p":
			GameObject u = Instantiate(units[a], new Vector3(unitx, roady(int.Parse(c[2])), 0), Quaternion.identity);
			u.GetComponent<myemyscript>().init(int.Parse(c[3]), int.Parse(c[4]), unithp[a%5]);
			break;
		case "h":
			emyhp = a;
			break;
		case "g":
			getmoney(a);
			break;
		case "e":
			if(a == 2){
				allywon = true;
				if(mywon){
					end(true, 0);
				}else{
					warn.showwarn(16);
				}
			}else if(playdata.henet){
				end(false, a == 0 ? 15 : 14);
			}else{
				end(true, 0);
			}
			break;
		}
	}

	// --- research (reseachscript) ---

	int castlehp(){
		return 500+200*lv[0];
	}

	int peoplemax(){
		return 10+5*lv[0];
	}

	int mpmax(){
		return 100+20*lv[6];
	}

	public int getlv(int id){
		return lv[id];
	}

	// Castle research costs gold, hero research exp points, castle skills full morale.
	bool upgold(int id){
		if(money < reseachgold*(lv[id]+1)){
			warn.showwarn(11);
			return false;
		}
		money -= reseachgold*(lv[id]+1);
		lv[id]++;
		return true;
	}

	bool uppoint(int id){
		if(expp < lv[id]+1){
			warn.showwarn(12);
			return false;
		}
		expp -= lv[id]+1;
		lv[id]++;
		return true;
	}

	bool upmorale(){
		if(shiqi < maxshiqi){
			warn.showwarn(13);
			return false;
		}
		shiqi = 0;
		lv[3]++;
		return true;
	}

	public void upmaxhp(){
		if(upgold(0)){
			hp += castlehp()-maxhp;
			maxhp = castlehp();
			maxpeople = peoplemax();
			getshiqi(maxshiqi/2);
		}
	}

	public string gethpstat(){
		return maxhp+"  "+maxpeople;
	}

	public void upemyhp(){
		if(upgold(1)){
			showcost();
		}
	}

	public string getemyhpstat(){
		return "x"+soldier();
	}

	public void upemybuildspeed(){
		upgold(2);
	}

	public string getemybuildspeedstat(){
		return supwait().ToString("0.0")+"s";
	}

	// Human's towers: melee hits on the castle are returned.
	public void upskillautoatk(){
		if(upmorale()){
			playdata.isfanji = true;
			playdata.fanjidmg = 10*lv[3];
		}
	}

	public string getautoatkstat(){
		return (10*lv[3]).ToString();
	}

	public void upskillhuifu(){
		upmorale();
	}

	public string gethuifustat(){
		return lv[3]+"/s";
	}

	public void upskillfix(){
		if(upmorale()){
			heal(maxhp*lv[3]/5);
		}
	}

	public string getfixstat(){
		return 20*lv[3]+"%";
	}

	// The gold mine: support units bring more gold.
	public void upskilljinkuang(){
		if(upmorale()){
			jinkuang = kuanggold*lv[3];
		}
	}

	public string getjinkuangstat(){
		return "+"+kuanggold*lv[3];
	}

	public void upgongjili(){
		uppoint(4);
	}

	public string getgongjilistat(){
		return herodmg().ToString();
	}

	public void upspeed(){
		uppoint(5);
	}

	public string getspeedstat(){
		return herocd().ToString("0.00")+"s";
	}

	public void upmaxmp(){
		if(uppoint(6)){
			maxmp = mpmax();
		}
	}

	public string getmpstat(){
		return maxmp.ToString();
	}

	public void upskilljizhong(){
		uppoint(7);
	}

	public string getjizhongstat(){
		return jizhong().ToString();
	}

	public void upskilljinwei(){
		uppoint(8);
	}

	public string getjinweistat(){
		return "x"+stormer();
	}

	public void upskillzhong(){
		uppoint(9);
	}

	public string getzhongstat(){
		return "x"+zhong();
	}

	public void upskillfen(){
		uppoint(7);
	}

	public string getfenstat(){
		return fentime()+"s";
	}

	public void upskillduochong(){
		uppoint(8);
	}

	public string getduochongstat(){
		return duochong().ToString();
	}

	public void upskilldu(){
		uppoint(9);
	}

	public string getdustat(){
		return getdutimes().ToString();
	}

	public void upfireball(){
		uppoint(7);
	}

	public string getfireballstat(){
		return getmagicstat(25)+"%";
	}

	public void upfirerain(){
		uppoint(8);
	}

	public string getfirerainstat(){
		return getmagicstat(20).ToString();
	}

	public void upskillmabi(){
		uppoint(9);
	}

	public string getmabistat(){
		return Mathf.RoundToInt(100f*(0.5f-0.05f*lv[9]))+"%";
	}

	// --- the hunt (findscript) ---

	public void getmoneyfind(int f){
		getmoney(f*10*(1+lv[0]));
	}

	public void getexpfind(int f){
		getexp(f*2*(1+lv[0]));
	}

	public void buildonemidunit(){
		support(Random.Range(0,5));
	}

	public void buildfivemidunit(){
		for(int r=0; r<5; r++){
			support(r);
		}
	}

	public void addhp(int f){
		heal(f*10*(1+lv[0]));
	}

	public void playshuye(Vector3 v){
		Instantiate(shuye, v, Quaternion.identity);
	}
}
