/*
 * Sends flag1 to the controler on press when downc is set, and sends flag on release after a
 * press. Only with wantoutout do leaving and releasing clear the press.
 */
using UnityEngine;

public class skillbutton : MonoBehaviour {
	public string flag="";
	public string flag1="";
	public controler control;
	public bool downc;
	public bool wantoutout;
	private bool ison;
	void OnMouseExit() {
		if(wantoutout){
			ison=false;
		}
	}
	void OnMouseDown(){
		ison=true;
		if(downc && control!=null){
			control.downbutton(flag1);
		}
	}
	void OnMouseUp(){
		if(ison && control!=null){
			control.clickbutton(flag);
		}
		if(wantoutout){
			ison=false;
		}
	}
}
