/*
 * Runs the LAN lobby for a match with one connection: one side opens a server on port 10000, and
 * the other types the host's address on an on-screen keypad and connects. Every button press
 * arrives by name in clickbutton, which edits the keypad text, the chosen race, the mode options
 * and the panel animations. Once connected, both sides poll the Message component every 0.2
 * seconds in coroutines. They exchange short text commands: a version handshake, race choices,
 * mode flags and finally a start command. Starting copies the settings into playdata and loads the
 * zhandou scene through a loading cover object.
 */
using UnityEngine;
using System.Collections;

public class Hostgame : MonoBehaviour
{
    private bool useNAT = false;
    /// <summary>
    /// The object that carries the Message component. Awake replaces it with a fresh instance when
    /// no object named messageget exists, and every network command is sent and read through it.
    /// </summary>
    public GameObject mb;
    private Vector2 Sc;

    public warningmessage warn;
    public TextMesh iphost;
    public Animator mainjoin;
    public Animator clientjoin;
    public Animator joinleft;
    public Animator joinright;
    public Animator back;
    public Animator start;
    public Animator hostip;
    public TextMesh iptxt;
    public Animator backtom;
    public Transform fk;
    public GameObject fkb;
    public GameObject nds;

    public Transform mcl;
    public Transform[] mcb;
    public Transform ocl;
    public Transform[] ocb;
    /// <summary>
    /// The locally chosen race. 0 picks a race at random when the game starts, and 1 to 3 become
    /// playdata.myzu 0 to 2.
    /// </summary>
    private int myzu;

    public GameObject loading;
    private GameObject loadingsp;

    /// <summary>
    /// The host listens on remotePort and accepts connectCount clients, while clients dial
    /// listenPort. The two ports must stay equal for a connection to succeed.
    /// </summary>
    private int remotePort = 10000;
    private int listenPort = 10000;
    private int connectCount = 1;

    /// <summary>
    /// ishost keeps the host polling loop in jiancelianjie running, and the back button clears it
    /// to stop that loop. The other flags block repeated clicks while their coroutine runs, and
    /// iscover blocks a second scene change.
    /// </summary>
    private bool ishost;
    private bool ishosting;
    private bool isclienting;
    private bool isstarting;
    private bool isbacking;
    private bool iscover;

    /// <summary>
    /// isfukai is the rich-mode toggle. isdz is true for the mode hosted through starthost and
    /// false for starthost1. nandu is the difficulty digit, used only when isdz is false.
    /// </summary>
    private bool isfukai;
    private bool isdz = true;
    private int nandu = 0;

    public GameObject[] seeob;

    public TextMesh[] zztxt;

    public AudioSource auds;
    public GameObject[] sounds;

    /// <summary>
    /// Language row index into zztt and zzsm: 0 selects the Chinese strings and 1 the English ones.
    /// </summary>
    private int lg;

    /// <summary>
    /// With lg == 1, each wantc renderer gets the givec sprite at the same index, so givec needs at
    /// least as many entries as wantc.
    /// </summary>
    public SpriteRenderer[] wantc;
    public Sprite[] givec;

    public Transform forceback;
    /// <summary>
    /// Race names per language. Columns 0 to 3 match the myzu values, with 0 meaning random.
    /// </summary>
    private string[,] zztt = new string[,]{{ "随机", "人类",	"风灵",	"山精",	"死灵",	"自然" },{"RandomForce","Human","WindSprite","HillSprite","Death","Nature"}};
    /// <summary>
    /// Race descriptions with the same layout as zztt; each column is shown under the matching
    /// name.
    /// </summary>
    private string[,] zzsm = new string[,]{{"    随机选择一个种族进行游戏。完成某\n个种族的单机游戏可解锁选择该种族进行\n联机游戏。", "坚固的城堡，坚硬的盔甲。\n骑士的一杆长枪可以穿透整个战场。", "再生的城堡，敏捷的身手。\n弓箭手快速的阻击着每一个敌人。", "能修的城堡，使炸药的高手。\n枪手的散弹枪是近战兵的噩梦。"	, string.Empty,string.Empty },{ "  Select a random force, \ncomplete the sigle mode of \nsome force to unlock selection \nfor LAN.", "Indurative castle, \nmassive armour. \nKnight's spear will impale the \nwhole battleground.", "Regenerative castle,\nagile movement.\nShooter shoot every enemy \nfast.", "Repairable castle, \ngood at powder.\nGuner's shotgun is the night-\n"  + "mare of the close soldiers.",string.Empty,string.Empty}};

