/*
 * Draws a non-negative int as digit sprites: each character minus 48 indexes numsp, and numsp[10]
 * fills unused slots. With toleft, or when there are more digits than slots, slot 0 holds the last
 * digit and the extra leading digits are dropped. Otherwise the last slot holds the first digit.
 */
using UnityEngine;

public class numscript : MonoBehaviour {
	public Sprite[] numsp;
	public SpriteRenderer[] num;
	public bool toleft;
	public void showmoney(int nm){
		char[] arr = nm.ToString().ToCharArray();
		if(toleft || arr.Length>num.Length){
			for(int i=0; i<num.Length; i++){
				if(i<arr.Length){
					num[i].sprite = numsp[arr[arr.Length-i-1]-48];
				}else{
					num[i].sprite = numsp[10];
				}
			}		
		}else{
			for(int i=0; i<num.Length; i++){
				if(i<arr.Length){
					num[num.Length-i-1].sprite = numsp[arr[i]-48];
				}else{
					num[num.Length-i-1].sprite = numsp[10];
				}
			}
		}
	}
}
