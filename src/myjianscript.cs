/*
 * Player arrow that flies along negative transform.right. On each enemy-tagged trigger it deals
 * dmg until hittimes runs out, and it can also poison or slow the target. setjian, setdu,
 * setzhongji and setmabi configure it, and all but setjian tint the sprite.
 */
using UnityEngine;

public class myjianscript : MonoBehaviour {
	private static controler ctler;
	public float speed = 5f;
	int dmg = 2;
	public int hittimes = 1;
	bool ondu = false;
	float dushang = 0;
	bool ismabi = false;
	float mabijs = 0.2f;
	bool isexp = true;
	// Use this for initialization
	void Start () {
		if(ctler == null){
			ctler = GameObject.Find("controler").GetComponent<controler>();
		}
		GetComponent<Rigidbody2D>().velocity = -1*transform.right*speed;
	}

	/// <summary>
	/// Call this before setzhongji or setmabi, since they scale the dmg that is stored here.
	/// </summary>
	public void setjian(int dd, int hitms = 1, bool exp = true){
		dmg = dd;
		hittimes = hitms;
		isexp = exp;
	}

	public void setdu(float dus){
		ondu = true;
		dushang = dus;
		GetComponent<SpriteRenderer>().color = new Color32(0,200,0,255);
	}

	public void setzhongji(float times){
		// times 1.5 turns dmg 10 into 15, rounded to the nearest int.
		dmg = Mathf.RoundToInt(dmg*times);
		GetComponent<SpriteRenderer>().color = new Color32(255,0,0,255);
	}

	public void setmabi(float slow, float gup){
		ismabi = true;
		mabijs = slow;
		dmg = Mathf.FloorToInt(dmg*gup);
		GetComponent<SpriteRenderer>().color = new Color32(207,38,255,255);
	}

	void OnTriggerEnter2D(Collider2D other){
		// An arrow whose hits are spent hits no more enemies in the step it is destroyed in.
		if(other.tag == "enemy" && hittimes > 0){
			hittimes--;
			other.gameObject.GetComponent<emyscript>().getdamage(dmg, isexp);
			if(hittimes<=0){
				// Destroy takes effect after the current update, so the poison and slow below
				// still apply on the final hit.
				Destroy(gameObject);
			}
			if(ondu){
				// Poison per tick is dmg times dushang, rounded: 10 × 0.3 gives 3.
				other.gameObject.GetComponent<emyscript>().zhongdu(Mathf.RoundToInt(dmg*dushang));
			}
			if(ismabi){
				other.gameObject.GetComponent<emyscript>().mabi(mabijs);
			}
		}
	}
}
