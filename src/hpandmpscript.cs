/*
 * Updates HUD bars by setting each bar's x scale to value over maximum, so hp 30 of 120 gives
 * 0.25, and writes hp and mp as "value/max" text.
 */
using UnityEngine;

public class hpandmpscript : MonoBehaviour {
	public Transform hpbar;
	public Transform mpbar;
	public Transform expbar;
	public Transform shiqibar;
	public Transform emyhpbar;
	public TextMesh hpnum;
	public TextMesh mpnum;
	public TextMesh ppnum;
	public TextMesh ppnums;
	// Use this for initialization
	void Start () {
		showexp(0,100);
		showshiqi(0,100);
		showpp(50);
	}
	
	public void showhp(int hp, int maxhp){
		hpbar.localScale = new Vector3(hp*1f/maxhp,1f);
		hpnum.text = hp.ToString()+"/"+maxhp.ToString();
	}

	public void showmp(int mp, int maxmp){
		mpbar.localScale = new Vector3(mp*1f/maxmp,1f);
		mpnum.text = mp.ToString()+"/"+maxmp.ToString();
	}
	
	public void showexp(int exp, int maxexp){
		expbar.localScale = new Vector3(exp*1f/maxexp,1f);
	}
	
	public void showshiqi(int shiqi, int maxshiqi){
		shiqibar.localScale = new Vector3(shiqi*1f/maxshiqi,1f);
	}
	
	public void showhm(int hp, int maxhp, int mp, int maxmp){
		showhp(hp,maxhp);
		showmp(mp,maxmp);
	}

	/// <summary>
	/// A negative pp is shown as 0 on both text meshes.
	/// </summary>
	public void showpp(int pp){
		if(pp<0){
			pp = 0;
		}
		ppnum.text = pp.ToString();
		ppnums.text = pp.ToString();
	}

	/// <summary>
	/// Scales against a fixed 1000: hp 500 gives half width, and values over 1000 overfill the bar.
	/// </summary>
	public void showemyhp(int hp){
		emyhpbar.localScale = new Vector3(hp*0.001f,1f);
	}
}
