/*
 * A pickup that the hero (tag HELO) or the boss's hit box (tag BOSS) collects by touching its
 * trigger. While the item is available (one is 0), Update shows one of three models every frame,
 * and the cube takes the material of the weapon kind. On a touch, the hero gets HP, ammo
 * (bukitama) or a weapon plus ammo, and the boss's bosscl gets the same amounts under its own
 * weapon kinds. A normal pickup then destroys itself. A boss-stage one (boss true) starts rebut,
 * which hides its model, waits 25 to 35 seconds by kind and clears one, so Update shows it again.
 */
using UnityEngine;
using System.Collections;

public class DropItem : MonoBehaviour {
	/// <summary>
	/// In the code below, PU adds 10 HP, TT adds 15 ammo, and each other kind sets a weapon and
	/// adds 5 or 10 ammo.
	/// </summary>
	public enum PickupKind
	{
		PU,
		TT,
		bb,
		bz,
		fb,
		ll,
		lt,
		lz,
		pz,
		sb,
	
	}
	//アイテムの名前
	public PickupKind Kind;
	/// <summary>
	/// When true, pickups by the hero restart through rebut instead of being destroyed. Pickups by
	/// the boss ignore this flag.
	/// </summary>
	public bool boss;
	public GameObject LifeModel;
	public GameObject CylinderModel;
	public GameObject CubeModel;

	//銃
	public Material BigBatMaterial;
	public Material BronzeSwordMaterial;
	public Material FireBallMaterial;
	public Material LaserLanceMaterial;
	public Material LightTorchMaterial;
	public Material LaserZapMaterial;
	public Material PoisonZapMaterial;
	public Material SpikeBallMaterial;
	//ダブルヒット防止
	public int one;
	private AudioSource sund;//効果音
	public AudioClip LifeClip;
	public AudioClip AmmoClip;
	public AudioClip WeaponClip;
	void Start () {
		// All three models start hidden, and Update shows the right one on the first frame because
		// one starts at 0.
		sund = GetComponent<AudioSource>();
		//アイテム設置
		LifeModel.SetActive(false);
		CylinderModel.SetActive (false);
		CubeModel.SetActive (false);
	}
	
	void Update () {
		// This runs every frame while the item is available. A boss-stage item reappears here once
		// rebut sets one back to 0.
		if (one==0) {
			//アイテム設置
			if(Kind==PickupKind.PU)
			{
				LifeModel.SetActive(true);
				CylinderModel.SetActive (false);
				CubeModel.SetActive (false);
			}
			if (Kind == PickupKind.TT) {
				CylinderModel.SetActive (true);
				LifeModel.SetActive (false);
				CubeModel.SetActive (false);
			}
			if (Kind==PickupKind.bb) {
				CubeModel.SetActive (true);
				// CubeModel needs a MeshRenderer (Pickup adds one); the material is assigned again
				// every frame.
				CubeModel.gameObject.GetComponent<MeshRenderer> ().material = BigBatMaterial;
				LifeModel.SetActive (false);
				CylinderModel.SetActive (false);
			}
			if (Kind==PickupKind.bz) {
				CubeModel.SetActive (true);
				CubeModel.gameObject.GetComponent<MeshRenderer> ().material = BronzeSwordMaterial;
				LifeModel.SetActive (false);
				CylinderModel.SetActive (false);
			}	
			if (Kind==PickupKind.fb) {
				CubeModel.SetActive (true);
				CubeModel.gameObject.GetComponent<MeshRenderer> ().material = FireBallMaterial;
				LifeModel.SetActive (false);
				CylinderModel.SetActive (false);
			}	
			if (Kind==PickupKind.ll) {
				CubeModel.SetActive (true);
				CubeModel.gameObject.GetComponent<MeshRenderer> ().material = LaserLanceMaterial;
				LifeModel.SetActive (false);
				CylinderModel.SetActive (false);
			}	
			if (Kind==PickupKind.lt) {
				CubeModel.SetActive (true);
				CubeModel.gameObject.GetComponent<MeshRenderer> ().material = LightTorchMaterial;
				LifeModel.SetActive (false);
				CylinderModel.SetActive (false);
			}	
			if (Kind==PickupKind.lz) {
				CubeModel.SetActive (true);
				CubeModel.gameObject.GetComponent<MeshRenderer> ().material = LaserZapMaterial;
				LifeModel.SetActive (false);
				CylinderModel.SetActive (false);
			}	
			if (Kind==PickupKind.pz) {
				CubeModel.SetActive (true);
				CubeModel.gameObject.GetComponent<MeshRenderer> ().material = PoisonZapMaterial;
				LifeModel.SetActive (false);
				CylinderModel.SetActive (false);
			}	
			if (Kind==PickupKind.sb) {
				CubeModel.SetActive (true);
				CubeModel.gameObject.GetComponent<MeshRenderer> ().material = SpikeBallMaterial;
				LifeModel.SetActive (false);
				CylinderModel.SetActive (false);
			}	
		}

	}

