/*
 * Acts as a kill zone on trigger entry. HELO objects get Hero HP 0, ZAKO objects get otita set and
 * Health 0, and SITA objects have their MeshRenderer hidden.
 */
using UnityEngine;


public class dessit : MonoBehaviour
{
    public LayerMask GroundLayer;

    public bool touchingGround;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A 1-unit circle is checked against GroundLayer every frame.
        touchingGround = Physics2D.OverlapCircle(transform.position, 1.0f, GroundLayer);

    }

    //----下おと地面
    public void OnTriggerEnter2D(Collider2D col)
    {



        if (col.gameObject.tag == "HELO")
        {
            col.gameObject.GetComponent<Hero>().HP = 0;
        }

       
            if (col.gameObject.tag == "ZAKO")
        {
            col.gameObject.GetComponent<Enemy>().otita = true;
            col.gameObject.GetComponent<Enemy>().Health = 0;
        }

        if (col.gameObject.tag == "SITA")
        {
            col.gameObject.gameObject.GetComponent<MeshRenderer>().enabled = false;


        }
    }
}