    private void Awake()
    {
        // Sets the iscover bool on a loading cover that already exists in the scene.
        if (loadingsp == null)
        {
            loadingsp = GameObject.Find("loadingcover(Clone)");
            if (loadingsp != null)
            {
                loadingsp.GetComponent<Animator>().SetBool("iscover", true);
            }
        }
        if (GameObject.Find("messageget") == null)
        {
            mb = Instantiate(mb);
        }
        StartCoroutine(showmain());
        string s = Network.player.ipAddress;
        if (s.StartsWith("0."))
        {
            iphost.text = "127.0.0.1";
        }
        else
        {
            int i = s.LastIndexOf(".");
            iphost.text = s.Remove(i + 1);
        }
        if (playdata.issdon)
        {
            auds.Play();
        }
        lg = playdata.lg;
        if (lg == 1)
        {
            for(int i=0;i<wantc.Length;i++)
            {
                wantc[i].sprite = givec[i];
            }
        }
    }

    private void Update()
    {
        // The Android back key leaves for the menu. iscover stops a repeat press, or the
        // backtomenu coroutine, from creating a second loading cover.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)&&!iscover)
        {
            iscover = true;
            Network.Disconnect();
            loading = Instantiate(loading);
            loading.GetComponent<S0_cover_script>().setnextscence("menu");
        }
    }

	/// <summary>
	/// Spawns a sound prefab when sound is on. With id2 set, it picks one of sounds[id] to
	/// sounds[id2 - 1], because the int Random.Range excludes its upper bound. id2 must not exceed
	/// sounds.Length.
	/// </summary>
	public void playsound(int id,int id2=-1)
    {
        if(id>=0 && id < sounds.Length&& playdata.issdon)
        {
            if (id2 >= 0)
            {
                Instantiate(sounds[Random.Range(id, id2)]);
            }
            else
            {
                Instantiate(sounds[id]);
            }
        }
    }

    /// <summary>
    /// Shows the three main panels one second after load. Throughout this class, chu set to true
    /// shows a panel and false hides it.
    /// </summary>
    IEnumerator showmain()
    {
        yield return new WaitForSeconds(1f);
        mainjoin.SetBool("chu", true);
        backtom.SetBool("chu", true);
        clientjoin.SetBool("chu", true);
    }

