/*
 * Pins itself to TrackedObject every frame. Half a second after Start, it plays sound01, hides
 * exp, shows RingObject, and shows either flea2 or flea.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class buster : MonoBehaviour
{
   public  GameObject TrackedObject;
    public GameObject exp;
    public GameObject RingObject;
    public GameObject flea;
    public GameObject flea2;

    AudioSource sounds;

    public AudioClip sound01;

    public bool useAlt;

    void Start()
    {
        sounds = this.GetComponent<AudioSource>();
        StartCoroutine("Ignite");
    }
    void Update()
    {
        this.transform.position = new Vector3(TrackedObject.gameObject.transform.position.x, TrackedObject.gameObject.transform.position.y, TrackedObject.gameObject.transform.position.z);
    }

    private IEnumerator Ignite()
    {



        yield return new WaitForSeconds(0.5f);
        sounds.PlayOneShot(sound01);
        this.exp.SetActive(false);
             RingObject.SetActive(true);

        // useAlt is read when the delay ends, not at Start, so it can still be changed during the
        // first 0.5 seconds.
        if (useAlt)
        {
           flea2.SetActive(true);
        }
        else if (!useAlt)
        {
            flea.SetActive(true);
        }

    }
}
