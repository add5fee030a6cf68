/*
 * Sends flag to the controler on each completed click and switches its sprite between zz and yy,
 * starting from zz.
 */
using UnityEngine;

public class touxiangbt : MonoBehaviour {
	public string flag="";
	public Sprite zz;
	public Sprite yy;
	public controler control;
	private SpriteRenderer sr;
	private bool ison;
	private bool iszz=true;
	void Awake(){
		sr=GetComponent<SpriteRenderer>();
	}
	void OnMouseExit() {
		ison=false;
	}
	void OnMouseDown(){
		ison=true;
	}
	void OnMouseUp(){
		if(ison){
			control.clickbutton(flag);
			if(iszz){
				iszz=false;
				sr.sprite=yy;
			}else{
				iszz=true;
				sr.sprite=zz;
			}
		}
	}
}
