/*
 * Runs a 2D player character: each frame Update reads ground, wall and kill-zone contacts, then
 * runs the landing intro, the scripted opening, input for moving, jumping and firing, and the
 * damage and death handling, while FixedUpdate turns the result into facing, jump and horizontal
 * velocity on the Rigidbody2D. Firing goes through coroutines started by name that spawn
 * projectile prefabs, configure their components, and hold gunReady or weaponReady at 0 until a
 * cooldown ends, so a held key fires once per cooldown. Special weapons spend bukitama per shot
 * unless bossclea is set, and an empty count reverts the weapon to HUTU. Death plays a run of
 * blasts counted in dedo, then LoseLife either respawns at vect or sets dedon2. Shared flags such
 * as introActive, heroOP, opap, opap2 and flagY pass control between Update, FixedUpdate and the
 * coroutines.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class Hero : MonoBehaviour {
	
	/// <summary>
	/// Clamped to 100 at the start of each Update; 0 or below sends Update into the death path.
	/// </summary>
	public int HP = 100;
	/// <summary>
	/// Decremented once per death in LoseLife; reaching 0 sets dedon2 instead of respawning.
	/// </summary>
	public int Lives = 5;
	/// <summary>
	/// Horizontal speed is Horizontal * walkForce * 100 * Time.deltaTime; with full input, 5 and a
	/// 0.02 fixed step this gives 10 units per second.
	/// </summary>
	public float walkForce = 5f;
	/// <summary>
	/// Jump speed is flyForce * 50 * Time.deltaTime; with 10 and a 0.02 fixed step the hero leaves
	/// the ground at 10 units per second.
	/// </summary>
	public float flyForce = 10f;
	public float maxWalkSpeed = 3f;
	
	/// <summary>
	/// Layers hit by the short downward linecast that sets grounded1, the flag used for jumping,
	/// landing and walk animation.
	/// </summary>
	public LayerMask ground;
	/// <summary>
	/// Layers tested by the 0.6-radius overlap circle that sets grounded, used only to detect being
	/// stuck against something in the air.
	/// </summary>
	public  LayerMask wall;
	
	/// <summary>
	/// Layers hit by the same downward linecast as ground; touching them sets HP to 0.
	/// </summary>
	public LayerMask dsit;
	
	/// <summary>
	/// Every shot and helper effect spawns at this object's position and, except the lazer pellets,
	/// with its rotation.
	/// </summary>
	public GameObject gunpo;
	/// <summary>
	/// Hidden in Start and shown once opap2 is set, after which FixedUpdate moves it upward every
	/// physics step.
	/// </summary>
	public GameObject bunnsin;
	public GameObject hontai;
	public GameObject hontai2;

	public GameObject Background;
	
	/// <summary>
	/// Its heroC component's OPEND flag must be true before the opening coroutine starts.
	/// </summary>
	public GameObject herocame;
	public GameObject Bster;
	
	/// <summary>
	/// Prefab for most shots; guntama2 is used only by ShootBubble and guntama3 only by the eight
	/// lazer pellets.
	/// </summary>
	public GameObject guntama;
	public GameObject guntama2;
	public GameObject guntama3;
	
	/// <summary>
	/// Spawned at RespawnPoint two seconds into LoseLife, with its bosoef attack kind set to
	/// Player.
	/// </summary>
	public GameObject deadob;
	public GameObject RespawnPoint;
	
	/// <summary>
	/// Spawned at a random offset by both DamageBlast and DeathBlast.
	/// </summary>
	public GameObject ExploadObj;

	/// <summary>
	/// Active only while the hero walks on ground; hidden when standing still or airborne.
	/// </summary>
	public GameObject wrokEF;
	
	/// <summary>
	/// Each weapon shows one of these: HUTU 6, Bubble 2, LongLaser 5, Lance 0, Lazer 3, Plasma 4,
	/// Spread 1; Bazooka and Fireball show none.
	/// </summary>
	public GameObject Weapon0;
	public GameObject Weapon1;
	public GameObject Weapon2;
	public GameObject Weapon3;
	public GameObject Weapon4;
	public GameObject Weapon5;
	public GameObject Weapon6;
	
	/// <summary>
	/// Spawned beside most shots with its PelletProjectile kind set to match the weapon;
	/// ShootBubble does not spawn it.
	/// </summary>
	public GameObject HelperPrefab;
	
	public GameObject BusterSpawnA;
	public GameObject BusterSpawnB;
	
	/// <summary>
	/// Position the hero is moved to when LoseLife respawns it.
	/// </summary>
	public Vector3 vect;
	
	Animator anim;
	Animator anim2;
	Rigidbody2D rid2;
	
	/// <summary>
	/// Set in Update when the button is pressed and consumed in the next FixedUpdate, since button
	/// presses are read per frame but velocity is applied per physics step.
	/// </summary>
	bool jump = false;
	/// <summary>
	/// Marks that the hero has been airborne; the first grounded frame afterwards calls jpstop,
	/// which clears it.
	/// </summary>
	bool jpani = false;
	
	/// <summary>
	/// Keeps DamageBlast to one running copy even though Update starts it every frame.
	/// </summary>
	bool isRunning = false;
	
	/// <summary>
	/// Shots left for the current special weapon; HUTU forces it to 1 every frame.
	/// </summary>
	public int bukitama = 1;
	/// <summary>
	/// Cooldown latch for ShootPlain: 0 from the shot until its 0.5 s wait ends.
	/// </summary>
	int gunReady = 1;
	/// <summary>
	/// Cooldown latch shared by every special-weapon coroutine, so switching weapons does not skip
	/// a cooldown.
	/// </summary>
	int weaponReady = 1;
	
	
	
	bool grounded = false;
	bool grounded1 = false;
	
	bool mi = false;
	
	/// <summary>
	/// Ensures the death sound, animation and LoseLife start only once per death; cleared on every
	/// frame the alive path runs.
	/// </summary>
	bool dedon = false;
	
	bool audwrk = false;
	
	public enum zigen{hero3D, hero2D};
	public zigen Hzigen;
	
	/// <summary>
	/// Read from the input axis during play, raised by the opening script when opap is set, and
	/// zeroed while stunned, stuck or dead; FixedUpdate turns it into facing and speed.
	/// </summary>
	public float Horizontal;
	public float velocityX;
	/// <summary>
	/// Goes from 0 to 1 once opap2 is seen, which both stops that branch repeating and starts
	/// moving bunnsin in FixedUpdate.
	/// </summary>
	public float flagY;
	
	public bool pra = false;
	
	/// <summary>
	/// Set by OPen outside boss stages; Update then adds 0.1 to Horizontal each frame until it
	/// passes 4.
	/// </summary>
	public bool opap = false;
	public bool opap2 = false;
	
	/// <summary>
	/// When set, every spawned shot gets MuteSound.
	/// </summary>
	public bool stgeon;
	
	public bool dedon2 = false;
	public bool reply = false;
	/// <summary>
	/// True from two seconds after death until the respawn in LoseLife.
	/// </summary>
	public bool dedcoll = false;
	
	/// <summary>
	/// Selects the boss variant of the opening: Horizontal zeroed, busters set to useAlt, and opap2
	/// rather than opap.
	/// </summary>
	public bool bossST = false;
	public bool bossgoll = false;
	
	/// <summary>
	/// While true, gravity is off and bossIntro is latched to 1, so a later landing intro ends
	/// through EndBossIntro.
	/// </summary>
	public bool bossstOP;
	
	/// <summary>
	/// Counts death blasts; blasts keep starting while it is 5 or less, so six blasts about 0.3 s
	/// apart play before the death animation.
	/// </summary>
	int dedo = 0;
	/// <summary>
	/// Counts damage blasts; new ones start while it is 3 or less, giving at most four per hit, and
	/// it resets when damge clears.
	/// </summary>
	int dem = 0;
	
	/// <summary>
	/// Latch so the opening coroutine starts only once.
	/// </summary>
	int openingStarted = 0;
	
	bool onKillZone = false;
	
	public enum WeaponType {HUTU, Bubble,Bazooka,Fireball,LongLaser,Lance,Lazer,Plasma,Spread};
	
	public WeaponType buki;
	
	bool bub = false;
	
	public bool isShooting = false;
	
	public bool RLon = false;
	
	public bool stopfly=false;
	
	public bool facingRight;
	
	public bool damge;
	
	/// <summary>
	/// While true, movement, input and FixedUpdate physics are skipped and Update only runs the
	/// fall-and-land intro.
	/// </summary>
	public bool introActive = true;//trueにスタート
	
	/// <summary>
	/// Intro progress: 0 until the first airborne frame, 1 while falling with the loop playing, 2
	/// after the landing starts the ending coroutine.
	/// </summary>
	int introStep;
	
	/// <summary>
	/// Set to 1 at the end of LoseLife and cleared on each alive frame.
	/// </summary>
	int lifeLost = 0;
	
	/// <summary>
	/// Edge latch so a kill-zone contact sets HP to 0 once, re-armed only after leaving the zone.
	/// </summary>
	int killZoneHit = 0;
	
	/// <summary>
	/// While true, player input and weapons are skipped; the opening drives Horizontal instead.
	/// </summary>
	public bool heroOP;
	
	/// <summary>
	/// Enables extra fire keys X, C, V, B, N and M, and stops shots from spending bukitama.
	/// </summary>
	public bool bossclea = false;
	
	int bossIntro;
	
	/// <summary>
	/// True from a shot until its cooldown ends.
	/// </summary>
	public bool firing = false;
	
	public AudioSource sound01;
	/// <summary>
	/// Looping source used during the intro fall.
	/// </summary>
	public AudioSource sund2;
	/// <summary>
	/// Plays only the Spread weapon's sound, separate from the one-shot source.
	/// </summary>
	public AudioSource sund3;
	
	AudioSource sund;
	public AudioClip[] sounds;
	//SE
	//0ジャンプにんげん
	//1レーザー
	//2レモン
	//3おとしづめ1
	//4おとしづめ2
	//5チャージレーザー
	//6ラウンド
	//7ロケットニンゲン
	//8ハンマー投げ
	//9スクリュー
	
	
	//10プレイヤー＿死亡
	//11目玉に移動3
	//12着地
	//13小爆発
	//14大爆発
	//15敵に変形6,一度入ると反応なし。
	// Use this for initialization
	
	
	
	
	void Start () {
		
		// Stays hidden until the opap2 branch of Update shows it.
		bunnsin.SetActive(false);
		
		anim = hontai.gameObject.GetComponent<Animator>();
		anim2 = hontai2.gameObject.GetComponent<Animator>();
		
		sund = GetComponent<AudioSource>();
		
		// Loaded as a loop here; the intro swaps in its own clip when the hero first leaves the
		// ground.
		sund2.clip = sounds[11];
		sund2.loop = true;
		
		buki = WeaponType.HUTU;
		
		// Forces the intro on regardless of the inspector value.
		introActive = true;
		
		if(Hzigen == zigen.hero3D)
		{
			rid2 = GetComponent<Rigidbody2D>();
		}
		
		
		else if(Hzigen == zigen.hero2D)
		{
			rid2 = GetComponent<Rigidbody2D>();
		}
		
		
	}
	
	// Update is called once per frame
	
	
	
	
	void Update () {
		
		// Ray of 0.7 units along the hero's local down; one ray tests ground layers, the next line
		// the kill-zone layers.
		grounded1 = Physics2D.Linecast(transform.position, transform.position - transform.up * 0.7f, ground);
		onKillZone = Physics2D.Linecast (transform.position, transform.position - transform.up * 0.7f, dsit);
		
		grounded = Physics2D.OverlapCircle(transform.position, 0.6f, wall);
		
		if(HP > 100)
		{
			HP = 100;
		}
		
		// Gravity is rewritten every frame from bossstOP, so other code setting gravityScale is
		// overridden the next frame.
		if(bossstOP)
		{
			rid2.gravityScale = 0f ;
			bossIntro = 1;
		}
		if(!bossstOP)
		{
			rid2.gravityScale = 1f ;
		}
		
		
		// HP is set to 0 only on the first frame of contact; leaving the zone re-arms it.
		if(onKillZone && killZoneHit == 0)
		{
			HP = 0;
			killZoneHit = 1;
		}
		else if(!onKillZone && killZoneHit == 1)
		{
			killZoneHit = 0;
		}
		
		if(introActive && grounded1)
		{
			
			// Reached only after an airborne frame moved introStep to 1, so the hero must fall
			// before landing ends the intro; the step then becomes 2 so the ending starts once.
			if(introStep == 1)
			{
				if(bossIntro == 1)
				{
					StartCoroutine("EndBossIntro");
				}
				else if(bossIntro == 0)
				{
					StartCoroutine("EndIntro");
				}
				sund2.clip = sounds[12];
				sund2.Stop ();
				sund.PlayOneShot(sounds[14]);
				introStep = 2;
			}			
		}
		else if(introActive && !grounded1)
		{
			// Falling part of the intro: the jump pose holds and, on the first airborne frame, the
			// fall loop starts.
			anim.SetBool("jp",true);
			if(introStep == 0)
			{
				sund2.clip = sounds[15];
				sund2.Play ();
				introStep = 1;
			}
			
		}
		
		// Normal play; the death branch below is an else of this test, so it also runs during the
		// intro.
		if(!introActive && HP > 0)
		{
			
			if(heroOP && herocame.gameObject.GetComponent<heroC>().OPEND && openingStarted ==0)
			{
				if(bossST)
				{
					Horizontal = 0f;
				}
				StartCoroutine("OPen");
				openingStarted = 1;
				
			}
			
			if(opap && Horizontal <=4f)
			{
				Horizontal = Horizontal+0.1f;
			}
			// One-shot boss transition: sets bossgoll, reveals bunnsin, and flagY 1 stops repeats
			// and starts its upward movement.
			if(opap2 && flagY == 0f)
			{
				bossgoll= true;
				bunnsin.SetActive(true);
				flagY = 1f;
			}
			
			
			if(!heroOP)
			{
				if(!stopfly && !damge)
				{
					Horizontal = Input.GetAxis("Horizontal");
				}
				else
				{
					Horizontal=0f;
				}
				
				
				// Clears death bookkeeping on each alive frame so the next death runs its full
				// sequence.
				if(HP > 0 || heroOP == false)
				{
					lifeLost = 0;
					dedo = 0;
					dedon = false;
					// Jumps need a ground contact and no stuck state; the flag is applied and
					// cleared in FixedUpdate.
					if(Input.GetButtonDown("Jump") && grounded1 && (!stopfly))
					{
						sund.PlayOneShot(sounds[0]);
						jump = true;
					}
					
					// Default gun: refills bukitama to 1 so it never counts as empty and keeps
					// only Weapon6 visible.
					if(buki == WeaponType.HUTU)
					{
						bukitama = 1;
						Weapon0.SetActive(false);
						Weapon1.SetActive(false);
						Weapon2.SetActive(false);
						Weapon3.SetActive(false);
						Weapon4.SetActive(false);
						Weapon5.SetActive(false);
						Weapon6.SetActive(true);
						// GetKey stays true while held, so the gunReady latch is what spaces shots
						// 0.5 s apart.
						if(Input.GetKey(KeyCode.Z) && gunReady == 1)
						{
							firing = true;
							sund.PlayOneShot(sounds[1]);
							isShooting = true;
							// StartCoroutine runs the coroutine up to its first yield at once, so
							// gunReady is already 0 before the next frame checks it.
							StartCoroutine("ShootPlain");	
						}
						else
						{
							isShooting = false;
						}
					}
					
					if(buki != WeaponType.HUTU)
					{
						
						// Each branch shows its weapon model, plays its sound and starts its
						// coroutine, gated by the weaponReady latch; Bazooka instead uses
						// ShootPlain and gunReady.
						if(bukitama > 0)
						{
							if(buki == WeaponType.Bubble)
							{
								Weapon0.SetActive(false);
								Weapon1.SetActive(false);
								Weapon2.SetActive(true);
								Weapon3.SetActive(false);
								Weapon4.SetActive(false);
								Weapon5.SetActive(false);
								Weapon6.SetActive(false);
								if(Input.GetKey(KeyCode.Z) && weaponReady == 1)
								{
									firing = true;
									sund.PlayOneShot(sounds[2]);
									isShooting = true;
									StartCoroutine("ShootBubble");	
								}
								else
								{
									isShooting = false;
								}
							}
							
							else if(buki == WeaponType.Bazooka)
							{
								Weapon0.SetActive(false);
								Weapon1.SetActive(false);
								Weapon2.SetActive(false);
								Weapon3.SetActive(false);
								Weapon4.SetActive(false);
								Weapon5.SetActive(false);
								Weapon6.SetActive(false);
								if(Input.GetKey(KeyCode.Z) && gunReady == 1)
								{
									firing = true;
									sund.PlayOneShot(sounds[3]);
									isShooting = true;
									StartCoroutine("ShootPlain");	
								}
								else
								{
									isShooting = false;
								}
							}
							else if(buki == WeaponType.Fireball)
							{
								Weapon0.SetActive(false);
								Weapon1.SetActive(false);
								Weapon2.SetActive(false);
								Weapon3.SetActive(false);
								Weapon4.SetActive(false);
								Weapon5.SetActive(false);
								Weapon6.SetActive(false);
								if(Input.GetKey(KeyCode.Z) && weaponReady == 1)
								{
									firing = true;
									sund.PlayOneShot(sounds[4]);
									isShooting = true;
									StartCoroutine("ShootFireball");	
								}
								else
								{
									isShooting = false;
								}
							}
							else if(buki == WeaponType.LongLaser)
							{
								Weapon0.SetActive(false);
								Weapon1.SetActive(false);
								Weapon2.SetActive(false);
								Weapon3.SetActive(false);
								Weapon4.SetActive(false);
								Weapon5.SetActive(true);
								Weapon6.SetActive(false);
								if(Input.GetKey(KeyCode.Z) && weaponReady == 1)
								{
									firing = true;
									sund.PlayOneShot(sounds[5]);
									isShooting = true;
									StartCoroutine("ShootLongLaser");	
								}
								else
								{
									isShooting = false;
								}
							}
							else if(buki == WeaponType.Lance)
							{
								Weapon0.SetActive(true);
								Weapon1.SetActive(false);
								Weapon2.SetActive(false);
								Weapon3.SetActive(false);
								Weapon4.SetActive(false);
								Weapon5.SetActive(false);
								Weapon6.SetActive(false);
								if(Input.GetKey(KeyCode.Z) && weaponReady == 1)
								{
									firing = true;
									sund.PlayOneShot(sounds[6]);
									isShooting = true;
									StartCoroutine("ShootLance");	
								}
								else
								{
									isShooting = false;
								}
							}
							else if(buki == WeaponType.Lazer)
							{
								Weapon0.SetActive(false);
								Weapon1.SetActive(false);
								Weapon2.SetActive(false);
								Weapon3.SetActive(true);
								Weapon4.SetActive(false);
								Weapon5.SetActive(false);
								Weapon6.SetActive(false);
								if(Input.GetKey(KeyCode.Z) && weaponReady == 1)
								{
									firing = true;
									sund.PlayOneShot(sounds[7]);
									isShooting = true;
									StartCoroutine("ShootLazer");	
								}
								else
								{
									isShooting = false;
								}
							}
							
							else if(buki == WeaponType.Plasma)
							{
								Weapon0.SetActive(false);
								Weapon1.SetActive(false);
								Weapon2.SetActive(false);
								Weapon3.SetActive(false);
								Weapon4.SetActive(true);
								Weapon5.SetActive(false);
								Weapon6.SetActive(false);
								if(Input.GetKey(KeyCode.Z) && weaponReady == 1)
								{
									firing = true;
									sund.PlayOneShot(sounds[8]);
									isShooting = true;
									StartCoroutine("ShootPlasma");	
								}
								else
								{
									isShooting = false;
								}
							}
							else if(buki == WeaponType.Spread)
							{
								Weapon0.SetActive(false);
								Weapon1.SetActive(true);
								Weapon2.SetActive(false);
								Weapon3.SetActive(false);
								Weapon4.SetActive(false);
								Weapon5.SetActive(false);
								Weapon6.SetActive(false);
								if(Input.GetKey(KeyCode.Z) && weaponReady == 1)
								{
									firing = true;
									// Spread plays through sund3 rather than the main one-shot
									// source.
									sund3.PlayOneShot(sounds[9]);
									isShooting = true;
									StartCoroutine("ShootSpread");	
								}
								else
								{
									isShooting = false;
								}
							}
						}
						
						
						else if(bukitama <= 0)
						{
							buki = WeaponType.HUTU;
						}
					}
				}
				
				else if(heroOP == true)
				{
					Weapon0.SetActive(false);
					Weapon1.SetActive(false);
					Weapon2.SetActive(false);
					Weapon3.SetActive(false);
					Weapon4.SetActive(false);
					Weapon5.SetActive(false);
					Weapon6.SetActive(false);
				}
				
				// Each key starts its coroutine, which checks isShooting immediately, so the later
				// else branches resetting isShooting do not cancel a shot already started.
				if(bossclea)
				{
					if(Input.GetKey(KeyCode.X) && weaponReady == 1)
					{
						isShooting = true;
						StartCoroutine("ShootBubble");	
					}
					else
					{
						isShooting = false;
					}
					
					if(Input.GetKey(KeyCode.C) && weaponReady == 1)
					{
						isShooting = true;
						StartCoroutine("ShootLazer");	
					}
					else
					{
						isShooting = false;
					}
					
					if(Input.GetKey(KeyCode.V) && gunReady == 1)
					{
						isShooting = true;
						StartCoroutine("ShootPlasma");	
					}
					else
					{
						isShooting = false;
					}
					
					if(Input.GetKey(KeyCode.B) && weaponReady == 1)
					{
						isShooting = true;
						StartCoroutine("ShootSpread");	
					}
					else
					{
						isShooting = false;
					}
					
					if(Input.GetKey(KeyCode.N) && weaponReady == 1)
					{
						isShooting = true;
						StartCoroutine("ShootLance");	
					}
					else
					{
						isShooting = false;
					}
					
					if(Input.GetKey(KeyCode.M) && weaponReady == 1)
					{
						isShooting = true;
						StartCoroutine("ShootLongLaser");	
					}
					else
					{
						isShooting = false;
					}
					
					
				}
				
			}
			// Landing clears the stuck state that blocks input and jumping.
			if(grounded1)
			{
				stopfly = false;
			}
			
			velocityX= rid2.velocity.x;
			
			// Airborne, touching a wall layer and with no horizontal speed counts as stuck; input
			// is ignored until the next landing.
			if(velocityX == 0 && !grounded1 && grounded)
			{
				stopfly = true;
			}
			
			
			// Runs every frame while damge is set; the isRunning guard and dem limit keep blasts
			// 0.2 s apart and at most four per hit.
			if(damge && HP > 0)
			{
				if(dem <= 3)
				{
					StartCoroutine("DamageBlast");
				}
				StartCoroutine("DamageStun");
			}
			
			else if(damge == false)
			{
				dem = 0;
			}
			
			
			if(grounded1 == false)
			{
				jpani = true;
				wrokEF.SetActive(false);
			}
			
			// First grounded frame after being airborne resets the jump animation through jpstop.
			if(jpani && grounded1 == true)
			{
				jpstop();
				
			}
		}
		
		else if(HP <= 0)
		{
			Horizontal = 0f;
			
			// Started every frame, but the bub guard allows one blast every 0.3 s; each raises
			// dedo.
			if(dedo <= 5)
			{
				StartCoroutine("DeathBlast");
			}
			
			else if(dedo > 5 && dedon == false)
			{
				sund.PlayOneShot(sounds[10]);
				PlayDeathAnim();
				dedon = true;
				
				// Lives is checked before LoseLife decrements it, so a hero with 1 life still runs
				// LoseLife, which then sets dedon2.
				if(Lives > 0 && lifeLost == 0)
				{
					StartCoroutine("LoseLife");
				}
			}
			
		}
		
		if(Horizontal == 0f && grounded1 && audwrk == true)
		{
			audwrk = false;
		}
		else if(Horizontal != 0f && grounded1 && audwrk == false)
		{
			audwrk = true;
		}
	}
	
	
	void FixedUpdate()
	{
		// No physics control during the intro, so gravity alone moves the hero.
		if(!introActive)
		{
			
			if(HP > 0)
			{
				// Facing changes only when input points the other way; zero input keeps the
				// current facing.
				if(Horizontal > 0 && !facingRight || Horizontal<0 && facingRight)
				{
					
					facingRight = Horizontal > 0;
					// (0,1,0,0) is a 180 degree turn about Y and (0,0,0,1) is no rotation, so the
					// sprite mirrors when facing left.
					transform.localRotation = new Quaternion (0, facingRight ? 0f : 1f, 0, facingRight ? 1f : 0f);
				}
			}
			
			if(jump && HP > 0)
			{
				// Replaces the whole velocity; the x part is rewritten a few lines below in the
				// same step.
				rid2.velocity = new Vector2(0, flyForce*50 * Time.deltaTime);
				PlayJumpAnim();
				jump = false;
			}
			
			if(HP > 0)
			{
				if(Horizontal == 0f && grounded1)
				{
					
					
					wrokEF.SetActive(false);
					UpdateMoveAnim();
					
				}
				else if(Horizontal != 0f && grounded1)
				{
					wrokEF.SetActive(true);
					PlayWalkAnim();
				}
				
			}
			
			
			// Horizontal speed is fully replaced each step from Horizontal, so the hero keeps no
			// sideways momentum; both facing branches below compute the same value.
			rid2.velocity = new Vector2(0, rid2.velocity.y);
			
			if(!facingRight)
			{
				rid2.velocity = new Vector2(Horizontal * walkForce*100* Time.deltaTime, rid2.velocity.y);
			}
			
			if(facingRight)
			{
				rid2.velocity = new Vector2(Horizontal * walkForce*100* Time.deltaTime, rid2.velocity.y);
			}
		}
		
		if(flagY == 1)
		{
			// Moves bunnsin along the hero's up direction at 20 units per second once flagY is 1.
			bunnsin.gameObject.transform.position += transform.up  * 20 * Time.deltaTime;
		}
	}
	
	
	public void PlayJumpAnim()
	{
		
		anim.SetBool("jp",true);
	}
	
	/// <summary>
	/// Sets walk from whether Horizontal is nonzero and jump from whether grounded1 is false.
	/// </summary>
	public void  UpdateMoveAnim()
	{
		
		if(Horizontal == 0f)
		{
			anim.SetBool("wk",false);	
		}
		else if(Horizontal != 0f)
		{
			anim.SetBool("wk",true);
		}
		
		
		if(grounded1)
		{
			anim.SetBool("jp",false);	
		}
		else if(grounded1 == false)
		{
			anim.SetBool("jp",true);
		}
		
		
	}
	
	public void PlayWalkAnim()
	{
		// Walk is not switched on until a landing has cleared jpani.
		if(jpani == false)
		{
			anim.SetBool("wk",true);	
		}
	}
	
	
	/// <summary>
	/// Clears the walk, jump and damage bools before forcing the death state from time 0, so
	/// transitions driven by those bools do not pull the animator out of it.
	/// </summary>
	public void PlayDeathAnim()
	{
		anim.SetBool("wk",false);
		anim.SetBool("jp",false);
		anim.SetBool("dm",false);
		
		anim.Play("di",0,0f);
	}
	
	
	/// <summary>
	/// Zeroes Horizontal and shows the hit pose for 1 s, then clears damge so Update stops starting
	/// blasts and stuns.
	/// </summary>
	IEnumerator DamageStun()
	{
		Horizontal=0f;
		anim.SetBool("dm",true);
		yield return new WaitForSeconds(1f);
		anim.SetBool("dm",false);
		damge = false;
	}
	
	/// <summary>
	/// Timeline after the death animation: at 2 s the death object spawns and dedcoll is set, at 5
	/// s a life is removed and the hero respawns at vect with HP 100, or dedon2 is set when none
	/// remain.
	/// </summary>
	IEnumerator LoseLife()
	{
		yield return new WaitForSeconds(2f);
		
		dedcoll = true;
		
		GameObject dob = Instantiate(deadob, RespawnPoint.transform.position,  transform.rotation);
		dob.gameObject.GetComponent<bosoef>().ATAC = bosoef.AttackKind.Player;
		
		yield return new WaitForSeconds(3f);
		
		Lives--;
		if(Lives > 0)
		{
			transform.position = new Vector3(vect.x,vect.y,vect.z);
			anim.Play("sty",0,0f);
			HP = 100;
			dedcoll = false;
			
		}
		else if(Lives <= 0)
		{
			dedon2 = true;
			
		}
		
		lifeLost = 1;
	}
	
	/// <summary>
	/// Landing while moving also turns walk on and plays the landing sound; landing while still
	/// only clears the jump pose.
	/// </summary>
	public void jpstop()
	{
		if(Horizontal == 0f)
		{
			anim.SetBool("jp",false);	
		}
		else if(Horizontal != 0f)
		{
			anim.SetBool("jp",false);
			anim.SetBool("wk",true);
			
			sund.PlayOneShot(sounds[12]);
		}
		
		jpani = false;
	}
	
	IEnumerator ShootPlain()
	{
		// Checked again because the coroutine can be started by name from several branches; HUTU
		// and Bazooka both use it and it does not spend bukitama.
		if(isShooting && gunReady == 1)
		{
			gunReady = 0;
			anim.Play("Action",0,0f);
			GameObject shot =  Instantiate(guntama, gunpo.transform.position,  gunpo.transform.rotation);
			GameObject yka =  Instantiate(HelperPrefab, gunpo.transform.position, gunpo.transform.rotation);
			yka.gameObject.GetComponent<PelletProjectile>().buki = PelletProjectile.PelletKind.HUTU;
			shot.gameObject.GetComponent<EnemyBullet>().IsMinion = false;
			shot.gameObject.GetComponent<EnemyBullet>().tamaS = EnemyBullet.BulletType.Blast;
			shot.gameObject.GetComponent<EnemyBullet>().DebugId = 1;
			
			if(stgeon)
			{
				shot.gameObject.GetComponent<EnemyBullet>().MuteSound = true;
			}
			
			// heroR passes the firing direction to the shot and helper scripts.
			if(facingRight)
			{
				shot.gameObject.GetComponent<EnemyBullet>().heroR = true;
				yka.gameObject.GetComponent<PelletProjectile>().heroR = true;
			}
			else if(!facingRight)
			{
				shot.gameObject.GetComponent<EnemyBullet>().heroR = false;
				yka.gameObject.GetComponent<PelletProjectile>().heroR = false;
			}
			
			
			
			yield return new WaitForSeconds(0.5f);
			anim.Play("sty",0,0f);
			firing = false;
			gunReady = 1;
		}
	}
	
	IEnumerator ShootBubble()
	{
		// Bubble spawns only the guntama2 shot, sets no bullet type and has the longest common
		// cooldown of 1 s.
		if(isShooting && weaponReady == 1)
		{
			weaponReady = 0;
			anim.Play("Action",0,0f);
			GameObject shot2 =  Instantiate(guntama2, gunpo.transform.position, gunpo.transform.rotation);
			
			shot2.gameObject.GetComponent<EnemyBullet>().IsMinion = false;
			shot2.gameObject.GetComponent<EnemyBullet>().DebugId = 1;
			if(stgeon)
			{
				shot2.gameObject.GetComponent<EnemyBullet>().MuteSound = true;
			}
			
			if(facingRight)
			{
				shot2.gameObject.GetComponent<EnemyBullet>().heroR = true;
			}
			else if(!facingRight)
			{
				shot2.gameObject.GetComponent<EnemyBullet>().heroR = false;
			}
			
			
			if(bossclea == false)
			{
				bukitama--;
			}
			
			
			
			
			yield return new WaitForSeconds(1f);
			anim.Play("sty",0,0f);
			firing = false;
			weaponReady = 1;
		}
	}
	
	IEnumerator ShootLazer()
	{
		if(isShooting && weaponReady == 1)
		{
			weaponReady = 0;
			anim.Play("Action",0,0f);
			// One shot spends eight pellets, each rotated randomly within 25 degrees either way
			// about Z, while their helpers keep gunpo's rotation; bukitama drops once per volley.
			for(int a = 1; a <= 8; a++)
			{
				
				Quaternion targetRotation = Quaternion.Euler(0, 0, Random.Range(-25f, 25f));
				
				GameObject shot3 =  Instantiate(guntama3, gunpo.transform.position, targetRotation);
				GameObject yka =  Instantiate(HelperPrefab, gunpo.transform.position, gunpo.transform.rotation);
				yka.gameObject.GetComponent<PelletProjectile>().buki = PelletProjectile.PelletKind.Lazer;
				shot3.gameObject.GetComponent<EnemyBullet>().IsMinion = false;
				shot3.gameObject.GetComponent<EnemyBullet>().DebugId = 1;
				if(stgeon)
				{
					shot3.gameObject.GetComponent<EnemyBullet>().MuteSound = true;
				}
				if(facingRight)
				{
					yka.gameObject.GetComponent<PelletProjectile>().heroR = true;
					shot3.gameObject.GetComponent<EnemyBullet>().heroR = true;
				}
				else if(!facingRight)
				{
					yka.gameObject.GetComponent<PelletProjectile>().heroR = false;
					shot3.gameObject.GetComponent<EnemyBullet>().heroR = false;
				}
			}
			
			
			
			
			if(bossclea == false)
			{
				bukitama--;
			}
			
			
			yield return new WaitForSeconds(0.5f);
			anim.Play("sty",0,0f);
			firing = false;
			weaponReady = 1;
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// Pillar-type shot with a Pulse helper and a 1 s cooldown.
	/// </summary>
	IEnumerator ShootPlasma()
	{
		if(isShooting && weaponReady == 1)
		{
			weaponReady = 0;
			anim.Play("Action",0,0f);
			GameObject shot =  Instantiate(guntama, gunpo.transform.position,  gunpo.transform.rotation);
			GameObject yka =  Instantiate(HelperPrefab, gunpo.transform.position, gunpo.transform.rotation);
			yka.gameObject.GetComponent<PelletProjectile>().buki = PelletProjectile.PelletKind.Pulse;
			shot.gameObject.GetComponent<EnemyBullet>().IsMinion = false;
			shot.gameObject.GetComponent<EnemyBullet>().tamaS = EnemyBullet.BulletType.Pillar;
			shot.gameObject.GetComponent<EnemyBullet>().DebugId = 1;
			if(stgeon)
			{
				shot.gameObject.GetComponent<EnemyBullet>().MuteSound = true;
			}
			
			if(facingRight)
			{
				shot.gameObject.GetComponent<EnemyBullet>().heroR = true;
				yka.gameObject.GetComponent<PelletProjectile>().heroR = true;
				
			}
			else if(!facingRight)
			{
				shot.gameObject.GetComponent<EnemyBullet>().heroR = false;
				yka.gameObject.GetComponent<PelletProjectile>().heroR =false;
			}
			if(bossclea == false)
			{
				bukitama--;
			}
			
			
			yield return new WaitForSeconds(1f);
			anim.Play("sty",0,0f);
			firing = false;
			weaponReady = 1;
		}
	}
	
	/// <summary>
	/// Shuriken-type shot with a Sabre helper and a 0.5 s cooldown.
	/// </summary>
	IEnumerator ShootSpread()
	{
		if(isShooting && weaponReady == 1)
		{
			weaponReady = 0;
			anim.Play("Action",0,0f);
			GameObject shot2 =  Instantiate(guntama, gunpo.transform.position,  gunpo.transform.rotation);
			GameObject yka =  Instantiate(HelperPrefab, gunpo.transform.position, gunpo.transform.rotation);
			yka.gameObject.GetComponent<PelletProjectile>().buki = PelletProjectile.PelletKind.Sabre;
			shot2.gameObject.GetComponent<EnemyBullet>().IsMinion = false;
			shot2.gameObject.GetComponent<EnemyBullet>().tamaS = EnemyBullet.BulletType.Shuriken;
			shot2.gameObject.GetComponent<EnemyBullet>().DebugId = 1;
			if(stgeon)
			{
				shot2.gameObject.GetComponent<EnemyBullet>().MuteSound = true;
			}
			if(facingRight)
			{
				shot2.gameObject.GetComponent<EnemyBullet>().heroR = true;
				yka.gameObject.GetComponent<PelletProjectile>().heroR = true;
			}
			else if(!facingRight)
			{
				shot2.gameObject.GetComponent<EnemyBullet>().heroR = false;
				yka.gameObject.GetComponent<PelletProjectile>().heroR = false;
			}
			if(bossclea == false)
			{
				bukitama--;
			}
			
			yield return new WaitForSeconds(0.5f);
			anim.Play("sty",0,0f);
			firing = false;
			weaponReady = 1;
		}
	}
	
	/// <summary>
	/// Lance-type shot with a 0.7 s cooldown.
	/// </summary>
	IEnumerator ShootLance()
	{
		if(isShooting && weaponReady == 1)
		{
			weaponReady = 0;
			anim.Play("Action",0,0f);
			GameObject shot2 =  Instantiate(guntama, gunpo.transform.position, gunpo.transform.rotation);
			GameObject yka =  Instantiate(HelperPrefab, gunpo.transform.position, gunpo.transform.rotation);
			yka.gameObject.GetComponent<PelletProjectile>().buki = PelletProjectile.PelletKind.Lance;
			shot2.gameObject.GetComponent<EnemyBullet>().IsMinion = false;
			shot2.gameObject.GetComponent<EnemyBullet>().tamaS = EnemyBullet.BulletType.Lance;
			shot2.gameObject.GetComponent<EnemyBullet>().DebugId = 1;
			if(stgeon)
			{
				shot2.gameObject.GetComponent<EnemyBullet>().MuteSound = true;
			}
			if(facingRight)
			{
				shot2.gameObject.GetComponent<EnemyBullet>().heroR = true;
				yka.gameObject.GetComponent<PelletProjectile>().heroR = true;
			}
			else if(!facingRight)
			{
				shot2.gameObject.GetComponent<EnemyBullet>().heroR = false;
				yka.gameObject.GetComponent<PelletProjectile>().heroR = false;
			}
			if(bossclea == false)
			{
				bukitama--;
			}
			
			yield return new WaitForSeconds(0.7f);
			anim.Play("sty",0,0f);
			firing = false;
			weaponReady = 1;
		}
	}
	
	/// <summary>
	/// Laser-type shot with a Lightning helper and the longest cooldown, 2 s.
	/// </summary>
	IEnumerator ShootLongLaser()
	{
		if(isShooting && weaponReady == 1)
		{
			weaponReady = 0;
			anim.Play("Action",0,0f);
			GameObject shot3 =  Instantiate(guntama, gunpo.transform.position, gunpo.transform.rotation);
			GameObject yka =  Instantiate(HelperPrefab, gunpo.transform.position, gunpo.transform.rotation);
			yka.gameObject.GetComponent<PelletProjectile>().buki = PelletProjectile.PelletKind.Lightning;
			shot3.gameObject.GetComponent<EnemyBullet>().IsMinion = false;
			shot3.gameObject.GetComponent<EnemyBullet>().tamaS = EnemyBullet.BulletType.Laser;
			shot3.gameObject.GetComponent<EnemyBullet>().DebugId = 1;
			
			if(stgeon)
			{
				shot3.gameObject.GetComponent<EnemyBullet>().MuteSound = true;
			}
			
			if(facingRight)
			{
				shot3.gameObject.GetComponent<EnemyBullet>().heroR = true;
				yka.gameObject.GetComponent<PelletProjectile>().heroR = true;
			}
			else if(!facingRight)
			{
				shot3.gameObject.GetComponent<EnemyBullet>().heroR = false;
				yka.gameObject.GetComponent<PelletProjectile>().heroR = false;
			}
			if(bossclea == false)
			{
				bukitama--;
			}
			
			yield return new WaitForSeconds(2f);
			anim.Play("sty",0,0f);
			firing = false;
			weaponReady = 1;
		}
	}
	
	/// <summary>
	/// Fireball-type shot with a 0.5 s cooldown.
	/// </summary>
	IEnumerator ShootFireball()
	{
		if(isShooting && weaponReady == 1)
		{
			weaponReady = 0;
			anim.Play("Action",0,0f);
			GameObject shot =  Instantiate(guntama, gunpo.transform.position,  gunpo.transform.rotation);
			GameObject yka =  Instantiate(HelperPrefab, gunpo.transform.position, gunpo.transform.rotation);
			yka.gameObject.GetComponent<PelletProjectile>().buki = PelletProjectile.PelletKind.Fireball;
			shot.gameObject.GetComponent<EnemyBullet>().IsMinion = false;
			shot.gameObject.GetComponent<EnemyBullet>().tamaS = EnemyBullet.BulletType.Fireball;
			shot.gameObject.GetComponent<EnemyBullet>().DebugId = 1;
			if(stgeon)
			{
				shot.gameObject.GetComponent<EnemyBullet>().MuteSound = true;
			}
			
			if(facingRight)
			{
				shot.gameObject.GetComponent<EnemyBullet>().heroR = true;
				yka.gameObject.GetComponent<PelletProjectile>().heroR = true;
			}
			else if(!facingRight)
			{
				shot.gameObject.GetComponent<EnemyBullet>().heroR = false;
				yka.gameObject.GetComponent<PelletProjectile>().heroR = false;
			}
			if(bossclea == false)
			{
				bukitama--;
			}
			
			yield return new WaitForSeconds(0.5f);
			anim.Play("sty",0,0f);
			firing = false;
			weaponReady = 1;
		}
	}
	
	
	
	/// <summary>
	/// Opening timeline: hero animation at 0 s, second animator and sound at 2 s, two busters
	/// tracking the spawn points at 3.5 s, then at 3.8 s either the boss flags or opap, which lets
	/// Update walk the hero in.
	/// </summary>
	IEnumerator OPen()
	{
		
		anim.Play("WWOP",0,0f);
		
		yield return new WaitForSeconds(2f);
		
		anim2.Play("PP",0,0f);
		sound01.PlayOneShot (sound01.clip);
		
		yield return new WaitForSeconds(1.5f);
		
		GameObject buu =  Instantiate(Bster, BusterSpawnA.gameObject.transform.position, gunpo.transform.rotation);
		GameObject buu2 =  Instantiate(Bster, BusterSpawnB.gameObject.transform.position, gunpo.transform.rotation);
		
		buu.gameObject.GetComponent<buster>().TrackedObject = BusterSpawnA;
		buu2.gameObject.GetComponent<buster>().TrackedObject = BusterSpawnB;
		
		if(bossST)
		{
			buu.gameObject.GetComponent<buster>().useAlt = true;
			buu2.gameObject.GetComponent<buster>().useAlt = true;
		}
		
		
		yield return new WaitForSeconds(0.3f);
		// With bossST set but no Background, neither opap2 nor opap is set and the opening ends
		// without a follow-up.
		if(bossST && Background != null)
		{
			Background.gameObject.GetComponent<busbot>().bosuon = true;
			opap2 = true;
		}
		else if(!bossST)
		{
			opap = true;
		}
	}
	
	IEnumerator DamageBlast()
	{
		
		if(isRunning)
		{
			yield break;
		}
		isRunning = true;
		// Random offset of up to 1 unit either side and up to 1 unit above the hero.
		float rx = Random.Range(-1F,1F);
		float rf = Random.Range(0F,1F);
		
		Vector3 bf = new Vector3(transform.position.x + rx,transform.position.y + rf, transform.position.z);
		
		Instantiate(ExploadObj,bf,Quaternion.identity);
		
		dem++;
		sund.PlayOneShot(sounds[13]);
		yield return new WaitForSeconds(0.2f);
		isRunning = false;
	}
	
	
	/// <summary>
	/// Same pattern as DamageBlast with a 0.3 s spacing and the large explosion sound; dedo drives
	/// when Update moves on to the death animation.
	/// </summary>
	IEnumerator DeathBlast()
	{
		if(bub)
		{
			yield break;
		}
		bub = true;
		float rx = Random.Range(-1F,1F);
		float rf = Random.Range(0F,1F);
		
		Vector3 bf = new Vector3(transform.position.x + rx,transform.position.y + rf, transform.position.z);
		
		Instantiate(ExploadObj,bf,Quaternion.identity);
		
		dedo++;
		sund.PlayOneShot(sounds[14]);
		yield return new WaitForSeconds(0.3f);
		bub = false;
	}
	
	
	
	
	/// <summary>
	/// Control returns to the player 2 s after landing; the idle animation follows 2 s later.
	/// </summary>
	IEnumerator EndIntro()
	{
		anim.Play("jumpOP",0,0f);
		
		yield return new WaitForSeconds(2f);
		introActive = false;
		
		yield return new WaitForSeconds(2f);
		anim.Play("sty",0,0f);
	}
	
	
	/// <summary>
	/// Boss variant waits 4 s and restores control and the idle animation together.
	/// </summary>
	IEnumerator EndBossIntro()
	{
		anim.Play("jumpOP",0,0f);
		
		yield return new WaitForSeconds(4f);
		introActive = false;
		anim.Play("sty",0,0f);
	}
	
}