    /// <summary>
    /// Dispatches every button by name. The switch handles the keypad, back and start, and the if
    /// chains after it handle race, hosting, joining, mode and difficulty. Every name is checked
    /// against both parts.
    /// </summary>
    public void clickbutton(string nm)
    {
        switch (nm)
        {
            // 15 characters is the length of the longest dotted address, 255.255.255.255. The
            // keypad edits only while inlan is true.
            case "num1":
                if (iphost.text.Length < 15&&inlan)
                {
                    iphost.text += "1";
                }
                playsound(0);
                break;
            case "num2":
                if (iphost.text.Length < 15 && inlan)
                {
                    iphost.text += "2";
                }
                playsound(0);
                break;
            case "num3":
                if (iphost.text.Length < 15 && inlan)
                {
                    iphost.text += "3";
                }
                playsound(0);
                break;
            case "num4":
                if (iphost.text.Length < 15 && inlan)
                {
                    iphost.text += "4";
                }
                playsound(0);
                break;
            case "num5":
                if (iphost.text.Length < 15 && inlan)
                {
                    iphost.text += "5";
                }
                playsound(0);
                break;
            case "num6":
                if (iphost.text.Length < 15 && inlan)
                {
                    iphost.text += "6";
                }
                playsound(0);
                break;
            case "num7":
                if (iphost.text.Length < 15 && inlan)
                {
                    iphost.text += "7";
                }
                playsound(0);
                break;
            case "num8":
                if (iphost.text.Length < 15 && inlan)
                {
                    iphost.text += "8";
                }
                playsound(0);
                break;
            case "num9":
                if (iphost.text.Length < 15 && inlan)
                {
                    iphost.text += "9";
                }
                playsound(0);
                break;
            case "num0":
                if (iphost.text.Length < 15 && inlan)
                {
                    iphost.text += "0";
                }
                playsound(0);
                break;
            case "numd":
                if (iphost.text.Length < 15 && inlan)
                {
                    iphost.text += ".";
                }
                playsound(0);
                break;
            case "numc":
                if (inlan)
                {
                    if (iphost.text.Length > 0)
                    {
                        iphost.text = iphost.text.Remove(iphost.text.Length - 1);
                    }
                    playsound(0);
                }
                break;
            // Hides the lobby, ends host polling by clearing ishost and disconnects. backback
            // shows the main panels again after 1 second, and isbacking blocks repeats until then.
            case "back":
                if (!isbacking)
                {
                    isbacking = true;
                    StartCoroutine(backback());
                    joinleft.SetBool("chu", false);
                    joinright.SetBool("chu", false);
                    hostip.SetBool("chu", false);
                    back.SetBool("chu", false);
                    start.SetBool("chu", false);
                    ishost = false;
                    Network.Disconnect();
                    playsound(1);
                }
                break;
            // Builds the start command for the client: start, then f or q for the rich option,
            // then d0 or h followed by the difficulty digit. For example, rich mode off with
            // difficulty 2 in the starthost1 mode gives startqh2.
            case "start":
                if (!isstarting)
                {
                    isstarting = true;
                    string startcmd ="start";
                    if (isfukai)
                    {
                        startcmd += "f";
                    }
                    else
                    {
                        startcmd += "q";
                    }
                    if (isdz)
                    {
                        startcmd += "d0";
                    }
                    else
                    {
                        startcmd = startcmd + "h" + nandu.ToString();
                    }
                    mb.GetComponent<Message>().sendcmd(startcmd);

                    StartCoroutine(startgame());
                    playsound(1);
                }
                break;
        }
        // Race buttons are named myz plus one digit; subtracting 48 ('0') turns the digit into 0
        // to 3. Race 0 is always allowed, while race n needs cpdata.getstat(n - 1) above 0, or
        // warning 1 is shown. The digit is also sent to the peer.
        if (nm.StartsWith("myz"))
        {
            int zu = nm[3] - 48;
            if (zu != myzu)
            {
                if (zu == 0 || cpdata.getstat(zu - 1) > 0)
                {
                    myzu = zu;
                    zztxt[0].text = zztt[lg, zu];
                    zztxt[1].text = zztt[lg, zu];
                    zztxt[2].text = zzsm[lg, zu];
                    zztxt[3].text = zzsm[lg, zu];

                    mcl.transform.position = mcb[zu].transform.position;
                    mb.GetComponent<Message>().sendcmd(zu.ToString());
                    playsound(3);
                }
                else
                {
                    warn.showwarn(1);
                    playsound(4);
                }
            }
        }
        // starthost and starthost1 both host. starthost1 passes false, which clears isdz and
        // brings up the difficulty picker in hostsuccess.
        if (nm == "starthost")
        {
            if (!ishosting&&inlan)
            {
                ishosting = true;
                hostagame();
                playsound(1);
            }
        }
        else if (nm == "starthost1")
        {
            if (!ishosting && inlan)
            {
                ishosting = true;
                hostagame(false);
                playsound(1);
            }
        }
        else if (nm == "startclient")
        {
            if (!isclienting&&inlan)
            {
                // Rejects an address ending in a dot (warning 2) and the device's own or a
                // loopback address (warning 21) before trying to connect.
                if (iphost.text.EndsWith("."))
                {
                    warn.showwarn(2);
                }else if(iphost.text == Network.player.ipAddress || iphost.text.StartsWith("127.0.0.") || iphost.text == "localhost")
                {
                    warn.showwarn(21);
                }
                else
                {
                    isclienting = true;
                    jionagame();
                    playsound(1);
                }
            }
        }
        else if (nm == "backtomenu")
        {
            StartCoroutine(backtomenu());
            playsound(1);
        }
        else if(nm=="fukai")
        {
            // Rich mode toggles only when the stats of all three races are above 0. The fk marker
            // moves between x -10 and x -0.32 to show its state.
            if(cpdata.getstat(0)>0&& cpdata.getstat(1) > 0&& cpdata.getstat(2)>0)
            {
                if (isfukai)
                {
                    isfukai = false;
                    fk.localPosition = new Vector3(-10, 1.2f, 1);
                }
                else
                {
                    isfukai = true;
                    fk.localPosition = new Vector3(-0.32f, 1.2f, 1);
                }
                playsound(2);
            }
            else
            {
                warn.showwarn(3);
                playsound(4);
            }
        }else if(nm.StartsWith("nandu"))
        {
            nandu = nm[5] - 48;
            fk.localPosition = new Vector3(-0.32f, 1.2f-nandu*0.7f, 1);
            playsound(2);
        }
    }

