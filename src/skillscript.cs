/*
 * Switches skill icons to set id, which has nine sprites starting at (id-1)*9, and writes costs
 * into labels.
 */
using UnityEngine;

public class skillscript : MonoBehaviour {
	public SpriteRenderer[] allsp;
	public Sprite[] allsps;
	public TextMesh[] costt;

	public void exchangeskillpic(int id=0){
		// For id 2 this uses allsps[9] to [17]; it does nothing when id is 0 or that set's last
		// index is missing.
		if(id>0 && (id-1)*9+8<allsps.Length){
			for(int i=0;i<allsp.Length;i++){
				allsp[i].sprite=allsps[(id-1)*9+i];
			}
		}
	}
	
	public void changecostt(int[] costs){
		for(int i=0;i<costt.Length;i++){
			costt[i].text=costs[i].ToString();
		}
	}
}
