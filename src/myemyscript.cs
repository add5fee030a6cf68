/*
 * Controls one of the player's units moving right along a road lane worked out from its starting
 * y. It takes damage by colliding with an emyshade trigger. When it leaves the field, getinfo or
 * makeajb passes its stats on, either as a network command string or as an attribute array for
 * controler.makeajb. Deaths and exits change shiqi and the people count through the shared static
 * controler. The you flag is set only by the three-argument init, and it makes getinfo skip those
 * changes.
 */
using UnityEngine;

public class myemyscript : MonoBehaviour {
	private static controler ctler;
	public int emyid;
	public float speed = 2f;
	public int atkspeed = 3;
	public int atkdistance;
	public int damage = 3;
	private int hp = 100;
	private int maxhp;
	public int shiqi = 1;
	public int money = 10;
	public Transform hpbar;
	public Transform bao;
	public GameObject baosp;
	public SpriteRenderer hpbarsp;
	public SpriteRenderer hpback;
	public BoxCollider2D bc2d;
	public float dielast = 1f;
	private bool ishpshow;
	private bool isdie;
	private Rigidbody2D thisrigidbody2d;
	public bool fanji;
	public int thisroad;

	private shadescript emyshade;
	private bool nottoemy;
	private int oldfenzy;

	private bool you;
	// Use this for initialization
	void Start () {
		if(ctler == null){
			ctler = GameObject.Find("controler").GetComponent<controler>();
		}
		// Lane index from y: 0.8 gives 0, 0.2 gives 1, and -0.4 gives 2.
		thisroad = Mathf.RoundToInt((0.8f-transform.position.y)/0.6f);
		thisrigidbody2d = GetComponent<Rigidbody2D>();
		thisrigidbody2d.velocity = transform.right*speed;
	}

	void Update(){
		if(oldfenzy!=playdata.fenzy){
			oldfenzy = playdata.fenzy;
			// Also replaces any velocity set by changespeed.
			thisrigidbody2d.velocity = transform.right*speed*(oldfenzy/100f);
		}
	}

	/// <summary>
	/// Scales money and damage directly by gdup, so gdup 1.5 turns money 10 into 15.
	/// </summary>
	public void init(int nhp, float gdup){
		hp = nhp;
		maxhp = nhp;
		money = Mathf.RoundToInt(money*gdup);
		damage = Mathf.RoundToInt(damage*gdup);
	}

	public void init(int nhp, int nmaxhp, int basehp){
		you = true;
		hp = nhp;
		maxhp = nmaxhp;
		float per = maxhp*1f/basehp;
		damage = Mathf.FloorToInt(damage*per);
		money = Mathf.RoundToInt(money*per);
		if(nhp!=nmaxhp){
			hpbarsp.enabled = true;
			hpback.enabled = true;
		}
		hpbar.localScale = new Vector3(nhp*1f/nmaxhp,1f);
	}

	/// <summary>
	/// sp is a percentage. 0 restores base speed; any other value is clamped between 0.1 and twice
	/// speed, so sp 300 with speed 2 gives 4.
	/// </summary>
	public void changespeed(int sp){
		if(!isdie){
			if (sp==0){
				thisrigidbody2d.velocity = transform.right*speed;
			}else{
				thisrigidbody2d.velocity = transform.right*Mathf.Clamp(speed*sp/100f,0.1f,speed*2f);
			}
		}
	}

	/// <summary>
	/// On the first lethal hit, which isdie guards, money goes to the controler only when gm is
	/// true, and people always drops by one.
	/// </summary>
	public void getdamage(int dd, bool gm = true){
		hp = (hp-dd)>0?(hp-dd):0;
		if(hp<=0){
			if(!isdie){
				bc2d.enabled = false;
				GetComponent<Animator>().SetBool("die",true);
				thisrigidbody2d.velocity = transform.right*0;
				if(gm){
					ctler.givemoney(money);
				}
				Destroy(gameObject,dielast);
				isdie = true;
				ctler.chgpeople(-1);
			}
		}else{
			if(!ishpshow){
				hpbarsp.enabled = true;
				hpback.enabled = true;
				ishpshow = true;
			}
			hpbar.localScale = new Vector3(hp*1f/maxhp,1f);
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "emyshade"){
			emyshade = other.gameObject.GetComponent<shadescript>();
			int dmg = emyshade.gethp();
			// The hit is the shade's hp capped at this unit's hp. A fanji unit that will die adds
			// maxhp*3 to it. Whatever the shade's getdamage returns is added to this unit's own
			// damage, and money is withheld when the shade is ismid.
			dmg = dmg>hp?hp:dmg;
			if(fanji&&dmg>=hp){
				dmg+=maxhp*3;
			}
			int backdmg = emyshade.getdamage(dmg,false);
			getdamage(dmg+backdmg,!emyshade.ismid());
			Instantiate(baosp,new Vector3(bao.position.x,bao.position.y,6),Quaternion.identity);
		}
	}
	
	public void playsound(int id){
		ctler.playsound(id, -1);
	}

	public void setnottoemy(){
		nottoemy = true;
	}

	/// <summary>
	/// Fields are joined by "#": the prefix, then emyid, road, hp and maxhp. When henet is set,
	/// only zhiy non-you units produce a "p" command; the other cases go to makeajb(false) and
	/// return empty. Without henet the result is always a "c" command.
	/// </summary>
	public string getinfo(){
		if(nottoemy){
			return string.Empty;
		}
		if(!you){
			ctler.getshiqi(shiqi);
			ctler.chgpeople(-1);
		}
		if(playdata.henet){
			if(playdata.zhiy&&!you){
				return "p#"+emyid.ToString()+"#"+thisroad.ToString()+"#"+hp.ToString()+"#"+maxhp.ToString();
			}else{
				makeajb(false);
				return string.Empty;
			}
		}else{
			return "c#"+emyid.ToString()+"#"+thisroad.ToString()+"#"+hp.ToString()+"#"+maxhp.ToString();
		}
	}

	public void makeajb(bool count = true){
		// When count is false the shiqi and people count were already handled by getinfo.
		if(nottoemy){return;}
		if(count){
			ctler.getshiqi(shiqi);
			ctler.chgpeople(-1);
		}
		// The order is hp, damage, speed times ten rounded (speed 2 gives 20), atkspeed,
		// atkdistance, and fanji as 1 or 0.
		int[] emyattr = new int[6];
		emyattr[0] = hp;
		emyattr[1] = damage;
		emyattr[2] = Mathf.RoundToInt(speed*10);
		emyattr[3] = atkspeed;
		emyattr[4] = atkdistance;
		emyattr[5] = fanji?1:0;
		ctler.makeajb(emyattr, thisroad);
	}
}
