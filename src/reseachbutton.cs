/*
 * A press counts only if it is released without the pointer leaving the button first. It then
 * passes this local position to fa.setkuang and flag to fa.clickbutton.
 */
using UnityEngine;

public class reseachbutton : MonoBehaviour {
	public reseachscript fa;
	public string flag = string.Empty;
	bool ison;

	void OnMouseExit(){
		ison = false;
	}
	void OnMouseDown(){
		ison = true;
	}
	void OnMouseUp(){
		if(ison){
			fa.setkuang(transform.localPosition);
			fa.clickbutton(flag);
		}
		ison = false;
	}
}
