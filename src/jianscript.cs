/*
 * Projectile that flies along negative transform.right at speed and spins at angularv. Its spawner
 * sets its damage, and whatever handles its hit reads it back through getdmg.
 */
using UnityEngine;

public class jianscript : MonoBehaviour {
	public float speed = 5f;
	public float angularv;
	public int explosionId = 1;
	int dmg = 2;
	void Start () {
		GetComponent<Rigidbody2D>().velocity = -1*transform.right*speed;
		GetComponent<Rigidbody2D>().angularVelocity = angularv;
	}

	public void setdmg(int dd){
		dmg = dd;
	}

	public int getdmg(){
		return dmg;
	}
}