	public void OnTriggerEnter2D (Collider2D col)
	{
		// Kind matches exactly one branch, so at most one applies. For example, a bz item gives
		// the hero 5 ammo and the Bazooka.
		if (boss == false) {
			if (col.gameObject.tag == "HELO" && one == 0) {
					if (Kind == PickupKind.PU) {
						col.gameObject.GetComponent<Hero> ().HP += 10;
					// one is set before Destroy, which only takes effect at the end of the frame,
					// so a second touch in the same frame takes nothing.
					one = 1;
					sund.PlayOneShot(LifeClip);
					Destroy (gameObject);
					}
				if (Kind == PickupKind.TT) {
						col.gameObject.GetComponent<Hero> ().bukitama += 15;
					one = 1;
					sund.PlayOneShot(AmmoClip);
					Destroy (gameObject);
				}
				if (Kind == PickupKind.bb) {
						col.gameObject.GetComponent<Hero> ().bukitama += 5;
						col.gameObject.GetComponent<Hero> ().buki = Hero.WeaponType.Bubble;
					one = 1;
					sund.PlayOneShot(WeaponClip);
					Destroy (gameObject);
				}
				if (Kind == PickupKind.bz) {
						col.gameObject.GetComponent<Hero> ().bukitama += 5;
						col.gameObject.GetComponent<Hero> ().buki = Hero.WeaponType.Bazooka;
					one = 1;
					sund.PlayOneShot(WeaponClip);
					Destroy (gameObject);
				}
				if (Kind == PickupKind.fb) {
						col.gameObject.GetComponent<Hero> ().bukitama += 10;
						col.gameObject.GetComponent<Hero> ().buki = Hero.WeaponType.Fireball;
					one = 1;
					sund.PlayOneShot(WeaponClip);
					Destroy (gameObject);
				}
				if (Kind == PickupKind.ll) {
						col.gameObject.GetComponent<Hero> ().bukitama += 5;
						col.gameObject.GetComponent<Hero> ().buki = Hero.WeaponType.LongLaser;
					one = 1;
					sund.PlayOneShot(WeaponClip);
					Destroy (gameObject);
				}
				if (Kind == PickupKind.lt) {
						col.gameObject.GetComponent<Hero> ().bukitama += 10;
						col.gameObject.GetComponent<Hero> ().buki = Hero.WeaponType.Lance;
					one = 1;
					sund.PlayOneShot(WeaponClip);
					Destroy (gameObject);
				}
				if (Kind == PickupKind.lz) {
						col.gameObject.GetComponent<Hero> ().bukitama += 10;
						col.gameObject.GetComponent<Hero> ().buki = Hero.WeaponType.Lazer;
					one = 1;
					sund.PlayOneShot(WeaponClip);
					Destroy (gameObject);
				}
				if (Kind == PickupKind.pz) {
						col.gameObject.GetComponent<Hero> ().bukitama += 10;
						col.gameObject.GetComponent<Hero> ().buki = Hero.WeaponType.Plasma;
					one = 1;
					sund.PlayOneShot(WeaponClip);
					Destroy (gameObject);
				}
				if (Kind == PickupKind.sb) {
						col.gameObject.GetComponent<Hero> ().bukitama += 10;
						col.gameObject.GetComponent<Hero> ().buki = Hero.WeaponType.Spread;
					one = 1;
					sund.PlayOneShot(WeaponClip);
					Destroy (gameObject);
				}
			}	
		} else if (boss ==true) {
			// Same amounts as above, but the item stays and restarts through rebut.
			if (col.gameObject.tag == "HELO" && one == 0) {

				if (Kind == PickupKind.PU) {
					col.gameObject.GetComponent<Hero> ().HP += 10;
					one = 1;
					sund.PlayOneShot(LifeClip);
					// The coroutine is started by name, so this string must match the method's
					// name exactly.
					StartCoroutine ("rebut");
				}
				if (Kind == PickupKind.TT) {
					col.gameObject.GetComponent<Hero> ().bukitama += 15;
					one = 1;
					sund.PlayOneShot(AmmoClip);
					StartCoroutine ("rebut");
				}
				if (Kind == PickupKind.bb) {
					col.gameObject.GetComponent<Hero> ().bukitama += 5;
					col.gameObject.GetComponent<Hero> ().buki = Hero.WeaponType.Bubble;
					one = 1;
					sund.PlayOneShot(WeaponClip);
					StartCoroutine ("rebut");
				}
				if (Kind == PickupKind.bz) {
					col.gameObject.GetComponent<Hero> ().bukitama += 5;
					col.gameObject.GetComponent<Hero> ().buki = Hero.WeaponType.Bazooka;
					one = 1;
					sund.PlayOneShot(WeaponClip);
					StartCoroutine ("rebut");
				}
				if (Kind == PickupKind.fb) {
					col.gameObject.GetComponent<Hero> ().bukitama += 10;
					col.gameObject.GetComponent<Hero> ().buki = Hero.WeaponType.Fireball;
					one = 1;
					sund.PlayOneShot(WeaponClip);
					StartCoroutine ("rebut");
				}
				if (Kind == PickupKind.ll) {
					col.gameObject.GetComponent<Hero> ().bukitama += 5;
					col.gameObject.GetComponent<Hero> ().buki = Hero.WeaponType.LongLaser;
					one = 1;
					sund.PlayOneShot(WeaponClip);
					StartCoroutine ("rebut");
				}
				if (Kind == PickupKind.lt) {
					col.gameObject.GetComponent<Hero> ().bukitama += 10;
					col.gameObject.GetComponent<Hero> ().buki = Hero.WeaponType.Lance;
					one = 1;
					sund.PlayOneShot(WeaponClip);
					StartCoroutine ("rebut");
				}
				if (Kind == PickupKind.lz) {
					col.gameObject.GetComponent<Hero> ().bukitama += 10;
					col.gameObject.GetComponent<Hero> ().buki = Hero.WeaponType.Lazer;
					one = 1;
					sund.PlayOneShot(WeaponClip);
					StartCoroutine ("rebut");
				}
				if (Kind == PickupKind.pz) {
					col.gameObject.GetComponent<Hero> ().bukitama += 10;
					col.gameObject.GetComponent<Hero> ().buki = Hero.WeaponType.Plasma;
					one = 1;
					sund.PlayOneShot(WeaponClip);
					StartCoroutine ("rebut");
				}
				if (Kind == PickupKind.sb) {
					col.gameObject.GetComponent<Hero> ().bukitama += 10;
					col.gameObject.GetComponent<Hero> ().buki = Hero.WeaponType.Spread;
					one = 1;
					sund.PlayOneShot(WeaponClip);
					StartCoroutine ("rebut");
				}
			}
		}
		// This test does not depend on boss, so a normal item touched by the BOSS-tagged hit box
		// goes through rebut instead of being destroyed.
		if (col.gameObject.tag =="BOSS"&&one==0) {
			Debug.Log ("11");
			//アイテム設置
			if (Kind==PickupKind.PU)
			{
				col.gameObject.GetComponent<bosscl> ().HP += 10;
				one = 1;
				sund.PlayOneShot(LifeClip);
				StartCoroutine ("rebut");
			}if (Kind == PickupKind.TT) {
				col.gameObject.GetComponent<bosscl> ().bukitama += 15;
				one = 1;
				sund.PlayOneShot(AmmoClip);
				StartCoroutine ("rebut");
			}
			if (Kind==PickupKind.bb) {
				col.gameObject.GetComponent<bosscl> ().bukitama += 5;
				col.gameObject.GetComponent<bosscl> ().buki = bosscl.WeaponKind.Bubble;
				one = 1;
				sund.PlayOneShot(WeaponClip);
				StartCoroutine ("rebut");
			}
			if (Kind==PickupKind.bz) {
				col.gameObject.GetComponent<bosscl> ().bukitama += 5;
				col.gameObject.GetComponent<bosscl> ().buki = bosscl.WeaponKind.Bazooka;
				one = 1;
				sund.PlayOneShot(WeaponClip);
				StartCoroutine ("rebut");
			}	
			if (Kind==PickupKind.fb) {
				col.gameObject.GetComponent<bosscl> ().bukitama += 10;
				col.gameObject.GetComponent<bosscl> ().buki = bosscl.WeaponKind.Fireball;
				one = 1;
				sund.PlayOneShot(WeaponClip);
				StartCoroutine ("rebut");
			}	
			if (Kind==PickupKind.ll) {
				col.gameObject.GetComponent<bosscl> ().bukitama += 5;
				col.gameObject.GetComponent<bosscl> ().buki = bosscl.WeaponKind.LongLaser;
				one = 1;
				sund.PlayOneShot(WeaponClip);
				StartCoroutine ("rebut");
			}	
			if (Kind==PickupKind.lt) {
				col.gameObject.GetComponent<bosscl> ().bukitama += 10;
				// For the boss, lt maps to TwinLaser, lz to ZLaser and sb to Spreadbeam; the hero
				// gets Lance, Lazer and Spread for these.
				col.gameObject.GetComponent<bosscl> ().buki = bosscl.WeaponKind.TwinLaser;
				one = 1;
				sund.PlayOneShot(WeaponClip);
				StartCoroutine ("rebut");
			}	
			if (Kind==PickupKind.lz) {
				col.gameObject.GetComponent<bosscl> ().bukitama += 10;
				col.gameObject.GetComponent<bosscl> ().buki = bosscl.WeaponKind.ZLaser;
				one = 1;
				sund.PlayOneShot(WeaponClip);
				StartCoroutine ("rebut");
			}	
			if (Kind==PickupKind.pz) {
				col.gameObject.GetComponent<bosscl> ().bukitama += 10;
				col.gameObject.GetComponent<bosscl> ().buki = bosscl.WeaponKind.Plasma;
				one = 1;
				sund.PlayOneShot(WeaponClip);
				StartCoroutine ("rebut");
			}	
			if (Kind==PickupKind.sb) {
				col.gameObject.GetComponent<bosscl> ().bukitama += 10;
				col.gameObject.GetComponent<bosscl> ().buki = bosscl.WeaponKind.Spreadbeam;
				one = 1;
				sund.PlayOneShot(WeaponClip);
				StartCoroutine ("rebut");
			}	

		}
	}
	/// <summary>
	/// This hides the model for the kind, then waits, in scaled time, for: PU 30, TT 25, bb 30, bz
	/// 30, fb 25, ll 30, lt 30, lz 35, pz 25 and sb 30 seconds. It then clears one, so Update shows
	/// the model again on the next frame. Touches during the wait take nothing.
	/// </summary>
	IEnumerator rebut(){
		if (one == 1) {
			if (Kind == PickupKind.PU) {
				LifeModel.SetActive (false);
				yield return new WaitForSeconds (30f);
				one = 0;
			}
			if (Kind == PickupKind.TT) {
				CylinderModel.SetActive (false);
				yield return new WaitForSeconds (25f);
				one = 0;
			}
			if (Kind==PickupKind.bb) {
				CubeModel.SetActive (false);
				yield return new WaitForSeconds (30f);
				one = 0;
			}
			if (Kind==PickupKind.bz) {
				CubeModel.SetActive (false);
				yield return new WaitForSeconds (30f);
				one = 0;
			}	
			if (Kind==PickupKind.fb) {
				CubeModel.SetActive (false);
				yield return new WaitForSeconds (25f);
				one = 0;
			}	
			if (Kind==PickupKind.ll) {
				CubeModel.SetActive (false);
				yield return new WaitForSeconds (30f);
				one = 0;
			}	
			if (Kind==PickupKind.lt) {
				CubeModel.SetActive (false);
				yield return new WaitForSeconds (30f);
				one = 0;
			}	
			if (Kind==PickupKind.lz) {
				CubeModel.SetActive (false);
				yield return new WaitForSeconds (35f);
				one = 0;
			}	
			if (Kind==PickupKind.pz) {
				CubeModel.SetActive (false);
				yield return new WaitForSeconds (25f);
				one = 0;
			}	
			if (Kind==PickupKind.sb) {
				CubeModel.SetActive (false);
				yield return new WaitForSeconds (30f);
				one = 0;
			}	
		}
	}
}
