using UnityEngine;

/// <summary>
/// Campaign save data kept in PlayerPrefs: three slots "save0".."save2", each "used#faction#passed"
/// ("0#0#0" when empty), and per faction the finished campaigns "stat0".."stat4".
/// </summary>
public class cpdata {
	/// <summary>
	/// The build's version, three digits; the title saves it in the option and the LAN lobby
	/// compares it.
	/// </summary>
	public static int gmb = 100;
	/// <summary>
	/// The slot in play, set by setgsid.
	/// </summary>
	public static int gsid;
	private static string[][] ss = new string[3][];

	public static void loadsv(){
		for(int i=0;i<3;i++){
			ss[i]=PlayerPrefs.GetString("save"+i,"0#0#0").Split('#');
		}
	}
	public static string[] getss(int i){
		return ss[i];
	}
	public static void setgsid(int i){
		gsid=i;
	}
	public static void setzz(int z){
		ss[gsid]=new string[]{"1",z.ToString(),"0"};
		savesv(gsid);
	}
	public static void delsetting(int i){
		ss[i]=new string[]{"0","0","0"};
		savesv(i);
	}
	public static void jbgst(){
		playdata.myzu=int.Parse(ss[gsid][1]);
		playdata.isnet=false;
	}
	public static int getstat(int z){
		return PlayerPrefs.GetInt("stat"+z,0);
	}
	/// <summary>
	/// A single-player win of level lv: the slot in play keeps the highest level passed, and level
	/// 10 counts one finished campaign for the slot's faction.
	/// </summary>
	public static void setwin(int lv){
		loadsv();
		string[] s=ss[gsid];
		if(lv>int.Parse(s[2])){
			s[2]=lv.ToString();
			savesv(gsid);
		}
		if(lv==10){
			int z=int.Parse(s[1]);
			PlayerPrefs.SetInt("stat"+z,getstat(z)+1);
			PlayerPrefs.Save();
		}
	}
	private static void savesv(int i){
		PlayerPrefs.SetString("save"+i,string.Join("#",ss[i]));
		PlayerPrefs.Save();
	}
}
