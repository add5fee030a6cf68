/*
 * Drives one enemy unit that walks along negative transform.right until its x drops below
 * atkdistance, then stands and sets the "atk" animator flag every atkspeed seconds. gavedamage
 * resolves an attack, either by spawning a jians projectile carrying the unit's damage or by
 * hitting the controler directly. getdamage, the dushang coroutine started by zhongdu, and mabi
 * change hp, speed and attack timing. On death the unit pays rewards through the shared static
 * controler and destroys itself after dielast seconds. Base values taken in Start let mabi, berich
 * and changes to playdata.fenjy rescale from fixed values instead of compounding.
 */
using UnityEngine;
using System.Collections;

public class emyscript : MonoBehaviour {
	/// <summary>
	/// Shared by every instance: the first Start to run finds it by object name, and later
	/// instances reuse it.
	/// </summary>
	private static controler ctler;
	public float speed = 2f;
	public float atkspeed = 3f;
	public float atkagl = 40f;
	public float atkagh = 45f;
	public float atkdistance;
	public int damage = 5;
	/// <summary>
	/// Set once in Start, so later slows and speed percentages scale from these values and never
	/// from an already reduced one.
	/// </summary>
	private float basespeed;
	private float baseatkspd;
	public int hp = 100;
	public int maxhp = 100;
	public int money = 10;
	public int exp = 1;
	public Transform hpbar;
	public SpriteRenderer hpbarsp;
	public SpriteRenderer hpback;
	public BoxCollider2D bc2da;
	public BoxCollider2D bc2ds;
	private bool ishpshow;
	private int basemoney;
	private int baseexp;

	private bool isrun = true;
	private float nextatk;
	public float dielast = 1f;
	public SpriteRenderer body;
	private bool isdie;
	private Rigidbody2D thisrigidbody2d;
	public Transform atkp;
	public int gshiqi = 1;
	public bool fanji;
	public bool ismid;

	public GameObject jians;
	/// <summary>
	/// Starts at the same value as playdata.fenjy's default, so no rescale happens until fenjy
	/// changes.
	/// </summary>
	private int oldfenjy = 100;

	private bool iszhongdu;
	private int dudmg = 1;
	private int dutimes = 10;

	void Start () {
		if(ctler == null){
			ctler = GameObject.Find("controler").GetComponent<controler>();
		}
		thisrigidbody2d = GetComponent<Rigidbody2D>();
		thisrigidbody2d.velocity = -1 * transform.right * speed;
		basespeed = speed;
		baseatkspd = atkspeed;
		basemoney = money;
		baseexp = exp;
	}
	/// <summary>
	/// Scales damage, money and exp by maxhp/basehp, so basehp must be nonzero. For example, nmaxhp
	/// 150 with basehp 100 gives per 1.5, damage 5 becomes 7 (floored) and money 10 becomes 15. If
	/// this runs before Start, basemoney and baseexp capture the scaled values.
	/// </summary>
	public void init(int nhp, int nmaxhp, int basehp){
		hp = nhp;
		maxhp = nmaxhp;
		float per = maxhp*1f/basehp;
		damage = Mathf.FloorToInt(damage*per);
		money = Mathf.RoundToInt(money*per);
		exp = Mathf.RoundToInt(exp*per);
		if(nhp!=nmaxhp){
			hpbarsp.enabled = true;
			hpback.enabled = true;
		}
		hpbar.localScale = new Vector3(nhp*1f/nmaxhp,1f);
	}
	void Update () {
		// fenjy is a percentage: 50 halves basespeed. This also replaces any speed set by mabi.
		if(oldfenjy!=playdata.fenjy){
			oldfenjy = playdata.fenjy;
			speed = basespeed*oldfenjy/100f;
			if(isrun&&!isdie){
				thisrigidbody2d.velocity = -1*transform.right*speed;
			}
		}
		// The isrun flag makes each switch between walking and attacking happen once, not every
		// frame.
		if(transform.position.x<atkdistance){
			if(isrun){
				thisrigidbody2d.velocity = transform.right*0;
				isrun = false;
				GetComponent<Animator>().SetBool("run",isrun);
			}
		}else{
			if(!isrun){
				thisrigidbody2d.velocity = -1*transform.right*speed;
				isrun = true;
				GetComponent<Animator>().SetBool("run",isrun);
			}
		}
		// Because nextatk starts at 0, the first attack starts as soon as the unit stops; after
		// that one starts every atkspeed seconds.
		if(!isrun&&Time.time>nextatk){
			nextatk = Time.time+atkspeed;
			GetComponent<Animator>().SetBool("atk",true);
		}
	}

