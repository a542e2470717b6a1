/*
 * Applies damage to the Hero from 2D trigger contacts and hides or shows its skinned meshes.
 * Update copies Hero.damge while HP is above 0 and toggles every renderer when dedcoll or bossgoll
 * is set. OnTriggerEnter2D takes 2 HP through ContactDamage for ZAKO or BOSS contact, with 1 s of
 * invulnerability. It takes 1 HP for an SS bullet and 4 for an SS2 bullet; the one latch blocks
 * further bullet hits until ShotHitCooldown clears it 0.1 s later.
 */
using UnityEngine;
using System.Collections;

public class heroDD : MonoBehaviour{
	public bool damge;//ダメージエフェクトの判定
	public bool isRunning;//このクラスでのコルーチンが動いているか
	public bool isRunning2;//このクラスでのコルーチンが動いているか
	public bool IsInvulnerable;//このクラスでのコルーチンが動いているか
	public GameObject Player;
	private AudioSource sund;
	public AudioClip DamageClip;
	public AudioClip HitClip;
	public int one;//ダブルヒット防止
	public SkinnedMeshRenderer[] skinR;
	/// <summary>
	/// Count of renderers hidden or shown so far; each loop finishes in one frame.
	/// </summary>
	private int hiddenCount;
	private int shownCount;

	void Start () {
		sund = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {

		if (Player.gameObject.GetComponent<Hero> ().HP > 0) {
					damge = Player.gameObject.GetComponent<Hero> ().damge ;

				}


		if (Player.gameObject.GetComponent<Hero> ().dedcoll || Player.gameObject.GetComponent<Hero>().bossgoll) {
			while (hiddenCount < skinR.Length) {
				skinR [hiddenCount].enabled = false;
				hiddenCount++;
			}
		} else if (Player.gameObject.GetComponent<Hero> ().dedcoll == false && hiddenCount >= skinR.Length) {
			while (shownCount < skinR.Length) {
				skinR [shownCount].enabled = true;
				shownCount++;
			}
			if (hiddenCount == shownCount) {
				hiddenCount = 0;
				shownCount = 0;
			}
		}
	}
	public void OnTriggerEnter2D(Collider2D col)
	{
		if (Player.gameObject.GetComponent<Hero> ().HP > 0) {
				// Contact damage is skipped while damge or IsInvulnerable is set.
				if (damge == false && IsInvulnerable == false) {
				if (col.gameObject.tag == "ZAKO" || col.gameObject.tag == "BOSS") {
					StartCoroutine ("ContactDamage");
					} ;
				}

				if (col.gameObject.tag == "SS" && one == 0) {
					// SS hurts only when the bullet is marked Boss; SS2 hurts when it is Boss or
					// IsMinion.
					if (col.gameObject.GetComponent<EnemyBullet> ().Boss) {
					sund.PlayOneShot(HitClip);
					Player.gameObject.GetComponent<Hero> ().damge = true;
						Player.gameObject.GetComponent<Hero> ().HP--;
					one = 1;
					Destroy (col.gameObject);
					StartCoroutine ("ShotHitCooldown");
					}
				}else if (col.gameObject.tag == "SS2" && one == 0) {
					if (col.gameObject.GetComponent<EnemyBullet> ().Boss || col.gameObject.GetComponent<EnemyBullet> ().IsMinion) {
					sund.PlayOneShot(HitClip);
					Player.gameObject.GetComponent<Hero> ().damge = true;
						Player.gameObject.GetComponent<Hero> ().HP -= 4;
					one = 1;
				Destroy (col.gameObject);
				StartCoroutine ("ShotHitCooldown");
					}
		}
	}
}
	IEnumerator ContactDamage(){
		if (isRunning) {
			yield break;
		}		
		isRunning = true;
		IsInvulnerable =true;
		sund.PlayOneShot(DamageClip);
		// With HP 5 this leaves 3.
		Player.gameObject.GetComponent<Hero>().HP -= 2;
		Player.gameObject.GetComponent<Hero>().damge=true;

		yield return new WaitForSeconds (1f);
		IsInvulnerable =false;

		isRunning = false;
	}
	IEnumerator ShotHitCooldown(){
		if (isRunning2) {
			yield break;
		}		
		isRunning2 = true;
		yield return new WaitForSeconds (0.1f);

		one = 0;
		isRunning2 = false;
	}
}
