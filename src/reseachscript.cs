/*
 * Research panel that shows research icons and levels taken from a controler and handles icon
 * clicks by name. A first click on an icon selects it and fills in the title, description and
 * status text. Clicking the same icon again while it is still selected calls the matching upgrade
 * on the controler and refreshes the shown level. Text comes from et in the language row picked by
 * playdata.lg. Start may replace the four research slots with a set chosen by playdata.myzu.
 */
using UnityEngine;

public class reseachscript : MonoBehaviour {
	
	public controler ctler;
	public Transform selectkuang;
	public SpriteRenderer[] allreseach;
	public reseachbutton[] allreseachbt;
	public Sprite[] allreseachs;
	public TextMesh[] allreseachlv;
	public TextMesh skilltt;
	public TextMesh skillsm;
	public TextMesh skillst;
	/// <summary>
	/// Id of the research now shown. It is 0 until the first click, so no case upgrades on the
	/// first click it receives.
	/// </summary>
	private int cskillid;
	/// <summary>
	/// Button names for the swappable slots, four per myzu value: myzu 1 takes entries 0 to 3 and
	/// myzu 2 takes entries 4 to 7.
	/// </summary>
	private string[] allreseachc = new string[]{"cs5","hs7","hs8","hs9","cs6","hs10","hs11","hs12"};
	
