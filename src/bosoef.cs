/*
 * Shows one timed effect and then destroys its own GameObject. Start hides the head, all five
 * zones and the bombs object. On the first Update, a non-Player ATAC plays the start clip and
 * shows the matching zone for 5 seconds. A Player ATAC instead shows the bombs and head objects
 * for 3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bosoef : MonoBehaviour
{
    public enum AttackKind
    {
        Player, Attack1, Attack2, Attack3, Attack4, Attack5
    }

    //--攻撃選択
    public AttackKind ATAC;


    public GameObject HeadObject;

    public GameObject Zone1;
    public GameObject Zone2;
    public GameObject Zone3;
    public GameObject Zone4;
    public GameObject Zone5;

    public GameObject BombsObject;
    /// <summary>
    /// Stays 0 until the first Update picks a branch, then becomes 1, so only one coroutine is ever
    /// started.
    /// </summary>
    int started = 0;
    private bool isRunning;
    AudioSource sund;
    public AudioClip startClip;
    void Start()
    {
        sund = this.GetComponent<AudioSource>();

        HeadObject.SetActive(false);

        Zone1.SetActive(false);
        Zone2.SetActive(false);
        Zone3.SetActive(false);
        Zone4.SetActive(false);
        Zone5.SetActive(false);

        BombsObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // ATAC is read only on this first frame, so changing it later has no effect.
        if (started == 0 && ATAC != AttackKind.Player)
        {
            sund.PlayOneShot(startClip);
            StartCoroutine("PlayEffect");
            started = 1;
        }

        if (started == 0 && ATAC == AttackKind.Player)
        {
            BombsObject.SetActive(true);

            StartCoroutine("PlayPlayerEffect");
            started = 1;
        }
    }
    //武器
    private IEnumerator PlayEffect()
    {
        // The isRunning guard makes a second start of either coroutine return at once.
        if (isRunning)
        {
            yield break;

        }
        isRunning = true;


        //---武器選択
        switch (ATAC)
        {
            case AttackKind.Attack1:
                Zone1.SetActive(true);
                break;
            case AttackKind.Attack2:
                Zone2.SetActive(true);
                break;
            case AttackKind.Attack3:
                Zone3.SetActive(true);
                break;
            case AttackKind.Attack4:
                Zone4.SetActive(true);
                break;
            case AttackKind.Attack5:
                Zone5.SetActive(true);
                break;
        }

        // When the wait ends, the whole GameObject is destroyed and this component goes with it.
        yield return new WaitForSeconds(5f);

        Destroy(this.gameObject);

       
    }
    private IEnumerator PlayPlayerEffect()
    {
        if (isRunning)
        {
            yield break;

        }
        isRunning = true;

        // The bombs object was already activated in Update before this coroutine started.
        HeadObject.SetActive(true);

       
        yield return new WaitForSeconds(3f);
        Destroy(this.gameObject);

    }
}
