/*
 * Startup screen logic that locks rotation to landscape and shows one of the objects zz or yz. It
 * reads the saved "option" string from PlayerPrefs into the playdata flags, and may rewrite it.
 * clickbt stores a new option string and spawns the loading prefab. Showmenu opens lgs when no
 * option is saved and otherwise goes straight to loading.
 */
using UnityEngine;

public class S0_zi_script : MonoBehaviour {
	public GameObject zz;
	public GameObject yz;
	public GameObject loading;
	private string option="";
	private char[] evop;
	public GameObject lgs;
	public GameObject[] sounds;
	// Use this for initialization
	void Start () {
		Screen.orientation=ScreenOrientation.AutoRotation;
		Screen.autorotateToLandscapeLeft=true;
		Screen.autorotateToLandscapeRight=true;
		Screen.autorotateToPortrait=false;
		Screen.autorotateToPortraitUpsideDown=false;

		// Without a saved option the choice between zz and yz is random; a saved option overrides
		// it below.
		if(Random.value<0.5f){
			zz.SetActive(true);
			yz.SetActive(false);
		}else{
			zz.SetActive(false);
			yz.SetActive(true);
		}
		if(PlayerPrefs.HasKey("option")){
			option=PlayerPrefs.GetString("option");
			evop=option.ToCharArray();
			// Character 0 holds the sound flag and character 1 holds the zz/yz choice, which also
			// sets playdata.lg.
			if(evop[0]=='1'){
				playdata.issdon=true;
			}else{
				playdata.issdon=false;
			}
			if(evop[1]=='1'){
				zz.SetActive(true);
				yz.SetActive(false);
				playdata.lg=0;
			}else{
				zz.SetActive(false);
				yz.SetActive(true);
				playdata.lg=1;
			}
			if(evop[10]!='1'){
				evop[10]='1';
				option="";
				for(int i=0;i<evop.Length;i++){
					option+=evop[i];
				}
				PlayerPrefs.SetString("option",option);
			}
			// Characters 3 to 5 are read as a three-digit number, so "042" gives 0*100+4*10+2 =
			// 42. When it is below cpdata.gmb, the string is rebuilt with cpdata.gmb in that place
			// and characters 6 onward kept.
			int gmb=(evop[3]-48)*100+(evop[4]-48)*10+(evop[5]-48);
			if(gmb<cpdata.gmb){
				option=evop[0]+""+evop[1]+""+evop[2]+""+cpdata.gmb;
				for(int i=6;i<evop.Length;i++){
					option+=evop[i];
				}
				PlayerPrefs.SetString("option",option);
			}
			
		}
	}
	public void clickbt(int id){
		if(id==1){
			// The option string is "110" or "101", then cpdata.gmb, then fourteen zeros.
			option="110"+cpdata.gmb+"00000000000000";
			playdata.lg=0;
		}else{
			option="101"+cpdata.gmb+"00000000000000";
			playdata.lg=1;
		}
		PlayerPrefs.SetString("option",option);
		gotomenu();
	}
	public void playsound(int id,int id2=-1){
		if(id>=0 && id<sounds.Length && playdata.issdon){
			if(id2>=0){
				// Random.Range with ints picks an index from id up to, but not including, id2.
				Instantiate(sounds[Random.Range(id,id2)]);
			}else{
				Instantiate(sounds[id]);
			}
		}
	}
	public void Showmenu(){
		if(!PlayerPrefs.HasKey("option")){
			lgs.SetActive(true);
		}else{
			gotomenu();
		}
	}
	private void gotomenu(){
		Instantiate(loading);
	}
}