	/// <summary>
	/// Row of et to read, 0 for Chinese text and 1 for English.
	/// </summary>
	private int lg;
	/// <summary>
	/// Column 0 holds the level prefix. Each research then has a title column followed by a
	/// description column, so the title of the nth entry is at column 2n-1 and its description at
	/// 2n.
	/// </summary>
	string[,] et=new string[,]{
		{"等级：","超级堡垒","加强城堡的生命，提高城堡的最大人口，提升寻宝的收益等级，并且增加50%的士气。",
		"超级士兵","强化士兵，增加士兵的生命、攻击力和黄金携带量，但同时会增加士兵的招募成本。",
		"强大的后方","加速后方支援部队到达的速度，后方支援部队到达的同时会运来黄金（后方部队不占人口）。",
		"攻击塔楼（需士气全满时才能升级）","在塔楼上增派弓箭手，使塔楼也具有攻击力。","城堡蔓藤（需士气全满时才能升级）",
		"在城堡上附上蔓藤，蔓藤能缓慢的修复城堡。","城堡大修（需士气全满时才能升级）","修理城堡，恢复城堡的部分生命，并且提高修理等级，下次修理时能恢复更多的生命。",
		"英雄攻击加强","提升英雄的攻击力","英雄攻击提速","提升英雄的攻击速度","英雄法力加强","提升英雄的法力最大值，并且提升法力的回复速度。",
		"集中兵力","选定一条路线，一定数量的后方的支援部队都从这条路线进攻。","突击队","招募一队强力的突击队来到战场，突击队不会冲锋到敌人阵地上去并且不占人口。",
		"力量之矛","射出一只强力的矛，贯穿战场，给敌人带来巨大伤害。","顺风","在战场上吹起大风，大风会阻碍敌人的移动速度，同时会增加我方的移动速度和支援到达速度，"+
		"\n并提升英雄的攻击力。","多重箭","每一次攻击可以同时射出5只箭。",
		"毒箭","射出一只带有剧毒的箭，在一定时间内使敌人持续减血，等级越高，伤害越高，持续时间越长"+
		"\n（毒箭伤害可以累加）。","悬赏","提升选定区域内敌人的价值。","狂轰滥炸","从后方远程对战场进行炮火支援。","麻痹弹",
		"射出强力的子弹具有麻痹的效果，减慢敌人的攻击速度和移动速度。"},
		{"Level:",
		"Super castle","Strengthen the castle, increase the populace, increase the income of "+
		"\nhunt, increase 50% morale.",
		"Super soldiers","Strengthen the soldiers, increase the HP, damage and gold of the "+
		"\nsoldiers, also increase the price of the soldiers.",
		"Super logistics","Reduce the arrival time of the army form rear, this army will produce "+
		"\ngold(this army not occupy populace).",
		"Attack tower(need full morale)","Send shooter into two towers, then attack the enemy.",
		"Vine cover castle(need full morale)","The vine grow over the castle, it can repair the castle slowly and "+
		"\nautomatic.",
		"Repair castle(need full morale)","Recover part HP of the castle, and increase the repair level, the next "+
		"\nuse will recover more HP of the castle.",
		"Strong hero","Improve hero's damage.",
		"Agile hero","Improve hero's speed.",
		"magic hero","More energy can use, also improve the recover rate of energy.",
		"Focus enemy","Choose a road, then a number of army will attack along this road.",
		"Stromer","Summon a row of super soldiers, these soldiers will not go into the "+
		"\nrival's battleground and not occupy populace.",
		"Power spear","Shoot a power spear, through the battleground, bring the large damage "+
		"\nto the enemy.",
		"Downwind","Give a big wind into the gattleground, it will slow the enemy and speed "+
		"\nup our army, also increase the damage of hero.",
		"Multiple arrow","Shoot five arrows one time.",
		"Poison arrow","Shoot a arrow with poison, the enemy hit it will lose hp continuous, the "+
		"\nhigher level will take more damage and lasttime(damage cumulative).",
		"WANTED","Increase the worth of the enemy in your selected area.",
		"Sheel rain","Several shell attack form the rear.",
		"Palsy bullet","The bullet will take palsy ability, it can slow the enemy's attack speed "+
		"\nand movement speed."
		}
	};
	void Start() {
		if(playdata.myzu>0){
			for(int i=0;i<4;i++){
				// With myzu 2, slot i gets sprite and flag 4+i, so slot 1 gets allreseachs[5] and
				// the name "hs10".
				allreseach[i].sprite=allreseachs[(playdata.myzu-1)*4+i];
				allreseachbt[i].flag=allreseachc[(playdata.myzu-1)*4+i];
			}
		}
		for(int i=0;i<allreseachlv.Length;i++){
			refreshlv(i);
		}
		// lg is set after the level refresh, because refreshlv does not use the language.
		lg=playdata.lg;
		// Only the three heading labels get English text here; with lg 0 they keep the text set in
		// the scene.
		if(lg==1){
			skilltt.text="Skill name";
			skillsm.text="Skill information\nClick the icon second time to upgrade the skill.";
			skillst.text="Skill state";
		}
	}
	/// <summary>
	/// Moves the selection frame to a local position supplied by the caller.
	/// </summary>
	public void setkuang(Vector3 pos){
		selectkuang.localPosition=pos;
	}
	/// <summary>
	/// Shows the controler's level for slot id as plain text; id must be a valid index into
	/// allreseachlv.
	/// </summary>
	private void refreshlv(int id){
		allreseachlv[id].text=ctler.getlv(id).ToString();
	}
	/// <summary>
	/// Each case checks cskillid before overwriting it, so the upgrade runs only on a second
	/// consecutive click of the same icon. Clicking a different icon in between only selects that
	/// icon. An unknown name changes neither the text nor the selection.
	/// </summary>
	public void clickbutton(string str){
		switch(str){
		case "cs1":
			// For example, clicking "cs1" twice: the first click sets cskillid to 1 and shows the
			// text. The second finds cskillid equal to 1, calls upmaxhp, refreshes level 0, and
			// then rewrites the text with the new level.
			if(cskillid==1){
				ctler.upmaxhp();
				refreshlv(0);
			}
			skilltt.text=et[lg,1];
			skillsm.text=et[lg,2];
			// The status line is the level prefix, the level, four spaces, and then the
			// controler's status string for this research.
			skillst.text=et[lg,0]+ctler.getlv(0).ToString()+"    "+ctler.gethpstat();
			cskillid=1;
			break;
		case "cs2":
			if(cskillid==2){
				ctler.upemyhp();
				refreshlv(1);
			}
			skilltt.text=et[lg,3];
			skillsm.text=et[lg,4];
			skillst.text=et[lg,0]+ctler.getlv(1).ToString()+"    "+ctler.getemyhpstat();
			cskillid=2;
			break;
		case "cs3":
			if(cskillid==3){
				ctler.upemybuildspeed();
				refreshlv(2);
			}
			skilltt.text=et[lg,5];
			skillsm.text=et[lg,6];
			skillst.text=et[lg,0]+ctler.getlv(2).ToString()+"    "+ctler.getemybuildspeedstat();
			cskillid=3;
			break;
		case "cs4":
			if(cskillid==4){
				ctler.upskillautoatk();
				refreshlv(3);
			}
			skilltt.text=et[lg,7];
			skillsm.text=et[lg,8];
			skillst.text=et[lg,0]+ctler.getlv(3).ToString()+"    "+ctler.getautoatkstat();
			cskillid=4;
			break;
		case "cs5":
			// cs5, cs6 and cs7 read and refresh level slot 3, the same slot as cs4.
			if(cskillid==5){
				ctler.upskillhuifu();
				refreshlv(3);
			}
			skilltt.text=et[lg,9];
			skillsm.text=et[lg,10];
			skillst.text=et[lg,0]+ctler.getlv(3).ToString()+"    "+ctler.gethuifustat();
			cskillid=5;
			break;
		case "cs6":
			if(cskillid==6){
				ctler.upskillfix();
				refreshlv(3);
			}
			skilltt.text=et[lg,11];
			skillsm.text=et[lg,12];
			skillst.text=et[lg,0]+ctler.getlv(3).ToString()+"    "+ctler.getfixstat();
			cskillid=6;
			break;
		case"cs7":
			if(cskillid==7){
				ctler.upskilljinkuang();
				refreshlv(3);
			}
			// Title and description here are fixed strings rather than entries of et.
			skilltt.text="小金矿（需士气全满时才能升级）";
			skillsm.text="在城堡周围开采小金矿，增加金币的收入。";
			skillst.text=et[lg,0]+ctler.getlv(3).ToString()+"    "+ctler.getjinkuangstat();
			cskillid=7;
			break;

		// Hero research ids start at 11, after the castle ids 1 to 7.
		case "hs1":
			if(cskillid==11){
				ctler.upgongjili();
				refreshlv(4);
			}
			skilltt.text=et[lg,13];
			skillsm.text=et[lg,14];
			skillst.text=et[lg,0]+ctler.getlv(4).ToString()+"    "+ctler.getgongjilistat();
			cskillid=11;
			break;
		case "hs2":
			if(cskillid==12){
				ctler.upspeed();
				refreshlv(5);
			}
			skilltt.text=et[lg,15];
			skillsm.text=et[lg,16];
			skillst.text=et[lg,0]+ctler.getlv(5).ToString()+"    "+ctler.getspeedstat();
			cskillid=12;
			break;
		case "hs3":
			if(cskillid==13){
				ctler.upmaxmp();
				refreshlv(6);
			}
			skilltt.text=et[lg,17];
			skillsm.text=et[lg,18];
			skillst.text=et[lg,0]+ctler.getlv(6).ToString()+"    "+ctler.getmpstat();
			cskillid=13;
			break;
		case"hs4":
			if(cskillid==14){
				ctler.upskilljizhong();
				refreshlv(7);
			}
			skilltt.text=et[lg,19];
			skillsm.text=et[lg,20];
			skillst.text=et[lg,0]+ctler.getlv(7).ToString()+"    "+ctler.getjizhongstat();
			cskillid=14;
			break;
		case"hs5":
			if(cskillid==15){
				ctler.upskilljinwei();
				refreshlv(8);
			}
			skilltt.text=et[lg,21];
			skillsm.text=et[lg,22];
			skillst.text=et[lg,0]+ctler.getlv(8).ToString()+"    "+ctler.getjinweistat();
			cskillid=15;
			break;
		case"hs6":
			if(cskillid==16){
				ctler.upskillzhong();
				refreshlv(9);
			}
			skilltt.text=et[lg,23];
			skillsm.text=et[lg,24];
			skillst.text=et[lg,0]+ctler.getlv(9).ToString()+"    "+ctler.getzhongstat();
			cskillid=16;
			break;
		case"hs7":
			if(cskillid==17){
				ctler.upskillfen();
				refreshlv(7);
			}
			skilltt.text=et[lg,25];
			skillsm.text=et[lg,26];
			skillst.text=et[lg,0]+ctler.getlv(7).ToString()+"    "+ctler.getfenstat();
			cskillid=17;
			break;
		case"hs8":
			if(cskillid==18){
				ctler.upskillduochong();
				refreshlv(8);
			}
			skilltt.text=et[lg,27];
			skillsm.text=et[lg,28];
			skillst.text=et[lg,0]+ctler.getlv(8).ToString()+"    "+ctler.getduochongstat();
			cskillid=18;
			break;
		case"hs9":
			if(cskillid==19){
				ctler.upskilldu();
				refreshlv(9);
			}
			skilltt.text=et[lg,29];
			skillsm.text=et[lg,30];
			skillst.text=et[lg,0]+ctler.getlv(9).ToString()+"    "+ctler.getdustat();
			cskillid=19;
			break;
		case"hs10":
			if(cskillid==20){
				ctler.upfireball();
				refreshlv(7);
			}
			skilltt.text=et[lg,31];
			skillsm.text=et[lg,32];
			skillst.text=et[lg,0]+ctler.getlv(7).ToString()+"    "+ctler.getfireballstat();
			cskillid=20;
			break;
		case"hs11":
			if(cskillid==21){
				ctler.upfirerain();
				refreshlv(8);
			}
			skilltt.text=et[lg,33];
			skillsm.text=et[lg,34];
			skillst.text=et[lg,0]+ctler.getlv(8).ToString()+"    "+ctler.getfirerainstat();
			cskillid=21;
			break;
		case"hs12":
			if(cskillid==22){
				ctler.upskillmabi();
				refreshlv(9);
			}
			// Columns 35 and 36 are the last title and description in each row of et.
			skilltt.text=et[lg,35];
			skillsm.text=et[lg,36];
			skillst.text=et[lg,0]+ctler.getlv(9).ToString()+"    "+ctler.getmabistat();
			cskillid=22;
			break;
		}
	}
}
