/*
 * Hit box that forwards damage to the Enemy on Target. An SS hit costs 1 health, an SS2 hit costs
 * 4, and the projectile is destroyed. After a hit, one stays 1 for 0.1 seconds, so further hits in
 * that window are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class zakocl : MonoBehaviour {
    public bool damge;
    public bool isRunning;
    public int one;
    public GameObject Target;
    AudioSource sund;
    public AudioClip HitSound;

    void Start () {
        sund = GetComponent<AudioSource>();
    }

    void Update () {
        if (one == 1) {
            // Started every frame while one is 1. The isRunning check in ResetHit lets only the
            // first run wait and then clear the flag.
            StartCoroutine ("ResetHit");
        }
    }

    public void OnTriggerEnter2D(Collider2D col) {
        if(col.gameObject.tag == "SS" && one == 0) {
            sund.PlayOneShot (HitSound);
            Target.gameObject.GetComponent<Enemy> ().Health--;
            one = 1;
            Destroy (col.gameObject);
        }
        if (col.gameObject.tag == "SS2" && one ==0) {
            sund.PlayOneShot(HitSound);
            Target.gameObject.GetComponent<Enemy> ().Health -= 4;
            one = 1;
            Destroy (col.gameObject);
        }
    }

    IEnumerator ResetHit () {
        if (isRunning) yield break;
        isRunning = true;
        yield return new WaitForSeconds (0.1f);
        one = 0;
        isRunning = false;

    }
}
