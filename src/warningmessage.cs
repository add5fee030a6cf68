/*
 * Shows a warning text in the player's language and fires the startin trigger to bring it in.
 * Callers pass either an id into the two-language table or a ready string. playdata.lg 1 writes to
 * etxt, other values write to txt, and the unused mesh is cleared. While isout, set by ison and
 * cleared by isoff, is true, a new warning only replaces the text.
 */
using UnityEngine;

public class warningmessage : MonoBehaviour
{

    public Transform txttransform;
    public Transform etxttransform;
    public TextMesh txt;
    public TextMesh etxt;
    private Animator warnanim;
    private bool isout;
    private void Awake()
    {
        // Places both text meshes at the left edge of the main camera's view, 0.07 units in;
        // ScreenToWorldPoint(0, 0) gives the view's bottom-left corner.
        Vector3 v = Camera.main.ScreenToWorldPoint(new Vector3(0, 0));
        txttransform.localPosition = new Vector3(v.x+0.07f, 0);
        etxttransform.localPosition = new Vector3(v.x + 0.07f, 0);
        warnanim = GetComponent<Animator>();
    }

    /// <summary>
    /// Ids run from 0 to 21 in each language row; for example, Hostgame uses 1, 3 and 4 for a
    /// locked race, locked rich mode and a failed connection.
    /// </summary>
    public void showwarn(int id)
    {
        // An unknown id shows message 0.
        if(id >= inmessage.GetLength(1))
        {
            id = 0;
        }
        // playdata.lg also picks the table row, so lg 1 reads the English row.
        if (playdata.lg == 1)
        {
            etxt.text = inmessage[playdata.lg,id];
            txt.text = string.Empty;
        }
        else
        {
            etxt.text = string.Empty;
            txt.text = inmessage[playdata.lg,id];
        }
        if (!isout)
        {
            warnanim.SetTrigger("startin");
        }
    }
    public void showwarn(string msg)
    {
        if (playdata.lg == 1)
        {
            etxt.text = msg;
            txt.text = string.Empty;
        }
        else
        {
            txt.text = msg;
            etxt.text = string.Empty;
        }
        if (!isout)
        {
            warnanim.SetTrigger("startin");
        }
    }

    public void ison()
    {
        isout = true;
    }

    public void isoff()
    {
        isout = false;
    }

    /// <summary>
    /// Row 0 holds the Chinese messages and row 1 the English ones, with the same id in each
    /// column. A rectangular array needs both rows to have the same count.
    /// </summary>
    private string[,] inmessage = new string[,]{
    {
    //    0
    "对不起，没有这个错误信息。",
    //    1
    "需要通关该种族的单人模式来解锁这个种族。",
    //    2
    "IP地址不完整，请输入完整的IP地址。",
    //    3
    "需要通关所有种族的单人模式来解锁富裕模式。",
    //    4
    "无法连接服务器，请确定IP地址是否正确并且对方已经建立主机。",
    //    5
    "宝石不够，努力战斗吧。",
    //    6
    "网络连接已丢失，3秒后返回主界面。",
    //    7
    "人口已满，可以提升城堡等级来提高人口上限。",
    //    8
    "金钱不够。",
    //    9
    "法力不足。",
    //    10
    "不能训练，需要士气值满时才能训练这个BOSS。",
    //    11
    "金币不够，努力杀敌吧。",
    //    12
    "没有足够的技能点数，努力升级吧。",
    //    13
    "士气不足，需要士气值满时才能升级城堡技能。",
    //    14
    "您的盟友投降了，你们输掉战斗。",
    //    15
    "您的盟友的城堡被攻破了，你们输掉战斗。",
    //    16
    "您的盟友战胜了的对手，快快请来助战。",
    //    17
    "您已投降，试着调整战术，下次再战。",
    //    18
    "您的城堡被对手攻破了，输掉了游戏。",
    //    19
    "您的敌方城堡已经被您攻破，您现在可以全力协助您的盟友。",
    //    20
    "版本不一致。",
    //   21
    "请不要输入您自己的IP地址。"
},{
    //    0
    "Sorry, have no this error.",
    //    1
    "You must pass the sigle mode of this force to unlock it.",
    //    2
    "The IP address is not completed, please input a full IP address.",
    //    3
    "You must pass all of the force in sigle mode to unlock the rich mode.",
    //    4
    "Can't connect to the servers, check your IP address and make sure the servers is running.",
    //    5
    "Not enough gems, try to win the game for more gems.",
    //    6
    "The connection is lost, it will back to the menu in 3 secends.",
    //    7
    "Not enough populace, upgrade the castle to improve the upper limit.",
    //    8
    "Not enough gold.",
    //    9
    "Not enough energy.",
    //    10
    "Not enough morale, This BOSS need full morale to train.",
    //    11
    "Not enough gold.",
    //    12
    "Not enough EXP points.",
    //    13
    "Not enough morale. This skill need full morale to upgrade.",
    //    14
    "Your ally was capitulate, you lose the game.",
    //    15
    "Your ally's castle has been destroyed. you lose the game.",
    //    16
    "Your ally has been win his rival, call him fight for you right now.",
    //    17
    "You was capitulate, try to change your tactics, got a win next time.",
    //    18
    "Your castle has been destroyed by your rival, you lose the game.",
    //    19
    "You win your rival, now, you can send all your army to your ally.",
    //   20
    "Not the same versions.",
    //   21
    "Please do not input the IP Address of your device."
}};
}
