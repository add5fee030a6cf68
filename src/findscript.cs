/*
 * Runs a card-pick minigame on a 3 by 9 grid. cardstat holds each card's value, and showlie spawns
 * one column of three cards from it. clickbutton resolves a pick, then locks input for ltime
 * seconds while tilitiao fills as a cooldown bar. Road cards open the next column; the other cards
 * grant money, exp, units or hp through the controler.
 */
using UnityEngine;

public class findscript : MonoBehaviour {
	public controler ctler;
	public GameObject card;
	public Transform tilitiao;
	float offsetx = -2.9f;
	float offsety = -0.8f;
	/// <summary>
	/// These values are replaced by initarray before any cards are shown.
	/// </summary>
	int[,] cardstat = new int[3,9]{{1,2,3,4,5,6,7,8,10},{0,0,0,0,0,0,0,0,11},{1,2,3,4,5,6,7,8,12}};
	GameObject[] cards = new GameObject[27];
	int cardgoid;
	float ltime = 5f;
	float dtime;
	// Use this for initialization
	void Start () {
		if(playdata.myzu==1){
			ltime = 4f;
		}	
	}

	/// <summary>
	/// Returns -1 while locked. A road flag opens a column only if it is past the last one shown,
	/// yet any accepted click, including a stale road, restarts the cooldown.
	/// </summary>
	public int clickbutton(bool isroad, int flag, Vector3 pos){
		if(dtime>Time.time){
			return -1;
		}
		int retid = 0;
		if(isroad){
			if(flag>cardgoid){
				showlie(flag);
			}
		}else{
			if(flag<10){
				// roll runs from 0 to 99: under 20 gives money, 20–39 exp, 40–59 a unit, and 60–79
				// hp only when myzu is 2. Any other roll returns 4 with no reward.
				int roll = Random.Range(0,100);
				if(roll<20){
					ctler.getmoneyfind(flag);
					retid = 1;
				}else if(roll<40){
					ctler.getexpfind(flag);
					retid = 2;
				}else if(roll<60){
					ctler.buildonemidunit();
					retid = 3;
				}else if(playdata.myzu==2 && roll<80){
					ctler.addhp(flag);
					retid = 8;
				}else{
					retid = 4;
				}
			}else if(flag == 10){
				ctler.getmoneyfind(11);
				retid = 5;
			}else if(flag == 11){
				ctler.getexpfind(16);
				retid = 6;
			}else{
				ctler.buildfivemidunit();
				retid = 7;
			}
		}
		tilitiao.localScale = new Vector3(1,0);
		dtime = Time.time+ltime;
		ctler.playshuye(new Vector3(pos.x,pos.y,-1f));
		return retid;
	}

	public void initcard(){
		for(int i=0; i<cards.Length; i++){
			if(cards[i]!=null){
				Destroy(cards[i]);
				cards[i] = null;
			}
		}
		initarray();
		showlie(0);
	}
	void initarray(){
		// Each of the first eight columns gets two cards equal to j+1 and one 0 (road) in a random
		// row. Column 8 keeps 10, 11 and 12, mixed by five random row swaps.
		for(int j=0; j<8; j++){
			cardstat[0,j] = cardstat[1,j] = cardstat[2,j] = j+1;
			cardstat[Random.Range(0,3),j] = 0;
		}
		for(int m=0; m<5; m++){
			int lie = Random.Range(0,3);
			int lie2 = Random.Range(0,3);
			int tid = cardstat[lie,8];
			cardstat[lie,8]=cardstat[lie2,8];
			cardstat[lie2,8]=tid;
		}
	}
	public void showlie(int id = 0){
		cardgoid = id;
		for(int i=0; i<3; i++){
			GameObject cc = Instantiate(card);
			cc.transform.parent = transform;
			cc.transform.localPosition = new Vector3(offsetx+id*0.8f,offsety-i*0.8f,-1.0f);
			// A zero entry becomes a road card whose flag is the next column's index, so column 2
			// yields flag 3.
			cc.GetComponent<cardscript>().initcard(cardstat[i,id]==0?true:false,cardstat[i,id]==0?(id+1):cardstat[i,id]);
			cards[id*3+i] = cc;
		}
	}
	// Update is called once per frame
	void Update () {
		if(Time.time<dtime){
			// Bar height grows from 0 just after a pick to 1 when the lock ends.
			tilitiao.localScale = new Vector3(1,1-(dtime-Time.time)/ltime);
		}
	}
}