    IEnumerator backback()
    {
        yield return new WaitForSeconds(1f);
        isbacking = false;
        mainjoin.SetBool("chu", true);
        backtom.SetBool("chu", true);
        clientjoin.SetBool("chu", true);
    }

    /// <summary>
    /// ishosting stays true until hostsuccess runs a second later, so a second click cannot open
    /// another server. On failure the error is logged and ishosting is cleared so the player can
    /// retry. On success the race resets to random and the local address is shown for the client to
    /// type.
    /// </summary>
    private void hostagame(bool dz=true)
    {
        // Clients must pass the same password in jionagame.
        Network.incomingPassword = "UnityNetwork";
        NetworkConnectionError er = Network.InitializeServer(connectCount, remotePort, useNAT);
        if (er == NetworkConnectionError.NoError)
        {
            StartCoroutine(hostsuccess(dz));
            mainjoin.SetBool("chu", false);
            backtom.SetBool("chu", false);
            clientjoin.SetBool("chu", false);
            if (Network.player.ipAddress.StartsWith("0."))
            {
                iptxt.text = "127.0.0.1";
            }
            else
            {
                iptxt.text = Network.player.ipAddress;
            }
            myzu = 0;
            mcl.transform.position = mcb[0].transform.position;
            forceback.localPosition = new Vector3(-2.4f, 1.9f, 3);
            zztxt[0].text = zztt[lg, 0];
            zztxt[1].text = zztt[lg, 0];
            zztxt[2].text = zzsm[lg, 0];
            zztxt[3].text = zzsm[lg, 0];
        }
        else
        {
            Debug.Log("服务端错误" + er);
            ishosting = false;
        }
    }

    /// <summary>
    /// Sets up the host panel for the chosen mode. dz true turns on the rich toggle (fkb) and seeob
    /// 0 and 2. false turns on the difficulty picker (nds) and seeob 1 and 3, with difficulty 1
    /// selected. The client-polling loop starts afterwards.
    /// </summary>
    IEnumerator hostsuccess(bool dz)
    {
        yield return new WaitForSeconds(1f);
        ishosting = false;
        seeob[4].SetActive(true);
        seeob[5].SetActive(true);
        if (dz)
        {
            fkb.SetActive(true);
            nds.SetActive(false);
            seeob[0].SetActive(true);
            seeob[1].SetActive(false);
            seeob[2].SetActive(true);
            seeob[3].SetActive(false);
            fk.localPosition = new Vector3(-10, 1.2f, 1);
        }
        else
        {
            fkb.SetActive(false);
            nds.SetActive(true);
            seeob[0].SetActive(false);
            seeob[1].SetActive(true);
            seeob[2].SetActive(false);
            seeob[3].SetActive(true);
            nandu = 1;
            fk.localPosition = new Vector3(-0.32f, 0.5f, 1);
        }
        isfukai = false;
        isdz = dz;
        joinleft.SetBool("chu", true);
        hostip.SetBool("chu", true);
        back.SetBool("chu", true);
        StartCoroutine(jiancelianjie());
    }

