/*
 * A short-lived trigger that plays its sound when sound is on, destroys itself after 1.5 seconds,
 * and meanwhile passes each entering emyshade collider a magic stat divided by 100 through berich.
 */
using UnityEngine;

public class goldscript : MonoBehaviour
{
    static controler ctler;
    // Use this for initialization
    void Start()
    {
        if (ctler == null)
        {
            ctler = GameObject.Find("controler").GetComponent<controler>();
        }
        if (playdata.issdon)
        {
            this.GetComponent<AudioSource>().Play();
        }
        Destroy(this.gameObject, 1.5f);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "emyshade")
        {
            other.gameObject.GetComponent<shadescript>().berich(ctler.getmagicstat(25) / 100f);
        }
    }
}
