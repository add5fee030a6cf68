/*
 * Exit-dialog button that switches between idle, hover and pressed sprites only while cpc is true.
 * A completed click calls exitgame for flag 1 or notexit for flag 2 on its exitscript. ovs and cks
 * are the sound indices played on hover and on release.
 */
using UnityEngine;

public class exitbutton : MonoBehaviour {
	private bool ison;
	public bool cpc=true;
	private Sprite idl;
	public Sprite hov;
	public Sprite pre;
	public Sprite[] evsp;
	public exitscript controler;
	public int flag=1;
	public int ovs=0;
	public int cks=1;
	// Use this for initialization
	void Awake () {
		idl=GetComponent<SpriteRenderer>().sprite;
		// When playdata.lg is 1 and evsp holds at least three sprites, they replace the idle,
		// hover and pressed sprites.
		if(playdata.lg==1 && evsp.Length>2){
			idl=evsp[0];
			hov=evsp[1];
			pre=evsp[2];
			GetComponent<SpriteRenderer>().sprite=idl;
		}
	}
	
	void OnMouseEnter() {
		if(hov!=null && cpc){
			GetComponent<SpriteRenderer>().sprite=hov;
		}
		this.controler.playsound(ovs);
	}
	void OnMouseExit() {
		if(cpc)GetComponent<SpriteRenderer>().sprite=idl;
		ison=false;
	}
	void OnMouseDown(){
		if(pre!=null && cpc){
			GetComponent<SpriteRenderer>().sprite=pre;
		}
		ison=true;
	}
	void OnMouseUp(){
		if(ison){
			if(flag==1){
				this.controler.exitgame();
			}else if(flag==2){
				this.controler.notexit();
			}
		}
		if(cpc)GetComponent<SpriteRenderer>().sprite=idl;
		ison=false;
		// The release sound plays on every release, including ones that were not completed clicks.
		this.controler.playsound(cks);
	}
}
