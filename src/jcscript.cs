/*
 * Drives a help screen for the battle interface. Each tappable element calls clickbt with its
 * name, which picks an entry in the two-language text table, shows it on the panel sm and moves
 * the ring marker quan to the pointer. Start runs first: it reads the language index, sets the
 * animator flag on any leftover loading cover, and opens the welcome text. The exit name instead
 * spawns the loading cover once and gives it the menu scene as the next stop.
 */
using UnityEngine;
using System.Collections.Generic;



public class jcscript : MonoBehaviour
{
	public GameObject sm;
	public TextMesh txt;
	private Camera cam;
	public GameObject loading;
	private GameObject loadingsp;
	public Transform quan;
	/// <summary>
	/// Set on the first exit request so that repeated exit taps create only one loading cover.
	/// </summary>
	private bool isback;

	private static Dictionary<string, int> bf;
	private int lg;
	/// <summary>
	/// Help texts are indexed as [language, id]. Row 0 holds Chinese and row 1 English, and both
	/// rows keep the same id order, so lg must be 0 or 1 and id must fall in 0 to 17. Id 11 is the
	/// welcome text and is shown only from Start.
	/// </summary>
	private string[,] smtxt = new string[2,18]{
		{"“寻宝按钮”，在战斗中，可以随时通过点击这个按钮打开寻宝界面：\n◆ 当体力条满时，点击未开启的图标来寻宝，寻宝后需要等待体力恢复满才能\n\u3000 继续寻找下一个。\n◆ 寻宝越往后面，奖励越丰厚。中途退出寻宝，再进入时需从头开始。\n◆ 在使用不同的种族时，寻宝略有不同。\n◆ 寻宝时不能同时操作战斗。\n◆ 寻宝有概率碰到强盗。","这是雇佣“近战兵”的按钮，图标右下方是雇佣一队该兵种所需要的金币数量，\n雇佣此兵需要人口支持，人口不足就不能雇佣。","这是雇佣“远程兵”的按钮，图标右下方是雇佣一队该兵种所需要的金币数量，\n雇佣此兵需要人口支持，人口不足就不能雇佣。","这是雇佣“攻城兵”的按钮，图标右下方是雇佣一队该兵种所需要的金币数量，\n雇佣此兵需要人口支持，人口不足就不能雇佣。","这是召唤“BOSS”的按钮，召唤BOSS不需要金币，但需要士气，\n只有在士气全满时才能召唤BOSS，BOSS不占用人口。","这个是英雄的一个技能，图标右下方是使用该技能需要消耗的法力，\n技能主要为三种使用方式：\n◆ 一种是点住技能图标，移动到想要释放的地方，然后释放来使用技能。\n◆ 一种是直接点击技能图标，释放即使用技能。\n◆ 还有一种是点击技能图标后，会出现黄框框的选中状态，此时法力满足技能\n要求时，会释放技能，法力不足时不会释放，再次点击取消选中状态。\n如，该技能为第一种使用情况。","这个是英雄的一个技能，图标右下方是使用该技能需要消耗的法力，\n技能主要为三种使用方式：\n◆ 一种是点住技能图标，移动到想要释放的地方，然后释放来使用技能。\n◆ 一种是直接点击技能图标，释放即使用技能。\n◆ 还有一种是点击技能图标后，会出现黄框框的选中状态，此时法力满足技能\n要求时，会释放技能，法力不足时不会释放，再次点击取消选中状态。\n如，该技能为第二种使用情况。","这个是英雄的一个技能，图标右下方是使用该技能需要消耗的法力，\n技能主要为三种使用方式：\n◆ 一种是点住技能图标，移动到想要释放的地方，然后释放来使用技能。\n◆ 一种是直接点击技能图标，释放即使用技能。\n◆ 还有一种是点击技能图标后，会出现黄框框的选中状态，此时法力满足技能\n要求时，会释放技能，法力不足时不会释放，再次点击取消选中状态。\n如，该技能为第三种使用情况。","“升级研究”，在战斗中，可以随时点击此按钮进入升级研究界面，\n具体的研究和升级说明在打开的界面中有详细说明。","红色为城堡的生命值，下方橙色为士气值。\n◆ 当城堡受到攻击时，生命值下降，当下降到0时，输掉游戏。\n◆ 当我方士兵冲入敌方阵地时会增加相应的士气，攻城兵>远程兵>近战兵，\n\u3000 BOSS不增加士气，我方士兵在我方阵地中击杀敌方士兵时也会增加我方\n\u3000 士气。\n◆ 士气全满时可以召唤BOSS，或者研究城堡技能，在全满状态下，会加快\n\u3000 援军的抵达速度。\n◆ 提升城堡生命最大值时也会增加士气。","蓝色为城堡的法力值，下方紫色为经验值。\n◆ 法力值是使用技能的基础，法力不够就不能使用技能。\n◆ 经验值显示当前的升级状态，当经验值满时，提升一个等级，获得5个\n\u3000 经验点。\n◆ 经验主要靠英雄击杀敌人获得，还可以通过寻宝获得。","你好！这里是游戏的一些说明，点击任意地方来关闭该文字。\n在此界面中，你想要了解什么，都可以通过点击它来查看关于它的说明。\n光圈所指示的按钮为退出此说明的按钮，在游戏中它是投降按钮，通过\n快速反复点击来投降，退出战斗。",
		"这是敌方城堡的生命值，方便你了解敌方城堡的血量情况。\n下方的小旗条在联机合战时会显示，点击小旗条会改变颜色，红色表示进攻，\n蓝色表示支援盟友。其他模式下不会显示此小旗条。", "这里是可用人口数量，当为0时，不能雇佣士兵。当士兵冲入敌方阵地或死亡时\n会释放占用的人口。", "这是你的城堡，雇佣兵和支援兵将从这里出发，向右方进攻。\n支援兵不占用人口，并且会带来一定的收入。", "这里是金币的数量，金币是研究和雇佣的基础。\n金币的来源：\n◆ 支援部队从后方带来。\n◆ 英雄击杀敌人可获得双倍的金币。\n◆ 我方士兵在敌方阵地击杀敌方士兵。\n◆ 寻宝可以获得大量金币。","这里是经验点数，它是提升英雄能力的基础。当英雄升级时会增加5点。","这里是我方战场，战斗主要发生在这一整块区域里。\n敌人从右方进攻，主要目标是攻击城堡。\n我方部队从左边城堡出发，主要目标时进入敌方阵地攻击敌方城堡。\n当双方碰撞时，会根据血量击杀一方或同归于尽。"
		}, {
		"'Hunt button', click this to open the hunt interface:\n◆ Hunt need full physical power.\n◆ The better income in the deeper.\n◆ It will reopen when drop out in a searching.\n◆ There's a little difference when use different force.\n◆ Can't attack enemy when searching.\n◆ The hunt may find robbers.","This is 'close soldiers' button, the cost is at the bottom right,\nEmploy this soldiers need populace.","This is 'long range soldiers' button, the cost is at the bottom \nright,Employ this soldiers need populace.","This is 'castle broken soldiers' button, the cost is at the \nbottom right,Employ this soldiers need populace.","This is 'BOSS' button, summon BOSS need full morale, not gold,\nBOSS not need populace.","This is a skill of hero, the cost is at the bottom right,\nThere's three kind of use skill:\n◆ First is click the icon and hold, move to where you want, \n   and release.\n◆ Second is just click the icon.\n◆ Third is a switch, when open and have enough mp, use, \n   not open, not use.\n◆ For example, this skill is the first kind.","This is a skill of hero, the cost is at the bottom right,\nThere's three kind of use skill:\n◆ First is click the icon and hold, move to where you want, \n   and release.\n◆ Second is just click the icon.\n◆ Third is a switch, when open and have enough mp, use, \n   not open, not use.\n◆ For example, this skill is the second kind.","This is a skill of hero, the cost is at the bottom right,\nThere's three kind of use skill:\n◆ First is click the icon and hold, move to where you want, \n   and release.\n◆ Second is just click the icon.\n◆ Third is a switch, when open and have enough mp, use, \n   not open, not use.\n◆ For example, this skill is the third kind.","'Upgrade' button, click it to open research interface:\nMore information will show in the opened interface.","The red bar is HP, the orange bar is morale.\n◆ When the HP reduce to 0, you lose the game.\n◆ The morale will increase when our soldiers run into rival's \n   battleground, castle broken > long range > close.\n◆ The BOSS not increase morale, our soldiers win the fright\n   in our battleground will increase morale.\n◆ Summon BOSS need full morale, the castle skill too.\n◆ The full morale will improve produce of the army form rear.\n◆ Increase the castle's maxhp will increase morale.","The blue bar is MP, the purple is EXP.\n◆ MP is the base of the magic, no MP no magic.\n◆ EXP bar is the status of next level, it will give you five \n   EXP points when level up.\n◆ The main way to get EXP is kill the enemy, hunt is\n   another way.","Hi! This is some information of this game. click anywhere \nto close this dialog.What do you want to konw, just \nclick it. Want exit this information, click the white \nflag button in the light circle. In the battle, it is the\ncapitulate button,want leave the game just click it quickly\nand continuous.","This is the HP of your rival's castle.\nOn it's bottom is a flag will be show in PVC mode.\nThe flag has two colors, click to change the color.\nRed color means that attack your rival.\nBlue color means that help your ally.","This is populace. \n◆ When it is 0, you can't employ any soldiers that \n   need populace.\n◆ When the soldiers run into rival's battleground or die \n   will release the populace.","This is your castle, army will go from here to the right.\nThe army form rear did not need populace, and will take \nincome for you.","This is the number of gold, the base of employ and research.\nGold form:\n◆ the army form rear.\n◆ It will got the double income when hero kill enemy.\n◆ Our soldiers kill enemy in rival's battleground.\n◆ Hunt will find lots of gold in it's end.","This is the EXP points, the base of upgrade hero's skill.\nWhen hero level up, it will give you five EXP points.",
		"This is our battleground, we will fight in this area.\n◆ Enemy will attak from the right, their aim is attack your\n   castle.\n◆ Our army will attack form the castle in the left, the aim is\n   run into the rival's battleground to attack the rival's castle.\n◆ When they hit each other, they will fight base their HP, \n   one die or die together."
		}
	};

