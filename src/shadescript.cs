/*
 * Forwards damage, hp, ismid and berich calls to its emyscript and returns that object's results
 * unchanged.
 */
using UnityEngine;

public class shadescript : MonoBehaviour {
	public emyscript emys;
	public int getdamage(int dmg,bool exp=false){
		return emys.getdamage(dmg,exp);
	}
	public int gethp(){
		return emys.hp;
	}
	public bool ismid(){
		return emys.ismid;
	}
	public void berich(float rate){
		emys.berich(rate);
	}
}
