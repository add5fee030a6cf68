/*
 * Destroys every object that leaves its trigger. A myenemy unit is first handed on: in network
 * play as a non-empty command string sent through messageget, and offline through makeajb.
 */
using UnityEngine;

public class kuangscript : MonoBehaviour {
	private Message messageget;

	void Start(){
		messageget = GameObject.Find("messageget").GetComponent<Message>();
	}
	void OnTriggerExit2D(Collider2D other){
		if(other.tag == "myenemy"){
			if(playdata.isnet){
				string info = other.gameObject.GetComponent<myemyscript>().getinfo();
				if(info!=string.Empty){
					messageget.sendcmd(info);
				}
			}else{
				other.gameObject.GetComponent<myemyscript>().makeajb();
			}
		}
		Destroy(other.gameObject);
	}
}