	private void Start()
	{
		// The language index is read only here, so a later change to playdata.lg does not change
		// the text of a screen that is already open.
		lg = playdata.lg;
		if(lg == 1)
			txt.characterSize = 0.04f;
		else
			txt.characterSize = 0.04f;
		// cam must be set before showsm runs, because showsm uses it to place the marker.
		cam = Camera.main;
		// A loading cover left from the previous scene is looked up by its clone name and gets its
		// iscover animator flag set to true. If no such object exists, this step is skipped.
		if (loadingsp == null)
		{
			loadingsp = GameObject.Find("loadingcover(Clone)");
			if(loadingsp != null)
			{
				loadingsp.GetComponent<Animator>().SetBool("iscover", true);
			}
		}
		// The welcome text is shown first. The fixed position set next overrides the pointer-based
		// placement from showsm, so the ring starts at a set spot, which the welcome text
		// describes as the exit button.
		showsm(11);
		quan.position = new Vector3(-3.71f, 2.1f, 0);
	}
	 /// <summary>
	 /// Maps a button name to a help text id; for example, "bunit2" shows id 2 in the current
	 /// language. Names that are not listed match no case and do nothing. "close" only hides the
	 /// panel and leaves the marker where it was.
	 /// </summary>
	 public void clickbt(string ss)
	{
		switch (ss) {
		case "unityj":
			showsm(0);
		break;
		case "bunit1":
			showsm(1);
		break;
		case "bunit2":
			showsm(2);
		break;
		case "bunit3":
			showsm(3);
		break;
		case "bunitboss":
			showsm(4);
		break;
		case "uskill1":
			showsm(5);
		break;
		case "uskill2":
			showsm(6);
		break;
		case "uskill3":
			showsm(7);
		break;
		case "skillyj":
			showsm(8);
		break;
		case "hpshiqi":
			showsm(9);
		break;
		case "mpexp":
			showsm(10);
		break;
		case "tuichu":
			if(isback == false)
			{
				isback = true;
				// The prefab reference is replaced by its instance, which is why isback guards
				// this block: a second pass would clone the instance rather than the prefab.
				loading = Instantiate(loading);
				// The spawned cover is given "menu" as the scene to move to next.
				loading.GetComponent<S0_cover_script>().setnextscence("menu");
			}
		break;
		case "zhiy":
			showsm(12);
		break;
		case "renkou":
			showsm(13);
		break;
		case "chengbao":
			showsm(14);
		break;
		case "jinbi":
			showsm(15);
		break;
		case "exp":
			showsm(16);
		break;
		case "background":
			showsm(17);
		break;
		case "close":
			sm.SetActive(false);
		break;
		}
	}
	/// <summary>
	/// Activates the panel and looks up the text for the current language. It then converts the
	/// pointer's screen position to world space through the main camera and places the marker
	/// there, with z forced to 0 so the marker stays in the 2D plane.
	/// </summary>
	private void showsm(int id)
	{
		sm.SetActive(true);
		txt.text = smtxt[lg,id];
		Vector3 mouse2 = cam.ScreenToWorldPoint(Input.mousePosition);
		quan.position = new Vector3(mouse2.x, mouse2.y, 0);
	}
}
