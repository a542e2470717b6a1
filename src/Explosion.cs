/*
 * A shot effect whose lifetime and damage depend on its ShotKind. Start picks a timed coroutine by
 * kind; each one destroys the object when it ends. OnTriggerEnter2D damages colliders tagged
 * "HELO", "ZAKO" or "BOSS", with the field one acting as a gate. An explosive hit closes the gate
 * and destroys the object one second later. A poison hit closes it for 0.5 seconds, so poison can
 * land again on a later trigger entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class Explosion : MonoBehaviour {
	public GameObject Sparks;
	public GameObject Flash;
	public GameObject smok;
	public LayerMask teki;
	public LayerMask helo;
	public ShotKind tamaS;
	private bool grounded;
	private bool grounded2;
	public bool IsMinionShot;
	public bool Boss;
	/// <summary>
	/// Hit gate: 0 lets OnTriggerEnter2D apply damage, and 1 blocks it until a coroutine resets it.
	/// </summary>
	public int one;
	AudioSource sund;
	public AudioClip PoiSound;
	public AudioClip BangSound;
	public AudioClip PoiHitSound;
	public AudioClip BangHitSound;
	public enum ShotKind{
		Explosive,
		Poison,
		Water,
		Fire
	};
	void Start () {
		sund = GetComponent<AudioSource>();

		if (tamaS == ShotKind.Explosive) {
			StartCoroutine ("Explode");
		} else if (tamaS == ShotKind.Poison) {
			StartCoroutine ("Poison");
		}else if (tamaS == ShotKind.Fire) {
			StartCoroutine ("Expire");
		}else if (tamaS == ShotKind.Water) {
			StartCoroutine ("Expire");
		}
	}
	
	void  Update () {
	
	}
	/// <summary>
	/// Sparks and Flash stop after 0.3 s, smok 1 s later, and the object is destroyed 5 s after
	/// that, 6.3 s in all.
	/// </summary>
	IEnumerator Explode () {
		sund.PlayOneShot(BangSound);
		yield return new WaitForSeconds (0.3f);

		// Only the first ParticleSystem on each object is stopped, and indexing throws if there is
		// none.
		ParticleSystem pt = Sparks.GetComponents<ParticleSystem> ()[0];
		pt.Stop ();

		ParticleSystem pt1 = Flash.GetComponents<ParticleSystem> ()[0];
		pt1.Stop ();

		yield return new WaitForSeconds (1.0f);

		ParticleSystem pt2 = smok.GetComponents<ParticleSystem> ()[0];
		pt2.Stop ();


		yield return new WaitForSeconds (5.0f);

		Destroy (this.gameObject);
	}
	IEnumerator Expire () {
		yield return new WaitForSeconds (5.0f);

		Destroy (this.gameObject);
	}
	IEnumerator Poison () {
		sund.PlayOneShot(PoiSound);
		yield return new WaitForSeconds (5.0f);

		Destroy (this.gameObject);
	}
	/// <summary>
	/// An explosive hit ends the object 1 s after impact, which is sooner than Explode's own
	/// destroy.
	/// </summary>
	IEnumerator ExpireAfterHit () {
		yield return new WaitForSeconds (1.0f);
		one = 0;

		Destroy (this.gameObject);
	}
	IEnumerator HitCooldown () {
		yield return new WaitForSeconds (0.5f);
		one = 0;
	}
	void PlayHitSound () {
		if (tamaS==ShotKind.Explosive) {
			sund.PlayOneShot (BangHitSound);
		} else if (tamaS==ShotKind.Poison) {
			sund.PlayOneShot (PoiHitSound);
		}

	}
	public void OnTriggerEnter2D (Collider2D col) {
		// Damage here needs IsMinionShot or Boss: 20 for explosive, 1 for poison.
		if(col.gameObject.tag == "HELO" &&one==0){
			if (IsMinionShot || Boss) {
				if (tamaS==ShotKind.Explosive) {
					col.gameObject.GetComponent<Hero> ().HP -= 20;
					StartCoroutine ("ExpireAfterHit");
					PlayHitSound ();
					one = 1;
				} else if (tamaS == ShotKind.Poison) {
					col.gameObject.GetComponent<Hero> ().HP -=1;
					StartCoroutine ("HitCooldown");
					PlayHitSound ();
					one = 1;
				}
			}
		}

		// Each block sets one to 1, so a later block in the same call cannot also apply damage.
		if(col.gameObject.tag == "ZAKO" && !IsMinionShot &&one==0){
			if (tamaS==ShotKind.Explosive) {
				col.gameObject.GetComponent<Enemy> ().Health -= 10;
				StartCoroutine ("ExpireAfterHit");
				PlayHitSound ();
				one = 1;
			} else if (tamaS==ShotKind.Poison) {
				col.gameObject.GetComponent<Enemy> ().Health -=1;
				StartCoroutine ("HitCooldown");
				PlayHitSound ();
				one = 1;
			}
		}

		if(col.gameObject.tag == "BOSS" && !IsMinionShot &&one==0){
			if (tamaS==ShotKind.Explosive) {
				col.gameObject.GetComponent<bosscl> ().HP -= 10;
				StartCoroutine ("ExpireAfterHit");
				PlayHitSound ();
				one = 1;
			} else if (tamaS==ShotKind.Poison) {
				col.gameObject.GetComponent<bosscl> ().HP-=1;
				StartCoroutine ("HitCooldown");
				PlayHitSound ();
				one = 1;
			}
		}
	}
}
