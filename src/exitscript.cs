/*
 * Exit confirmation panel. On wake it swaps the text sprites when playdata.lg is 1 and sets the
 * animator flag "chu". Either answer clears that flag and destroys the panel after 1.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class exitscript : MonoBehaviour {
	public GameObject[] sounds;
	private Animator anim;
	public SpriteRenderer[] wantc;//字体
	public Sprite[] givec;
	// Use this for initialization
	void Awake () {
		if(playdata.lg==1){
			for(int i=0;i<wantc.Length;i++){
				// givec needs at least as many entries as wantc.
				wantc[i].sprite=givec[i];
			}
		}
		anim=GetComponent<Animator>();
		anim.SetBool("chu",true);
	}
	public void exitgame(){
		anim.SetBool("chu",false);
		StartCoroutine(exitg());
		Destroy(gameObject,1.1f);
	}
	public void notexit(){
		anim.SetBool("chu",false);
		Destroy(gameObject,1.1f);
	}
	/// <summary>
	/// Quits after one second, before the 1.1 second Destroy removes this object and stops the
	/// coroutine.
	/// </summary>
	IEnumerator exitg(){
		yield return new WaitForSeconds(1.0f);
		Application.Quit();
	}
	public void playsound(int id,int id2=-1){
		if(id>=0 && id<sounds.Length && playdata.issdon){
			if(id2>=0){
				Instantiate(sounds[Random.Range(id,id2)]);
			}else{
				Instantiate(sounds[id]);
			}
		}
	}
}
