/*
 * Turns a GameObject into a timed damage zone: givedamage sets a depth from its height and enables
 * its circle trigger, enddamage disables it, and while it is enabled any collider tagged emyshade
 * that enters it is damaged with a magic stat read from the controler shared by all instances.
 */
using UnityEngine;

public class fireball : MonoBehaviour
{
    static controler ctler;
    public float rad=0.7f;

    // Use this for initialization
    void Start()
    {
        if (ctler == null)
        {
            ctler = GameObject.Find("controler").GetComponent<controler>();
        }
    }

    public void givedamage()
    {
        // Each later test overwrites the earlier one, so the highest band passed wins; y = 0.5
        // clears -1.6, -1, -0.4 and 0.2 but not 0.8, giving z = 599.
        float ytgc = 199f;
        if (this.transform.position.y > -1.6f)
        {
            ytgc = 299f;
        }
        if (this.transform.position.y > -1f)
        {
            ytgc = 399f;
        }
        if (this.transform.position.y > -0.4f)
        {
            ytgc = 499f;
        }
        if (this.transform.position.y > 0.2f)
        {
            ytgc = 599f;
        }
        if (this.transform.position.y > 0.8f)
        {
            ytgc = 699f;
        }
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, ytgc);
        this.GetComponent<CircleCollider2D>().enabled=true;
        if (playdata.issdon)
        {
            this.GetComponent<AudioSource>().Play();
        }
    }

    public void setrad(float rd)
    {
        this.GetComponent<CircleCollider2D>().radius = rd;
    }

    public void enddamage()
    {
        this.GetComponent<CircleCollider2D>().enabled = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "emyshade")
        {
            other.gameObject.GetComponent<shadescript>().getdamage(ctler.getmagicstat(20),true);
        }
    }

    public void destoryit()
    {
        Destroy(this.gameObject);
    }
}