	public void endatk(){
		GetComponent<Animator>().SetBool("atk",false);
	}

	/// <summary>
	/// A unit with jians fires a projectile rotated about z by minus a random angle between atkagl
	/// and atkagh degrees. Without jians it damages the controler directly, and when
	/// playdata.isfanji is set it takes playdata.fanjidmg itself through the non-exp reward path.
	/// </summary>
	public void gavedamage(){
		if(ctler!=null){
			if(jians!=null){
				Quaternion nq = transform.rotation;
				nq.eulerAngles += new Vector3(0,0,-Random.Range(atkagl,atkagh));
				GameObject j = Instantiate(jians,atkp.position,nq);
				j.GetComponent<jianscript>().setdmg(damage);
			}else{
				ctler.getdamage(damage);
				if(playdata.isfanji){
					getdamage(playdata.fanjidmg, false);
				}
			}
		}
	}
	/// <summary>
	/// hp is clamped at zero. isdie guards the first lethal hit, so that hit alone disables both
	/// colliders, plays "die", stops movement and pays out. With exp true the payout is double
	/// money plus exp; otherwise it is gshiqi, plus money for ismid units. The return is maxhp*3
	/// only on the killing hit of a fanji unit (300 for maxhp 100), and 0 in every other case.
	/// </summary>
	public int getdamage(int dd, bool exp = false){
		hp = (hp-dd)>0?(hp-dd):0;
		if(hp<=0){
			if(!isdie){
				bc2da.enabled = false;
				bc2ds.enabled = false;
				GetComponent<Animator>().SetBool("die",true);
				thisrigidbody2d.velocity = transform.right*0;
				if(exp){
					ctler.getmoney(money*2);
					// this.exp is the reward field; plain exp here is the bool parameter.
					ctler.getexp(this.exp);
				}else{
					ctler.getshiqi(gshiqi);
					if(ismid){
						ctler.getmoney(money);
					}
				}
				Destroy(gameObject,dielast);
				isdie = true;
				if(fanji){
					return maxhp*3;
				}
			}
		}else{
			if(!ishpshow){
				hpbarsp.enabled = true;
				hpback.enabled = true;
				ishpshow = true;
			}
			hpbar.localScale = new Vector3(hp*1f/maxhp,1f);
		}
		return 0;
	}

	public void destroyit(){
		Destroy(gameObject);
	}

	/// <summary>
	/// A new dose while already poisoned adds to the per-tick damage and resets the tick count from
	/// the controler, without starting a second coroutine.
	/// </summary>
	public void zhongdu(int dmg){
		if(iszhongdu){
			dudmg += dmg;
			dutimes = ctler.getdutimes();
		}else{
			iszhongdu = true;
			dudmg = dmg;
			dutimes = ctler.getdutimes();
			body.color = new Color32(0,153,0,255);
			StartCoroutine(dushang());
		}
	}
	
	public void playsound(int id){
		ctler.playsound(id, -1);
	}

	/// <summary>
	/// Deals dudmg once per second through the exp reward path. dutimes is read again on every
	/// loop, so a restack in zhongdu lengthens the run. Ticks after death hit the isdie guard and
	/// pay nothing.
	/// </summary>
	IEnumerator dushang(){
		while(dutimes > 0){
			getdamage(dudmg, true);
			dutimes--;
			yield return new WaitForSeconds(1f);
		}
		iszhongdu = false;
		body.color = new Color32(255,51,0,255);
	}

	/// <summary>
	/// slow is a speed multiplier with a floor of 0.1: slow 0.5 halves speed and doubles atkspeed,
	/// for example from 3 to 6 seconds. Only a running unit gets a new velocity; a standing one
	/// picks up the new speed when it walks again.
	/// </summary>
	public void mabi(float slow){
		if(slow<0.1f){
			slow = 0.1f;
		}
		speed = basespeed*slow;
		atkspeed = baseatkspd/slow;
		if(isrun&&!isdie){
			thisrigidbody2d.velocity = -1*transform.right*speed;
		}
	}

	/// <summary>
	/// Scales from the Start snapshots, so repeated calls don't stack: rate 2 with basemoney 10
	/// always gives 20.
	/// </summary>
	public void berich(float rate){
		money = Mathf.FloorToInt(basemoney*rate);
		exp = Mathf.FloorToInt(baseexp*rate);
		body.color = new Color32(255,230,0,255);
		hpbarsp.enabled = true;
		hpback.enabled = true;
	}
}
