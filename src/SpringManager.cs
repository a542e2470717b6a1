/*
 * Each LateUpdate advances every listed spring bone and copies collid into its cod field. Update
 * toggles this component's enabled state from off, and one records which toggle ran last; while the
 * component is disabled, offwait watches off in its stead.
 */
using System.Collections;
using UnityEngine;

public class SpringManager : MonoBehaviour
{
    public SpringBone[] springBones;
    public bool collid = true;
    public bool off;
    int one;

    void Update()
    {
        if(off == true && one ==0)
        {
            gameObject.GetComponent<SpringManager>().enabled = false;
            one = 1;
            StartCoroutine(offwait());
        }

        if(off == false && one == 1)
        {
            gameObject.GetComponent<SpringManager>().enabled = true;
            one = 0;
        }
    }

    // A disabled component gets no Update, but its coroutines still run: this one waits until off is
    // false again, then runs Update once so that its second branch enables the manager again.
    IEnumerator offwait()
    {
        while (off == true) yield return null;
        Update();
    }

    void LateUpdate()
    {
		// Each springBones entry must be assigned. Bones update in array order, and cod is written
		// after each bone's UpdateSpring call.
		for( int i = 0 ; i < springBones.Length ; ++i )
		{
            springBones[i].UpdateSpring();
            springBones[i].cod = collid;
        }
    }
}
