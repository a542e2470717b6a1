using UnityEngine;

public class busbot : MonoBehaviour
{
    public GameObject FirstTarget;
    public GameObject SecondTarget;

    public bool bosuon;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (bosuon==true)
        {
            this.transform.position = FirstTarget.transform.position;
        }
        else if (bosuon == false)
        {
            this.transform.position = SecondTarget.transform.position;
        }
    }
}
