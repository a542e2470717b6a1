using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class cubeAI : MonoBehaviour
{
    NavMeshObstacle agent;

    public bool wolk;
    public float jansayuu = 1;
    Vector3 mypo;
    bool sid;
    int ss = 0;
    void Start()
    {
        agent = GetComponent<NavMeshObstacle>();
        agent.carving = true;

        if (wolk == true)
        {
            mypo = new Vector3(this.transform.position.x + 4, this.transform.position.y, this.transform.position.z);
            this.transform.position = mypo;
        }
    }

    // Update is called once per frame
    void Update()
    {
        agent.carving = true;

        if (wolk == true)
        {

            if (sid == false && ss == 0)
            {
                jansayuu = 1;

                StartCoroutine("randtime");
                ss = 1;
            }
            else if (sid == true && ss == 0)
            {
                jansayuu = -1;

                StartCoroutine("randtime");

                ss = 1;
            }
        }
    }


    private IEnumerator randtime()
    {
       

        this.transform.position = new Vector3(mypo.x - 4 + 4 * jansayuu, mypo.y, mypo.z);

        yield return new WaitForSeconds(3f);

        if (jansayuu == 1)
        {

            sid = true;
            ss = 0;
        }
        else if (jansayuu == -1)
        {
            sid = false;
            ss = 0;
        }


        
    }
}
