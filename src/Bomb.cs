/*
 * Each frame, checks a 2.7-unit circle around the bomb against two layer masks. On any overlap, it
 * plays the explosion clip, spawns the effect prefab set to the Bomber kind, and destroys itself.
 * A match on the second mask also zeroes the HP of the object found by the name "hero".
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    //-----地
    public LayerMask ground;
    public LayerMask helo;

    public GameObject efeded;
    public bool grounded;
    public bool grounded2;
    GameObject hero2;
    public AudioClip explosionClip;
    void Start()
    {
        hero2 = GameObject.Find("hero");
    }
    // Update is called once per frame
    void Update()
    {
        grounded = Physics2D.OverlapCircle(this.transform.position, 2.7f, ground);
        grounded2 = Physics2D.OverlapCircle(this.transform.position, 2.7f, helo);
        if (grounded==true || grounded2==true)
        {
            AudioSource.PlayClipAtPoint(explosionClip, this.transform.position);

            // The clone takes this bomb's position and rotation, so the effect appears exactly
            // where the bomb stood.
            GameObject ClonePrefeb = Instantiate(efeded, this.transform.position, this.transform.rotation);
            ClonePrefeb.gameObject.GetComponent<AttackEffect>().ATAC = AttackEffect.AttackKind.Bomber;
           


            if (grounded2 == true)
            {
                hero2.gameObject.GetComponent<Hero>().HP = 0;
            }
            Destroy(this.gameObject);
        }      
    }
}
