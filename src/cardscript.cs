using UnityEngine;

/// <summary>
/// One hunt card under findscript: a road card or a closed card. A click asks findscript; a result
/// of 0 or more turns the card to faces[result] (0 road, 1 gold, 2 exp, 3 one unit, 4 nothing,
/// 5-7 the specials, 8 heal), -1 (cool-down) changes nothing.
/// </summary>
public class cardscript : MonoBehaviour {
	public Sprite road;
	public Sprite closed;
	public Sprite[] faces;
	private bool isroad;
	private int flag;
	private bool ison;
	private bool isopen;

	public void initcard(bool r, int f){
		isroad = r;
		flag = f;
		GetComponent<SpriteRenderer>().sprite = r ? road : closed;
	}

	void OnMouseExit(){
		ison = false;
	}
	void OnMouseDown(){
		ison = true;
	}
	void OnMouseUp(){
		// A turned card stays turned.
		if(ison && !isopen){
			int r = transform.parent.GetComponent<findscript>().clickbutton(isroad, flag, transform.position);
			if(r >= 0){
				isopen = true;
				GetComponent<SpriteRenderer>().sprite = faces[r];
			}
		}
		ison = false;
	}
}
