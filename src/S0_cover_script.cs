/*
 * Persistent object that survives scene loads and shows a sprite chosen by playdata.lg. It loads a
 * settable next scene, "menu" by default, and plays one of two sounds while playdata.issdon is
 * set.
 */
using UnityEngine;

public class S0_cover_script : MonoBehaviour {
	string nextscene = "menu";
	public AudioSource closesd;
	public AudioSource pengsd;
	public Sprite[] ld;
	public SpriteRenderer ldgb;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
		ldgb.sprite=ld[playdata.lg];
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void setnextscence(string ns){
		nextscene = ns;
	}
	public void playnextscene(){
		Application.LoadLevel (nextscene);
	}
	public void destoryit(){
		Destroy (gameObject);
	}
	/// <summary>
	/// id 1 plays closesd and id 2 plays pengsd; any other id plays nothing.
	/// </summary>
	public void playsound(int id){
		if(playdata.issdon){
			if(id==1){
				closesd.Play();
			}else if(id==2){
				pengsd.Play();
			}
		}
	}
}
