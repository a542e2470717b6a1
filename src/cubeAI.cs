/*
 * Keeps its NavMeshObstacle carving. When wolk is set, the object moves between two points 8 units
 * apart, waiting 3 seconds at each.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class cubeAI : MonoBehaviour
{
    NavMeshObstacle obstacle;

    public bool wolk;
    public float jansayuu = 1;
    Vector3 homePosition;
    bool atRight;
    /// <summary>
    /// Set to 1 while SwitchSide is waiting, so Update does not start overlapping coroutines.
    /// </summary>
    int moving = 0;
    void Start()
    {
        obstacle = GetComponent<NavMeshObstacle>();
        obstacle.carving = true;

        if (wolk == true)
        {
            // homePosition is 4 units right of the spawn point.
            homePosition = new Vector3(this.transform.position.x + 4, this.transform.position.y, this.transform.position.z);
            this.transform.position = homePosition;
        }
    }

    // Update is called once per frame
    void Update()
    {
        obstacle.carving = true;

        if (wolk == true)
        {

            if (atRight == false && moving == 0)
            {
                jansayuu = 1;

                StartCoroutine("SwitchSide");
                moving = 1;
            }
            else if (atRight == true && moving == 0)
            {
                jansayuu = -1;

                StartCoroutine("SwitchSide");

                moving = 1;
            }
        }
    }


    private IEnumerator SwitchSide()
    {
       

        // With the spawn point at x=0, homePosition.x is 4. jansayuu 1 gives x = 4-4+4 = 4, and
        // jansayuu -1 gives x = 4-4-4 = -4.
        this.transform.position = new Vector3(homePosition.x - 4 + 4 * jansayuu, homePosition.y, homePosition.z);

        yield return new WaitForSeconds(3f);

        if (jansayuu == 1)
        {

            atRight = true;
            moving = 0;
        }
        else if (jansayuu == -1)
        {
            atRight = false;
            moving = 0;
        }


        
    }
}
