using UnityEngine;

/// <summary>
/// Campaign map: the level buttons the slot in play has reached, the upgrade panel, and the way
/// to a level's battle or back to the menu through the loading cover.
/// </summary>
public class mapcontroler : MonoBehaviour {
	public GameObject loading;
	private GameObject loadingsp;
	public GameObject upgrade;
	/// <summary>
	/// Level 1 to 10 buttons; levels passed + 1 of them show.
	/// </summary>
	public GameObject[] lvbt;
	public GameObject[] sounds;
	private bool iscover;

	void Start () {
		loadingsp=GameObject.Find("loadingcover(Clone)");
		if(loadingsp!=null){
			loadingsp.GetComponent<Animator>().SetBool("iscover",true);
		}
		cpdata.loadsv();
		int passed=int.Parse(cpdata.getss(cpdata.gsid)[2]);
		for(int i=0;i<lvbt.Length;i++){
			lvbt[i].SetActive(i<=passed);
		}
	}
	/// <summary>
	/// The map's one way out (mapbutton passes 1) is the menu.
	/// </summary>
	public void mapout(int too){
		gonext("menu");
	}
	public void showupgrade(){
		upgrade.SetActive(true);
	}
	public void closeupgrade(){
		upgrade.SetActive(false);
	}
	public void lvstart(int n){
		if(iscover){
			return;
		}
		playdata.cpid=n;
		playdata.isnet=false;
		gonext("zhandou");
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
	/// <summary>
	/// iscover keeps repeated clicks to one cover.
	/// </summary>
	private void gonext(string ns){
		if(!iscover){
			iscover=true;
			loading=Instantiate(loading);
			loading.GetComponent<S0_cover_script>().setnextscence(ns);
		}
	}
}
