/*
 * Plays a one-off effect chosen by ATAC and then removes its own object. Start hides every effect
 * object. The first Update that sees a kind other than nasi starts one coroutine, which shows the
 * matching effect and destroys the object after a fixed delay.
 */
using UnityEngine;
using System.Collections;

public class AttackEffect : MonoBehaviour {
    public enum AttackKind {
        nasi =0,
        Attack1,
        Attack2,
        Attack3,
        Attack4,
        Attack5,
        Bomber
    }

    public AttackKind ATAC;
    public GameObject Effect1;
    public GameObject Effect2;
    public GameObject Effect3;
    public GameObject Effect4;
    public GameObject Effect5;
    public GameObject BombWallObject;
    public GameObject BombEffect;
    bool isRunning;
    int started;
    AudioSource sund;
    public AudioClip DeathSound;

    /// <summary>
    /// Hiding all seven objects here means only the one switched on later is visible. Every one of
    /// them must be assigned in the inspector, or the first SetActive call throws.
    /// </summary>
    void Start () {
        sund = GetComponent<AudioSource>();

        Effect1.SetActive (false);
        Effect2.SetActive (false);
        Effect3.SetActive (false);
        Effect4.SetActive (false);
        Effect5.SetActive (false);
        BombWallObject.SetActive (false);
        BombEffect.SetActive (false);
    }

    void Update () {
        // started gates both branches, so each effect begins only once even though Update runs
        // every frame. If ATAC stays at nasi, nothing starts and the object is never destroyed.
        if (started == 0 && ATAC != AttackKind.nasi && ATAC != AttackKind.Bomber) {
            sund.PlayOneShot(DeathSound);
            StartCoroutine ("PlayEffect");
            started = 1;
        }

        if (started == 0 && ATAC == AttackKind.Bomber) {
            BombEffect.SetActive (true);
            StartCoroutine ("PlayBombEffect");
            started = 1;
        }
    }

    IEnumerator PlayEffect () {
        // isRunning makes any second start of either coroutine return at once.
        if (isRunning) yield break;
        isRunning = true;

        switch (ATAC) {
            case AttackKind.Attack1:
                Effect1.SetActive (true);
                break;
            case AttackKind.Attack2:
                Effect2.SetActive (true);
                break;
            case AttackKind.Attack3:
                Effect3.SetActive (true);
                break;
            case AttackKind.Attack4:
                Effect4.SetActive (true);
                break;
            case AttackKind.Attack5:
                Effect5.SetActive (true);
                break;
        }
        // Attack kinds last 3 seconds, and the bomber branch lasts 5, before the whole object is
        // destroyed.
        yield return new WaitForSeconds (3f);
        Destroy (this.gameObject);
    }

    IEnumerator PlayBombEffect () {
        if (isRunning) yield break;
        isRunning = true;

        BombWallObject.SetActive (true);
        yield return new WaitForSeconds (5f);
        Destroy (this.gameObject);
    }
}
