/*
 * A sprite menu button that shows its idle, hover or pressed sprite as the mouse moves over it. On
 * release it calls the menu controller action chosen by its flag. A click counts only when the
 * press began on this button and the pointer stayed on it until release.
 */
using UnityEngine;

public class S1_menu_button : MonoBehaviour
{

    private bool ison;
    private Sprite idl;
    public Sprite hov;
    public Sprite pre;

    public Sprite[] evsp;

    public s1_menu_controler controler;

    /// <summary>
    /// Selects the action in OnMouseUp; defaults to 1.
    /// </summary>
    public int flag = 1;

    private void Awake()
    {
        idl = GetComponent<SpriteRenderer>().sprite;
        // With lg 1 (English), evsp[0] to evsp[2] replace all three sprites. With fewer than three
        // entries, the default sprites stay.
        if(playdata.lg == 1&&evsp.Length>2)
        {
            idl = evsp[0];
            hov = evsp[1];
            pre = evsp[2];
            GetComponent<SpriteRenderer>().sprite = idl;
        }
    }

    private void OnMouseEnter()
    {
        if (hov != null)
        {
            GetComponent<SpriteRenderer>().sprite = hov;
        }
        controler.playsound(0);
    }

    /// <summary>
    /// Leaving the button cancels a press in progress.
    /// </summary>
    private void OnMouseExit()
    {
        GetComponent<SpriteRenderer>().sprite = idl;
        ison = false;

    }

    private void OnMouseDown()
    {
        if (pre != null)
        {
            GetComponent<SpriteRenderer>().sprite = pre;
        }
        ison = true;
    }

    /// <summary>
    /// Ranged flags subtract their first value to get an index, so flag 7 calls StoC(1) and flag 14
    /// calls delthis(1). Flags 1 to 3 call backout with 2, 3 and 1. Any flag outside 1 to 17 opens
    /// the about screen.
    /// </summary>
    private void OnMouseUp()
    {
        if (ison)
        {
            if(flag == 1)
            {
                controler.backout(2);
            }else if(flag == 2)
            {
                controler.backout(3);
            }
            else if(flag == 3)
            {
                controler.backout(1);
            }else if(flag == 4)
            {
                controler.optionout();
            }
            else if(flag == 5)
            {
                controler.saveout();
            }
            else if(flag >= 6 &&flag <= 8)
            {
                controler.StoC(flag - 6);
            }
            else if(flag == 9)
            {
                controler.zzout();
            }
            else if(flag >= 10 && flag <= 12)
            {
                controler.StoNC(flag - 10);
            }
            else if(flag >= 13 && flag <= 15)
            {
                controler.delthis(flag - 13);
            }
            else if(flag == 16)
            {
                controler.delout(true);
            }else if(flag == 17)
            {
                controler.delout(false);
            }
            else
            {
                controler.showabout();
            }
            controler.playsound(1);
        }
        GetComponent<SpriteRenderer>().sprite = idl;
        ison = false;

    }
}
