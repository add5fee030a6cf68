/*
 * Swaps a map button's sprite between idle, hover and pressed states. On release, it runs the
 * mapcontroler action chosen by flag, but only if the press began on this button. Hover and
 * release also play sounds, and cpc turns off only the sprite swapping.
 */
using UnityEngine;



public class mapbutton : MonoBehaviour {
	private bool ison;
	private Sprite idl;
	public Sprite hov;
	public Sprite pre;
	public Sprite[] evsp;
	public mapcontroler controler;
	public int flag = 1;
	public int cks = 1;
	public int ovs = 0;
	public bool cpc = true;
	void Awake () {
		
		idl = gameObject.GetComponent<SpriteRenderer>().sprite;
		if(playdata.lg == 1 && evsp.Length > 2)
		{
			idl = evsp[0];
			hov = evsp[1];
			pre = evsp[2];
			gameObject.GetComponent<SpriteRenderer>().sprite = idl;
		}
	}
	
	void OnMouseEnter()
	{
		if(hov != null && cpc)
			gameObject.GetComponent<SpriteRenderer>().sprite = hov;
		controler.playsound(ovs, -1);
	}
	void OnMouseExit()
	{
		if(cpc)
			gameObject.GetComponent<SpriteRenderer>().sprite = idl;
		ison = false;
	}
	void OnMouseDown()
	{
		if(pre != null && cpc)
			gameObject.GetComponent<SpriteRenderer>().sprite = pre;
		ison = true;
	}
	void OnMouseUp()
	{
		if(ison)
		{
			// Flag 1 leaves the map through mapout(1), flags 2 and 3 open and close upgrades, and
			// flags 4 to 13 start levels 1 to 10; for example, flag 7 calls lvstart(4).
			if(flag == 1)
				controler.mapout(1);
			else if(flag == 2)
				controler.showupgrade();
			else if(flag == 3)
				controler.closeupgrade();
			else if(flag >= 4 && flag <= 13)
				controler.lvstart(flag - 3);
		}
		if(cpc)
			gameObject.GetComponent<SpriteRenderer>().sprite = idl;
		ison = false;
		controler.playsound(cks, -1);
	}
}
