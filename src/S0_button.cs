/*
 * Sprite button that switches its renderer between idle, hover and pressed sprites and reports
 * clicks to an S0_zi_script controller, playing sound 0 on hover and sound 1 on click.
 */
using UnityEngine;

public class S0_button : MonoBehaviour {
	private bool ison;
	private Sprite idl;
	public Sprite hov;
	public Sprite pre;
	public int flag=1;
	public S0_zi_script controler;
	// Use this for initialization
	void Awake () {
		idl=GetComponent<SpriteRenderer>().sprite;
	}
	
	void OnMouseEnter() {
		if(hov!=null){
			GetComponent<SpriteRenderer>().sprite=hov;
		}
		this.controler.playsound(0);
	}
	void OnMouseExit() {
		GetComponent<SpriteRenderer>().sprite=idl;
		ison=false;
	}
	void OnMouseDown(){
		if(pre!=null){
			GetComponent<SpriteRenderer>().sprite=pre;
		}
		ison=true;
	}
	void OnMouseUp(){
		// Only a release that follows a press without the pointer leaving counts as a click,
		// because OnMouseExit clears ison.
		if(ison){
			this.controler.clickbt(flag);
			this.controler.playsound(1);
		}
		GetComponent<SpriteRenderer>().sprite=idl;
		ison=false;
	}
}
