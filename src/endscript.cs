/*
 * Shows the result screen. Awake swaps wantc sprites for givec when playdata.lg is 1 and turns on
 * the background entry. initend then turns on win or lose objects by their index in allgo, picking
 * network or local variants, and writes bs to both text meshes whenever the score objects are
 * shown.
 */
using UnityEngine;

public class endscript : MonoBehaviour {
	public GameObject[] allgo; //0 YOUWIN  1 YOULOSE  2 UPOLING 3 DONSHENG 4 UPOLINGN 5 DNSHENGN 6 WINAD 7 NWINAD 8 NLOSEAD 9 LOSEAD 10 RESBG
	public TextMesh[] txt;
	public SpriteRenderer[] wantc;
	public Sprite[] givec;
	void Awake(){
		if(playdata.lg == 1){
			for(int i=0; i<wantc.Length; i++){
				wantc[i].sprite = givec[i];
			}
		}
		allgo[10].SetActive(true);
	}
	public void initend(bool iswin, int bs){
		if(iswin){
			allgo[0].SetActive(true);
			if(playdata.isnet){
				allgo[4].SetActive(true);
				allgo[7].SetActive(true);
			}else{
				allgo[2].SetActive(true);
				allgo[9].SetActive(true);
				allgo[6].SetActive(true);
				txt[1].text = txt[0].text = bs.ToString();
			}
		}else{
			allgo[1].SetActive(true);
			if(playdata.isnet){
				allgo[5].SetActive(true);
				allgo[8].SetActive(true);
			}else{
				if(bs>0){
					allgo[3].SetActive(true);
					allgo[9].SetActive(true);
					allgo[6].SetActive(true);
					txt[1].text = txt[0].text = bs.ToString();
				}else{
					allgo[3].SetActive(true);
					allgo[8].SetActive(true);
				}
			}
		}
	}
}
