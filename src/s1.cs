/*
 * Drives the main menu scene: the menu controller slides panels in and out by setting Animator
 * bools, and coroutines wait a fixed delay before opening the next panel or spawning a loading
 * cover aimed at another scene. Three save-slot views are filled from cpdata at start and again
 * after a deletion. The option script keeps one character per setting in a PlayerPrefs string,
 * mirrors it to the check buttons and to playdata's sound and language flags, and saves and
 * redraws after every click.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class s1_menu_controler : MonoBehaviour
{
    public Animator backanim;
    public Animator optionanim;
    public Animator saveanim;
    public Animator zzanim;
    public Animator delanim;

    public GameObject loading;
    private GameObject loadingsp;

    public GameObject lt;

    public GameObject[] sounds;
    public s1_savescript sv1;
    public s1_savescript sv2;
    public s1_savescript sv3;

    private bool iscover;

    public SpriteRenderer[] wantc;
    public Sprite[] givec;

    public GameObject exitgob;
    private GameObject exitg;

    private int delid;

    // Use this for initialization
    void Start()
    {
        // If a loading cover from the previous scene is still present, it is told to cover and the
        // main panel opens one second later through WtoM; otherwise the panel opens immediately.
        if (loadingsp == null)
        {
            loadingsp = GameObject.Find("loadingcover(Clone)");
            if (loadingsp != null)
            {
                loadingsp.GetComponent<Animator>().SetBool("iscover", true);
            }
        }
        if (loadingsp == null)
        {
            backin();
        }
        else
        {
            StartCoroutine(WtoM());
        }
        //read save files
        cpdata.loadsv();
        sv1.initstr(cpdata.getss(0));
        sv2.initstr(cpdata.getss(1));
        sv3.initstr(cpdata.getss(2));
        //translate
        if (playdata.lg == 1)
        {
            // Language 1 gives each listed renderer the sprite at the same index, so givec must be
            // at least as long as wantc.
            for (int i = 0; i < wantc.Length; i++)
            {
                wantc[i].sprite = givec[i];
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A new exit prompt is spawned on the Android back key only while exitg is null, so at
        // most one exists until it is destroyed.
        if (exitg == null && Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            exitg = Instantiate(exitgob);
        }
    }

    public void backin()
    {
        backanim.SetBool("backin", true);
        StartCoroutine(mtol());
    }

    /// <summary>
    /// Closes the main panel and hides lt, then too picks what follows after 1.8 seconds: 1
    /// options, 2 saves, 3 the netwar scene; any other value only closes.
    /// </summary>
    public void backout(int too = 1)
    {
        backanim.SetBool("backin", false);
        lt.SetActive(false);
        if (too == 1)
        {
            StartCoroutine(MtoO());
        }
        else if (too == 2)
        {
            StartCoroutine(MtoS());
        }
        else if (too == 3)
        {
            StartCoroutine(MtoN());
        }
    }

    public void optionin()
    {
        optionanim.SetBool("optionin", true);
    }

    public void optionout()
    {
        optionanim.SetBool("optionin", false);
        StartCoroutine(OtoM());
    }

    public void savein()
    {
        saveanim.SetBool("chu", true);
    }

    public void saveout()
    {
        saveanim.SetBool("chu", false);
        StartCoroutine(StoM());
    }

    public void zzin()
    {
        zzanim.SetBool("chu", true);
    }

    public void zzout()
    {
        zzanim.SetBool("chu", false);
        StartCoroutine(ZtoM());
    }

    public void showabout()
    {
        backanim.SetBool("backin", false);
        StartCoroutine(OtoC());
    }

    /// <summary>
    /// sure confirms the deletion; the affected slot is reloaded so its panel shows the cleared
    /// state, and either way the view returns to the save list.
    /// </summary>
    public void delout(bool sure = false)
    {
        if (sure)
        {
            cpdata.delsetting(delid);
            if (delid == 0)
            {
                sv1.initstr(cpdata.getss(0));
            }
            else if (delid == 1)
            {
                sv2.initstr(cpdata.getss(1));
            }
            else if (delid == 2)
            {
                sv3.initstr(cpdata.getss(2));
            }
        }

        delanim.SetBool("chu", false);
        StartCoroutine(ZtoM());
    }

    public void delthis(int id)
    {
        // The slot is stored here because delout, called later from the confirm panel, receives
        // only the yes/no choice.
        delid = id;
        saveanim.SetBool("chu", false);
        StartCoroutine(StoD());
    }

    public void delin()
    {
        delanim.SetBool("chu", true);
    }

    public void StoC(int sid)
    {
        // A first field of "0" marks an empty slot, which opens the new-game panel instead of
        // loading the campaign; setgsid runs at once, before either delayed step.
        if (cpdata.getss(sid)[0] == "0")
        {
            saveanim.SetBool("chu", false);
            StartCoroutine(StoZ());
        }
        else
        {
            saveanim.SetBool("chu", false);
            StartCoroutine(WtoC());
        }
        cpdata.setgsid(sid);
    }

    public void StoNC(int sid)
    {
        zzanim.SetBool("chu", false);
        StartCoroutine(WtoC());
        cpdata.setzz(sid);
    }

    public void playsound(int id, int id2 = -1)
    {
        if (id >= 0 && id < sounds.Length)
        {
            if (playdata.issdon)
            {
                if (id2 >= 0)
                {
                    // Random.Range on ints excludes the upper bound, so playsound(3, 6) spawns one
                    // of sounds[3] to sounds[5]; id2 must not exceed sounds.Length.
                    Instantiate(sounds[Random.Range(id, id2)]);
                }
                else
                {
                    Instantiate(sounds[id]);
                }
            }
        }
    }

    IEnumerator WtoM()
    {
        yield return new WaitForSeconds(1f);
        backin();
    }

    IEnumerator MtoO()
    {
        yield return new WaitForSeconds(1.8f);
        optionin();
    }

    IEnumerator MtoS()
    {
        yield return new WaitForSeconds(1.8f);
        savein();
    }

    IEnumerator OtoM()
    {
        yield return new WaitForSeconds(1f);
        backin();
    }

    IEnumerator StoM()
    {
        yield return new WaitForSeconds(1f);
        backin();
    }

    IEnumerator StoD()
    {
        yield return new WaitForSeconds(1f);
        delin();
    }

    IEnumerator StoZ()
    {
        yield return new WaitForSeconds(1f);
        zzin();
    }

    IEnumerator ZtoM() {
        yield return new WaitForSeconds(1f);
        savein();
    }

    IEnumerator mtol()
    {
        yield return new WaitForSeconds(2f);
        lt.SetActive(true);
    }

    IEnumerator WtoC()
    {
        yield return new WaitForSeconds(1.5f);
        // iscover is shared by the three scene-leaving coroutines, so only the first to finish
        // spawns a cover and later ones do nothing; jbgst runs only on the campaign path.
        if (!iscover)
        {
            iscover = true;
            cpdata.jbgst();
            loading = Instantiate(loading);
            loading.GetComponent<S0_cover_script>().setnextscence("campaign");
        }
    }

    IEnumerator MtoN()
    {
        yield return new WaitForSeconds(1.8f);
        if (!iscover)
        {
            iscover = true;
            loading = Instantiate(loading);
            loading.GetComponent<S0_cover_script>().setnextscence("netwar");
        }
    }

    IEnumerator OtoC()
    {
        yield return new WaitForSeconds(1.5f);
        if (!iscover)
        {
            iscover = true;
            loading = Instantiate(loading);
            loading.GetComponent<S0_cover_script>().setnextscence("cpzhandou");
        }
    }

    int stringtoint(string str)
    {
        char[] ntc = str.ToCharArray();
        // Builds the number from ASCII codes digit by digit: "305" gives 3, then 30, then 305; an
        // empty string gives 0 and non-digits are not rejected.
        int ntn = 0; for (int i = 0; i < ntc.Length; i++) { ntn = ntn * 10 + (ntc[i] - 48); }
        return ntn;
    }
}

public class s1_option_button : MonoBehaviour
{
    private bool ison;
    public int checkid;
    public Sprite checkon;
    public Sprite checkoff;
    public s1_option_script controler;

    public GameObject[] others;

    void OnMouseUp()
    {
        // With others set, a click turns this button on and every listed button off, like a radio
        // group; otherwise it flips its own state from ison.
        if (others.Length > 0)
        {
            controler.setoption(checkid, '1');
            for(int i = 0; i < others.Length; i++)
            {
                controler.setoption(others[i].GetComponent<s1_option_button>().checkid, '0');
            }
        }
        else
        {
            controler.setoption(checkid, ison ? '0' : '1');
        }
        controler.fa.playsound(2);
    }

    /// <summary>
    /// Only '1' counts as on; any other character shows the off sprite.
    /// </summary>
    public void setonoff(char c)
    {
        if (c == '1')
        {
            ison = true;
            this.GetComponent<SpriteRenderer>().sprite = checkon;
        }
        else
        {
            ison = false;
            this.GetComponent<SpriteRenderer>().sprite = checkoff;
        }
    }
}

public class s1_option_script : MonoBehaviour
{
    string option = string.Empty;
    char[] evop;
    public GameObject[] butt;

    public AudioSource auds;

    public s1_menu_controler fa;

    // Use this for initialization
    void Start()
    {
        option = PlayerPrefs.GetString("option");
        evop = option.ToCharArray();
        // evop[0] requires the saved option string to hold at least one character; its first
        // character decides whether music plays.
        if(evop[0] == '1'){auds.Play();playdata.issdon = true;} else {auds.Stop();playdata.issdon = false;}
        updateoption();
    }

    void updateoption()
    {
        // Buttons are matched to characters by index; characters beyond butt and buttons beyond
        // the string are left untouched.
        for (int i = 0; i < evop.Length; i++)
        {
            if (i < butt.Length)
            {
                butt[i].GetComponent<s1_option_button>().setonoff(evop[i]);
            }
        }
    }

    void saveoption()
    {
        option = string.Empty;
        for (int i = 0; i < evop.Length; i++) { option = option + evop[i]; }
        PlayerPrefs.SetString("option", option);
    }

    /// <summary>
    /// Index 0 is sound; indices 1 and 2 are the two language choices and change playdata.lg only
    /// when switched on, so turning one off keeps the current language. Every change is saved to
    /// PlayerPrefs and all buttons are redrawn.
    /// </summary>
    public void setoption(int id, char c)
    {
        evop[id] = c;
        if (id == 0)
        {
            if (c == '0')
            {
                auds.Stop();playdata.issdon = false;
            }
            else
            {
                auds.Play();playdata.issdon = true;
            }
        }
        else if (id == 1 && c == '1')
        {
            playdata.lg = 0;
        }
        else if (id == 2 && c == '1')
        {
            playdata.lg = 1;
        }
        saveoption();
        updateoption();
    }
}

public class s1_savescript : MonoBehaviour
{
    public GameObject ngm;

    public GameObject jl;
    public TextMesh jdtxt;
    public GameObject del;

    public Sprite[] sps;
    public SpriteRenderer sssr;

    void Awake()
    {
    }

    public void initstr(string[] slot)
    {
        // A first field of "0" marks an empty slot: the new-game object shows and the record and
        // delete button are hidden.
        if (slot[0] == "0")
        {
            jl.SetActive(false);
            ngm.SetActive(true);
            del.SetActive(false);
        }
        else
        {
            ngm.SetActive(false);
            jl.SetActive(true);
            del.SetActive(true);
            // The first character of slot[1] is read as a digit and the language adds 3, so digit
            // 2 with lg = 1 picks sps[5]; an index past the array keeps the current sprite.
            int xz = slot[1][0] - 48 + playdata.lg*3;
            if (xz < sps.Length)
            {
                sssr.sprite = sps[xz];
            }
            jdtxt.text = slot[2];
        }
    }
}