    /// <summary>
    /// Host loop that runs every 0.2 seconds while ishost is true. Until the client answers oo, it
    /// keeps sending bb plus cpdata.gmb for the client to compare. On oo it shows the client's
    /// panel and the start button, then sends its race and a mode flag: 8 when isdz is true and 9
    /// otherwise.
    /// </summary>
    IEnumerator jiancelianjie()
    {
        bool isjoined = false;
        ishost = true;
        while (ishost)
        {
            if (Network.connections.Length > 0)
            {
                if (!isjoined)
                {
                    mb.GetComponent<Message>().sendcmd("bb" + cpdata.gmb.ToString());
                }
            }
            else
            {
                // When the connection count drops to zero, the client's panel and the start button
                // hide and the bb handshake starts over.
                if (isjoined)
                {
                    
                    joinright.SetBool("chu", false);
                    start.SetBool("chu", false);
                    isjoined = false;
                }
            }
            // Only one queued command is read per tick. Any message other than oo is taken as the
            // client's race digit and moves the opponent marker.
            string tempmesg = mb.GetComponent<Message>().getcmds();
            if (tempmesg != null)
            {
                if (tempmesg == "oo")
                {
                    if (!isjoined)
                    {
                        joinright.SetBool("chu", true);
                        start.SetBool("chu", true);
                        isjoined = true;
                        mb.GetComponent<Message>().sendcmd(myzu.ToString());
                        mb.GetComponent<Message>().sendcmd(isdz ? "8" : "9");
                    }
                }
                else if (tempmesg.Length > 0)
                {
                    int iid = tempmesg[0] - 48;
                    if (iid >= 0 && iid < ocb.Length)
                    {
                        ocl.transform.position = ocb[iid].transform.position;
                    }
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    private void jionagame()
    {
        // Success here only means the attempt started; jiancelianshang detects the actual
        // connection.
        NetworkConnectionError er = Network.Connect(iphost.text, listenPort, "UnityNetwork");
        if (er == NetworkConnectionError.NoError)
        {
            StartCoroutine(jiancelianshang());
        }
        else
        {
            Debug.Log("服务端错误" + er);
            isclienting = false;
        }
    }

    /// <summary>
    /// Client handshake. While not yet connected as a client, each 0.2-second tick uses one of 15
    /// tries, about 3 seconds in all, before warning 4 and a disconnect. Once connected, the
    /// counter stops and the loop waits for the host's bb message.
    /// </summary>
    IEnumerator jiancelianshang()
    {
        int tries = 15;
        bool isconnected = false;
        while (tries > 0)
        {
            if (Network.peerType == NetworkPeerType.Client)
            {
                print(Network.player + "1");
                isconnected = true;
                string tempmesg = mb.GetComponent<Message>().getcmdc();
                if (tempmesg != null)
                {
                    if (tempmesg.StartsWith("bb"))
                    {
                        // Reads the three characters after bb as a decimal number, so bb123 gives
                        // 1*100 + 2*10 + 3 = 123. It must equal the local cpdata.gmb, or warning
                        // 20 is shown and the client disconnects.
                        int gmb = (tempmesg[2] - 48) * 100 + (tempmesg[3] - 48) * 10 + (tempmesg[4] - 48);
                        if (gmb == cpdata.gmb)
                        {
                            mainjoin.SetBool("chu", false);
                            backtom.SetBool("chu", false);
                            clientjoin.SetBool("chu", false);
                            myzu = 0;
                            mcl.transform.position = mcb[0].transform.position;
                            forceback.localPosition = new Vector3(-3.4f, 1.9f, 3);
                            zztxt[0].text = zztt[lg, 0];
                            zztxt[1].text = zztt[lg, 0];
                            zztxt[2].text = zzsm[lg, 0];
                            zztxt[3].text = zzsm[lg, 0];
                            // Answering oo stops the host's bb repeats, and 0 tells the host that
                            // this client starts on the random race.
                            mb.GetComponent<Message>().sendcmd("oo");
                            mb.GetComponent<Message>().sendcmd("0");
                            StartCoroutine(clientsuccess());
                        }
                        else
                        {
                            warn.showwarn(20);
                            Network.Disconnect();
                            isclienting = false;
                        }
                        // Ends the loop on either outcome. isconnected is already true, so the
                        // failure branch below is skipped.
                        tries = 0;
                    }
                }
            }
            if (!isconnected)
            {
                tries--;
            }
            yield return new WaitForSeconds(0.2f);
        }
        if (!isconnected)
        {
            warn.showwarn(4);
            Network.Disconnect();
            isclienting = false;
        }
    }

    /// <summary>
    /// Shows the client panel without the host-only controls: the rich toggle, the difficulty
    /// picker and seeob 4 and 5 stay hidden.
    /// </summary>
    IEnumerator clientsuccess()
    {
        yield return new WaitForSeconds(1f);
        isclienting = false;
        fkb.SetActive(false);
        fk.localPosition = new Vector3(-10, 1.2f, 1);
        nds.SetActive(false);
        seeob[4].SetActive(false);
        seeob[5].SetActive(false);
        isfukai = false;
        joinleft.SetBool("chu", true);
        joinright.SetBool("chu", true);
        back.SetBool("chu", true);
        StartCoroutine(dengdaikaishi());
    } 
    
    /// <summary>
    /// Client loop that runs every 0.2 seconds. A start message copies the host's options and
    /// starts the game; for example, startqh2 gives isfukai false, isdz false and nandu 2. If the
    /// peer type stops being Client, the back handler runs and the loop ends.
    /// </summary>
    IEnumerator dengdaikaishi()
    {
        bool iswaiting = true;
        while (iswaiting)
        {
            if (Network.peerType == NetworkPeerType.Client)
            {
                if (iswaiting)
                {
                    string tempmesg = mb.GetComponent<Message>().getcmdc();
                    if (tempmesg != null)
                    {
                        if (tempmesg.StartsWith("start"))
                        {
                            if (tempmesg[5] == 'f')
                            {
                                isfukai = true;
                            }
                            else
                            {
                                isfukai = false;
                            }
                            if (tempmesg[6] == 'h')
                            {
                                isdz = false;
                                nandu = tempmesg[7] - 48;
                            }
                            else
                            {
                                isdz = true;
                            }
                            iswaiting = false;
                            StartCoroutine(startgame());
                        }
                        else
                        {
                            // A digit below ocb.Length moves the opponent marker. 8 and 9 act as
                            // mode flags, matching hostsuccess's panels, only when they are not
                            // valid ocb indexes.
                            int iid = tempmesg[0] - 48;
                            if (iid >= 0 && iid < ocb.Length)
                            {
                                ocl.transform.position = ocb[iid].transform.position;
                            }
                            else if (iid == 8)
                            {
                                seeob[0].SetActive(true);
                                seeob[1].SetActive(false);
                                seeob[2].SetActive(true);
                                seeob[3].SetActive(false);
                            }
                            else if (iid == 9)
                            {
                                seeob[0].SetActive(false);
                                seeob[1].SetActive(true);
                                seeob[2].SetActive(false);
                                seeob[3].SetActive(true);
                            }
                        }
                    }
                }
            }
            else
            {
                clickbutton("back");
                iswaiting = false;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Runs on both sides. Race 0 becomes Random.Range(0, 3), which is 0, 1 or 2 because the upper
    /// bound is excluded; race n becomes n - 1. The options go into playdata for the next scene.
    /// The lobby then hides, and after 1 second the loading cover loads zhandou.
    /// </summary>
    IEnumerator startgame()
    {
        if(myzu <= 0)
        {
            playdata.myzu = Random.Range(0, 3);
        }
        else
        {
            playdata.myzu = myzu - 1;
        }
        playdata.isnet = true;
        playdata.af = isfukai;
        playdata.henet = !isdz;
        playdata.zhiy = false;
        playdata.nandu = nandu;
        joinleft.SetBool("chu", false);
        joinright.SetBool("chu", false);
        hostip.SetBool("chu", false);
        back.SetBool("chu", false);
        start.SetBool("chu", false);
        yield return new WaitForSeconds(1f);
        isstarting = false;
        loading = Instantiate(loading);
        loading.GetComponent<S0_cover_script>().setnextscence("zhandou");
    }

    /// <summary>
    /// Shares iscover with the Android back key, so only one loading cover is ever created.
    /// </summary>
    IEnumerator backtomenu()
    {
        if (!iscover)
        {
            iscover = true;
            mainjoin.SetBool("chu", false);
            backtom.SetBool("chu", false);
            clientjoin.SetBool("chu", false);
            yield return new WaitForSeconds(1f);
            loading = Instantiate(loading);
            loading.GetComponent<S0_cover_script>().setnextscence("menu");
        }
    }

	/// <summary>
	/// Gates the keypad and the host and join buttons; nothing in this class changes it.
	/// </summary>
	private bool inlan=true;
}
