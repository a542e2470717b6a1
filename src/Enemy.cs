/*
 * Drives one enemy of the five kinds chosen by ATAC, with health set in life from the kind and the
 * stage. FixedUpdate senses the hero with physics queries, then per kind either pins the enemy at
 * its start point and fires, or jumps and walks toward the hero while firing. The two shot
 * coroutines share one isRunning flag as a cooldown. Update reads the score from the object named
 * "stet". Once Health reaches zero, Update spawns a hit effect, adds ScoreValue, runs the pickup
 * drop and destroys the enemy. testyou skips every scene score lookup and the drop.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour
{
	public int Health = 1;
	/// <summary>
	/// stte picks the health tier in life: 1–2, 3, or 4–5. Any other value leaves Health as it
	/// stands.
	/// </summary>
	public int stte = 1;

	public enum AttackKind
	{
		None,
		Attack1,
		Attack2,
		Attack3,
		Attack4,
		Attack5
	}

	public float walkForce = 4.0f;
	public float walkForce2 = 2.5f;
	public float walkForce3 = 2.5f;
	public float HeroTriggerRadius = 10.0f;
	public float flay = 10.0f;
	public GameObject heropo;
	public GameObject gunpo;
	public GameObject guntama;
	public GameObject guntama2;
	public GameObject efeded;
	public GameObject itemob;
	public GameObject Variant1Root;
	public GameObject Variant2Root;
	public GameObject Variant3Root;
	public GameObject Variant4Root;
	public GameObject Variant5Root;
	public LayerMask heroL;
	public LayerMask teki;
	CircleCollider2D cc2;
	public PhysicsMaterial2D BouncyMaterial;

	public int Direction;

	public int ScoreValue;
	public int ScoreBonus;
	public int CurrentScore;
	/// <summary>
	/// LastHealth holds the health seen at the last check, so a change in Health plays HurtSound
	/// once at the next one-second check.
	/// </summary>
	public int LastHealth;



	public bool facingRight = false;
	public bool isRunning;
	public bool isRunning2;
	public bool HeroInRange = false;
	public bool grounded = false;
	/// <summary>
	/// tekiora latches after a jump, so the enemy can jump again only after a step where it was
	/// seen off the ground.
	/// </summary>
	public bool tekiora;
	public bool HeroNearby;
	public bool otita;
	public bool ScorePending;
	public bool testyou;

	private Quaternion rotation = Quaternion.identity;


	/// <summary>
	/// Set to 1 once life has run for a non-None ATAC in FixedUpdate, so a kind assigned after
	/// Start still gets its health.
	/// </summary>
	public float attackInitialized = 0;
	public AttackKind ATAC;

	Rigidbody2D rid2;
	public Vector3 StartPosition;

	GameObject stet;

	/// <summary>
	/// eratime counts seconds since the last bonus payout and is reset only when a pending bonus is
	/// paid.
	/// </summary>
	float eratime;

	AudioSource sund;
	/// <summary>
	/// readyToDestroy becomes 2 once the enemy may be destroyed.
	/// </summary>
	int readyToDestroy;
	public AudioClip ShotSound;
	public AudioClip ShotSound2;
	public AudioClip HurtSound;
	public AudioClip JumpSound;



	// Use this for initialization
	void Start()
	{
		sund = GetComponent<AudioSource>();
		life();
		StartPosition = transform.position;
		rid2 = GetComponent<Rigidbody2D>();
		cc2 = GetComponent<CircleCollider2D>();
		rotation.eulerAngles = new Vector3(0, 0, 0);
	}
	// Update is called once per frame
	void Update()
	{




		// CurrentScore is reread every frame, so each addition below starts from the live total.
		if (!testyou)
		{
			stet = GameObject.Find("stet");
			CurrentScore = stet.gameObject.GetComponent<Stet>().Score;
		}

		// DropItemRoutine never reaches a yield that waits, so StartCoroutine runs it to its end
		// at once and sets readyToDestroy to 2. The Destroy below therefore happens in this same frame, and
		// the effect and score are added once.
		if (Health <= 0)
		{
			if (!testyou)
				StartCoroutine("DropItemRoutine");
			GameObject efeds = Instantiate(efeded,gunpo.transform.position,transform.rotation);
			// The effect copies this enemy's kind. With None, the effect's kind is left as its
			// prefab set it.
			switch (ATAC)
			{
				case AttackKind.Attack1:
					efeds.gameObject.GetComponent<AttackEffect>().ATAC = AttackEffect.AttackKind.Attack1;
					break;
				case AttackKind.Attack2:
					efeds.gameObject.GetComponent<AttackEffect>().ATAC = AttackEffect.AttackKind.Attack2;
					break;
				case AttackKind.Attack3:
					efeds.gameObject.GetComponent<AttackEffect>().ATAC = AttackEffect.AttackKind.Attack3;
					break;
				case AttackKind.Attack4:
					efeds.gameObject.GetComponent<AttackEffect>().ATAC = AttackEffect.AttackKind.Attack4;
					break;
				case AttackKind.Attack5:
					efeds.gameObject.GetComponent<AttackEffect>().ATAC = AttackEffect.AttackKind.Attack5;
					break;

			}

			if (!testyou)
			{

				// otita blocks both this kill score and the timed bonus below.
				if (!otita)
				{
					stet.gameObject.GetComponent<Stet>().Score = CurrentScore + (ScoreValue);
				}
			}
			else if (testyou)
			{
				readyToDestroy = 2;
			}
			if (readyToDestroy == 2)
				Destroy(gameObject);

		}

		eratime += Time.deltaTime;
		// eratime is reset only inside the ScorePending branch. Once a second has passed with
		// nothing pending, this block runs every frame, so later hits play HurtSound without
		// delay.
		if (eratime >= 1.0f)
		{
			if (ScorePending)
			{

				if (!testyou && !otita)
				{
					// Example: a live score of 1000 and a pending Attack2 bonus of 20 gives 1020.
					stet.gameObject.GetComponent<Stet>().Score += (ScoreBonus);
				}

			ScorePending = false;
				eratime = 0;
			}

			// HurtSound plays once per change, however many hits landed since the last check.
			if (Health != LastHealth)
			{
				sund.PlayOneShot(HurtSound);
				LastHealth = Health;
				ScorePending = true;
			}
		}
	}

	void FixedUpdate()
	{
		if (ATAC != AttackKind.None && attackInitialized == 0)
		{
			life();
			attackInitialized = 1;
		}

		Vector2 endPos = new Vector2(transform.position.x + 2.0f, transform.position.y);
		Vector2 TM = new Vector2(transform.position.x - 2.0f, transform.position.y);
		// Both probes reach 2 units, one right and one left. grounded keeps the result of the
		// later, leftward cast.
		grounded = Physics2D.Linecast(transform.position, endPos, teki);
		grounded = Physics2D.Linecast(transform.position, TM, teki);
		HeroInRange = (Physics2D.OverlapCircle(transform.position, HeroTriggerRadius, heroL));

		HeroNearby = Physics2D.Linecast(transform.position, endPos, heroL);
		HeroNearby = Physics2D.Linecast(transform.position, TM, heroL);

		// HeroNearby is true within 5 units horizontally on either side. Example: enemy at x=10
		// and hero at x=13 gives yu=-3, so it is true and the walkers stop moving sideways.
		float yu = transform.position.x - heropo.transform.position.x;
		if (yu <= 5.0f && yu >= -5.0f)
		{
			HeroNearby = true;
		}
		else{ HeroNearby = false; }



		// Direction is +1 when the hero is at or right of the enemy and -1 when left. facingRight
		// is set to the opposite of that test, and both shot aim and model yaw follow facingRight.
		if (heropo.gameObject.transform.position.x >= transform.position.x)
		{
			facingRight = false;
			Direction = 1;
		}
		else if (heropo.gameObject.transform.position.x <= transform.position.x) { facingRight = true; Direction = -1; }



		switch (ATAC)
		{
			case AttackKind.Attack1:
				// Stationary kinds run with no gravity and a static body, pinned to StartPosition
				// every step. When the hero is within HeroTriggerRadius, the collider becomes a
				// trigger and a shot starts.
				rid2.gravityScale = 0;
				ScoreValue = 100;
				ScoreBonus = 10;
				rid2.bodyType = RigidbodyType2D.Static;
				transform.position = StartPosition;
				if (HeroInRange)
				{
					Debug.Log("shotHT");
					cc2.isTrigger = true;
					// This start runs every physics step while in range. The isRunning guard
					// inside the coroutine turns repeat starts into no-ops until the cooldown
					// ends.
					StartCoroutine("ShootSingle");

				}
				break;
			case AttackKind.Attack2:
				rid2.gravityScale = 0;
				ScoreValue = 200;
				ScoreBonus = 20;
				rid2.bodyType = RigidbodyType2D.Static;
				transform.position = StartPosition;
				if (HeroInRange)
				{
					cc2.isTrigger = true;
					StartCoroutine("ShootVolley");

				}
				break;
			case AttackKind.Attack3:
				if (HeroInRange)
				{

					cc2.sharedMaterial = BouncyMaterial;

					ScoreValue = 300;
					ScoreBonus = 50;
					// The enemy jumps to vertical speed flay only when grounded and not latched.
					// Leaving the ground clears the latch.
					if (grounded && !tekiora)
					{

						rid2.velocity = new Vector2(0, flay);
						sund.PlayOneShot(JumpSound);
						tekiora = true;

					}
					else if (!grounded && tekiora)
					{
						tekiora = false;
					}
					// Horizontal speed is zeroed first so the enemy halts while the hero is
					// nearby. The two branches together cover every facing whenever HeroNearby is
					// false. Speed is Direction * walkForce * deltaTime * 50; inside FixedUpdate
					// deltaTime is the fixed step, so at 0.02 s the factor is 1 and walkForce 4
					// gives 4 units/s toward the hero.
					rid2.velocity = new Vector2(0, rid2.velocity.y);
					if (!facingRight && !HeroNearby)
					{
						rid2.velocity = new Vector2(Direction * walkForce * Time.deltaTime * 50, rid2.velocity.y);
					}
					if (facingRight && !HeroNearby)
					{
						rid2.velocity = new Vector2(Direction * walkForce * Time.deltaTime * 50, rid2.velocity.y);
					}




				}

				break;
			case AttackKind.Attack4:
				if (HeroInRange)
				{
					cc2.sharedMaterial = BouncyMaterial;

					ScoreValue = 500;
					ScoreBonus = 100;
					if (grounded && !tekiora)
					{

						rid2.velocity = new Vector2(0, flay);
						sund.PlayOneShot(JumpSound);
						tekiora = true;

					}
					else if (!grounded && tekiora)
					{
						tekiora = false;
					}

					// Attack4 fires single shots like Attack1 while chasing. Attack5 below uses
					// the two-shot volley instead.
					StartCoroutine("ShootSingle");

					rid2.velocity = new Vector2(0, rid2.velocity.y);
					if (!facingRight && !HeroNearby)
					{
						rid2.velocity = new Vector2(Direction * walkForce2 * Time.deltaTime * 50, rid2.velocity.y);
					}
					if (facingRight && !HeroNearby)
					{
						rid2.velocity = new Vector2(Direction * walkForce2 * Time.deltaTime * 50, rid2.velocity.y);
					}




				}
				break;
			case AttackKind.Attack5:
				if (HeroInRange)
				{
					cc2.sharedMaterial = BouncyMaterial;

					ScoreValue = 600;
					ScoreBonus = 200;
					if (grounded && !tekiora)
					{

						rid2.velocity = new Vector2(0, flay);
						sund.PlayOneShot(JumpSound);
						tekiora = true;

					}
					else if (!grounded && tekiora)
					{
						tekiora = false;
					}

					StartCoroutine("ShootVolley");

					rid2.velocity = new Vector2(0, rid2.velocity.y);
					if (!facingRight && !HeroNearby)
					{
						rid2.velocity = new Vector2(Direction * walkForce3 * Time.deltaTime * 50, rid2.velocity.y);
					}
					if (facingRight && !HeroNearby)
					{
						rid2.velocity = new Vector2(Direction * walkForce3 * Time.deltaTime * 50, rid2.velocity.y);
					}




				}
				break;




		}
		// The yaw is 0 degrees when facingRight and 180 otherwise.
		rotation.eulerAngles = new Vector3(0, facingRight ? 0 : 180, 0);
		transform.localRotation = new Quaternion(0, rotation.y, 0, rotation.w);
	}

	/// <summary>
	/// isRunning2 limits the drop to one roll. tt in 0..9 above 2 gives a drop 7 times in 10. tt2
	/// in 0..49 then picks the kind: 0–20 PU, 21–30 TT, four values each for bb, sb and pz, three
	/// for lt, and two each for ll and lz. readyToDestroy is set to 2 whether or not an item drops.
	/// </summary>
	public IEnumerator DropItemRoutine()
	{
		if (isRunning2)
			yield break;
		isRunning2 = true;

		int tt = Random.Range(0, 10);
		int tt2 = Random.Range(0, 50);
		if (tt > 2)
		{
			GameObject item = Instantiate(itemob,transform.position,transform.rotation);
			item.gameObject.GetComponent<DropItem>().boss = false;
			if(tt2 <= 20)
			item.gameObject.GetComponent<DropItem>().Kind = DropItem.PickupKind.PU;
			else if (tt2 <= 30 && tt2 > 20)
				item.gameObject.GetComponent<DropItem>().Kind = DropItem.PickupKind.TT;
			else if (tt2 <= 34 && tt2 > 30)
				item.gameObject.GetComponent<DropItem>().Kind = DropItem.PickupKind.bb;
			else if (tt2 <= 38 && tt2 > 34)
				item.gameObject.GetComponent<DropItem>().Kind = DropItem.PickupKind.sb;
			else if (tt2 <= 42 && tt2 > 38)
				item.gameObject.GetComponent<DropItem>().Kind = DropItem.PickupKind.pz;
			else if (tt2 <= 45 && tt2 > 42)
				item.gameObject.GetComponent<DropItem>().Kind = DropItem.PickupKind.lt;
			else if (tt2 == 47 || tt2 == 46)
				item.gameObject.GetComponent<DropItem>().Kind = DropItem.PickupKind.ll;
			else if (tt2 == 49 || tt2 == 48)
				item.gameObject.GetComponent<DropItem>().Kind = DropItem.PickupKind.lz;

		}
		readyToDestroy = 2;
	}
	/// <summary>
	/// Fires one guntama2 shot from gunpo with heroR copied from facingRight, then holds isRunning
	/// for 3 s, so there is at most one shot every 3 s.
	/// </summary>
	IEnumerator ShootSingle()
	{
		if (isRunning)
			yield break;
		isRunning = true;

		sund.PlayOneShot(ShotSound);
		GameObject shot2 = Instantiate(guntama2, gunpo.transform.position, transform.rotation);
		shot2.gameObject.GetComponent<EnemyBullet>().IsMinion = true;
		if (facingRight)
		{
			shot2.gameObject.GetComponent<EnemyBullet>().heroR = true;
		}
		else if (!facingRight)
		{
			shot2.gameObject.GetComponent<EnemyBullet>().heroR = false;
		}


		yield return new WaitForSeconds(3.0f);


		isRunning = false;
	}
	/// <summary>
	/// Two-shot volley: guntama2 at gunpo, then after 3 s a guntama shot 1 unit right and 1 unit up
	/// of gunpo, then another 3 s before isRunning clears. That gives one volley every 6 s,
	/// blocking ShootSingle too.
	/// </summary>
	IEnumerator ShootVolley()
	{

		if (isRunning)
			yield break;
		isRunning = true;

		sund.PlayOneShot(ShotSound2);
		GameObject shot2 = Instantiate(guntama2,gunpo.transform.position, transform.rotation);
		shot2.gameObject.GetComponent<EnemyBullet>().IsMinion = true;
		if (facingRight)
		{
			shot2.gameObject.GetComponent<EnemyBullet>().heroR = true;
		}
		else if (!facingRight)
		{
			shot2.gameObject.GetComponent<EnemyBullet>().heroR = false;
		}


		yield return new WaitForSeconds(3.0f);
		Vector3 aa = (new Vector3(gunpo.transform.position.x + 1.0f, gunpo.transform.position.y + 1.0f, gunpo.transform.position.z));
		GameObject shot = Instantiate(guntama,aa, transform.rotation);
		shot.gameObject.GetComponent<EnemyBullet>().IsMinion = true;
		if (facingRight)
		{
			shot.gameObject.GetComponent<EnemyBullet>().heroR = true;
		}
		else if (!facingRight)
		{
			shot.gameObject.GetComponent<EnemyBullet>().heroR = false;
		}
		yield return new WaitForSeconds(3.0f);

		isRunning = false;
	}
	/// <summary>
	/// Sets Health and LastHealth together so the new value does not count as a hit, then shows
	/// this kind's visual root. Example: Attack5 at stte 4 gets 15 and Attack3 at stte 3 gets 4.
	/// With None, nothing changes.
	/// </summary>
	void life()
	{
		switch (ATAC)
		{
			case AttackKind.Attack1:
				if (stte == 1 || stte == 2)
				{
					Health = 4;
					LastHealth = 4;

				}
				else if (stte == 3)
				{
					Health = 6;
					LastHealth = 6;
				}
				else if (stte == 4 || stte == 5)
				{
					Health = 8;
					LastHealth = 8;
				}
				Variant1Root.SetActive(true);
				break;

			case AttackKind.Attack2:
				if (stte == 1 || stte == 2)
				{
					Health = 5;
					LastHealth = 5;
				}
				else if (stte == 3)
				{
					Health = 8;
					LastHealth = 8;

				}
				else if (stte == 4 || stte == 5)
				{
					Health = 12;
					LastHealth = 12;
				}
				Variant2Root.SetActive(true);
				break;

			case AttackKind.Attack3:
				if (stte == 1 || stte == 2)
				{
					Health = 3;
					LastHealth = 3;
				}
				else if (stte == 3)
				{
					Health = 4;
					LastHealth = 4;
				}
				else if (stte == 4 || stte == 5)
				{
					Health = 5;
					LastHealth = 5;
				}
				Variant3Root.SetActive(true);
				break;

			case AttackKind.Attack4:
				if (stte == 1 || stte == 2)
				{
					Health = 5;
					LastHealth = 5;
				}
				else if (stte == 3)
				{
					Health = 8;
					LastHealth = 8;

				}
				else if (stte == 4 || stte == 5)
				{
					Health = 12;
					LastHealth = 12;
				}
				Variant4Root.SetActive(true);
				break;

			case AttackKind.Attack5:
				if (stte == 1 || stte == 2)
				{
					Health = 6;
					LastHealth = 6;
				}
				else if (stte == 3)
				{
					Health = 8;
					LastHealth = 8;

				}
				else if (stte == 4 || stte == 5)
				{
					Health = 15;
					LastHealth = 15;
				}
				Variant5Root.SetActive(true);
				break;


		}

	}





}
