/*
 * Unity behaviours for one game: an enemy that patrols and attacks, a player that moves and
 * shoots, a stage-select button, per-stage scene setup, random slot pickers with the blocks they
 * drop, and a heads-up display. The enemy (playh) and the player (playmy) each run a ground
 * linecast every frame; the enemy then steers a NavMeshAgent toward a destination that its AI
 * methods overwrite. The select button and the HUD both reach a scene object named "stet" through
 * GameObject.Find and read or write fields on its Stet component. sitaAA picks colours and active
 * objects from the StageController's stage and pushes spawnMode and bossPhase into eight sitaa
 * components; each sitaa then hides slots and flags sitaab blocks, which fall and are destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Each frame: a ground check, then the target position is cached, then AIFunction or walk writes
/// destination, the agent is sent there only when grounded, and finally the quadrant zone is
/// recomputed from the x/z position.
/// </summary>
public class playh : MonoBehaviour {
	public LayerMask ground;
	public GameObject target;
	private UnityEngine.AI.NavMeshAgent  agent;
	public bool grounded1;
	public WallZone itiwall;
	public PatrolPoint CurrentPatrolPoint;
	public zisin zibunzisin;
	/// <summary>
	/// destination is the one value handed to the agent; AIFunction, walk and PauseAtCorner all
	/// overwrite it, and Update only reads it.
	/// </summary>
	private Vector3 targetPos,destination,patrolPoint;
	/// <summary>
	/// Vector3.Angle returns 0 to 180 degrees, so a limit of 90 accepts any target in the
	/// half-space in front of transform.forward.
	/// </summary>
	private float angle = 90f;
	private float attackRange = 20f;
	private float sx,sz;
	/// <summary>
	/// Patrol state: 1 picks a corner, 2 walks to it, 3 waits in PauseAtCorner.
	/// </summary>
	private int walkStep = 1;
	void Start(){
	agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
		itiwall = WallZone.resborn;
		CurrentPatrolPoint = PatrolPoint.reszyun;
		zibunzisin = zisin.stop;
	}
	void Update(){
		// True when the 1.6-unit segment straight down along local -up hits a collider on the
		// ground layer.
		grounded1 = Physics.Linecast (transform.position, transform.position - transform.up * 1.6f,ground);//地面判定
		targetPos = target.transform.position;
		AIFunction ();
		if (grounded1 == true) {
			// While airborne the destination is still updated but not passed to the agent.
			agent.SetDestination (destination);
		}

		sx = this.transform.position.x;
		sz = this.transform.position.z;

		// Positions within 0.01 of either axis fall to resborn; e.g. x=-3, z=5 gives block1, but
		// x=0.005 with any z gives resborn.
		if (sx <= -0.01f && sz >= 0.01f) {
			itiwall = WallZone.block1;
		} else if(sx >= 0.01f && sz >= 0.01f){
			itiwall = WallZone.block2;
		} else if(sx <= -0.01f && sz <= -0.01f){
			itiwall = WallZone.block3;
		} else if(sx >= 0.01f && sz <= -0.01f){
			itiwall = WallZone.block4;
		} else {
			itiwall = WallZone.resborn;
		}
	}
	void AIFunction(){
		// Squared distance is compared with 20*20=400, so there is no square root; a target 15
		// units away (225) is in range if it also lies within the 90-degree cone.
		if (((transform.position - targetPos).sqrMagnitude <attackRange * attackRange) && (Vector3.Angle (targetPos - transform.position, transform.forward) <= angle))
		{
			// stopA leaves destination unchanged, so the agent keeps heading to its previous
			// destination; the state becomes attack only when the line to the target is clear.
			zibunzisin = zisin.stopA;//止まる
			// Only colliders on the ground layer block sight; an unobstructed line makes the
			// target itself the destination.
			if (!Physics.Linecast (transform.position, targetPos, ground)) {
				zibunzisin = zisin.attack;//攻撃
				destination = targetPos;
			}
		} else {
			// Patrolling resumes whenever the target is out of range or outside the cone, keeping
			// whatever walkStep was reached.
			walk ();
		}
	}

	void walk(){
		//目的地点をランダムに求める
		if (walkStep == 1) {
			// The integer Range excludes its upper bound, so the result is 1 to 4 and exactly one
			// corner case runs.
			switch(Random.Range(1,5)){
			case 1:
				// y is copied from the current position at pick time, so later height changes
				// still count in the 3D distance check.
				patrolPoint = new Vector3 (-10.5f,transform.position.y,10.5f);//四角１
				walkStep = 2;
				CurrentPatrolPoint = PatrolPoint.zyun1;
				break;
			case 2:
				patrolPoint = new Vector3 (10.5f,transform.position.y,10.5f);//四角２
				walkStep = 2;
				CurrentPatrolPoint = PatrolPoint.zyun2;
				break;
			case 3:
				patrolPoint = new Vector3 (-10.5f,transform.position.y,-10.5f);//四角３
				walkStep = 2;
				CurrentPatrolPoint = PatrolPoint.zyun3;
				break;
			case 4:
				patrolPoint = new Vector3 (10.5f,transform.position.y,-10.5f);//四角４
				walkStep = 2;
				CurrentPatrolPoint = PatrolPoint.zyun4;
				break;
			}
		} else if (walkStep == 2) {
			// Full 3D distance, including any y difference since the corner was picked.
			float hDistance = Vector3.Distance (patrolPoint, transform.position);

			zibunzisin = zisin.walk; //歩く

			destination = patrolPoint;
			// Within 0.1 units the corner counts as reached; setting walkStep to 3 first makes
			// walk do nothing while the pause runs.
			if (hDistance <= 0.1f) {
				walkStep = 3;
				StartCoroutine ("PauseAtCorner");//一秒待つ
			}
		}
	}

	IEnumerator PauseAtCorner() {
		zibunzisin = zisin.stop;//止まる

		// Using the current position as the destination holds the agent in place during the wait.
		destination = transform.position;

		yield return new WaitForSeconds (1f);
		// Patrolling restarts with a new random corner only if the state is still 3 after the
		// one-second wait.
		if (walkStep == 3) {
			walkStep = 1;
		}
	}

	public enum WallZone{ block1,block2,block3,block4,resborn}
	public enum zisin{ stop,walk,attack,stopA }//止まる　歩く 攻撃
	public enum PatrolPoint{ zyun1,zyun2,zyun3,zyun4,reszyun }

}

/// <summary>
/// Player controller: a CharacterController moves on the vertical axis, the horizontal axis turns
/// the body, and the Z key fires a projectile with a 0.5 second cooldown.
/// </summary>
public class playmy : MonoBehaviour
{

	public LayerMask ground;
	private bool firing,grounded1;
	private float v,b;
	private CharacterController cl;
	public GameObject gunpo,guntama;
	/// <summary>
	/// 1 means a shot may fire; Startshot sets it to 0 for the cooldown.
	/// </summary>
	private int gunReady = 1;

	public float walkForce = 3f;
	public float maxWalkSpeed = 3f;
	Vector3 moveDirection = Vector3.zero;
	float speed = 6f;

	void Start(){
		cl = GetComponent<CharacterController>();
	}

	void Update () {
		// Downward speed grows by 2 units/s each second of frames in the air; on ground
		// moveDirection is rebuilt with y=0, which clears it.
		moveDirection.y -= 2.0f*Time.deltaTime;
		grounded1 = Physics.Linecast (transform.position, transform.position - transform.up * 1.6f,ground);//地面判定


		if (grounded1 == true) {//地面なら
			Debug.Log ("ground");
			v = Input.GetAxis ("Vertical");
			b = Input.GetAxis ("Horizontal");	//移動キーを取得
			// Only forward/back is taken from input; the horizontal value b is used for turning
			// below.
			moveDirection = new Vector3 (0, 0, v);	//移動キーによって向きを決める。今回は自分から見た正面
			// Converts the local forward vector to world space so movement follows the current
			// facing.
			moveDirection = transform.TransformDirection (moveDirection);
			moveDirection *= speed;
		} else {
			Debug.Log ("NOground");
		}

		if (Input.GetKey (KeyCode.Z) && gunReady == 1) {
			firing = true;
			// The coroutine runs up to its first yield at once, so gunReady is already 0 before
			// Update continues and a held key fires once per 0.5 s.
			StartCoroutine ("Startshot");
		} else {
			firing = false;
		}

		// Ground speed is speed times walkForce, e.g. 6 * 3 = 18 units per second at full axis.
		cl.Move(moveDirection * walkForce * Time.deltaTime);
		// Turns b*speed degrees each frame, e.g. 6 degrees per frame at full right input.
		transform.Rotate (0, b * speed, 0);
	}
	IEnumerator Startshot() {
		if (firing == true && gunReady == 1) {
			gunReady = 0;
			Instantiate (guntama, gunpo.transform.position, gunpo.transform.rotation);
			yield return new WaitForSeconds (0.5f);
			gunReady = 1;
		}
	}
}

/// <summary>
/// Stage-select button: records the chosen stage on the "stet" object's Stet component and loads
/// the matching scene through FadeManager.
/// </summary>
public class serectseen : MonoBehaviour {
	public StageTarget stageChoice;
	private GameObject stet;

    public enum StageTarget{ s2,s3,s4,s5,b1,b2,b3,b4,b5 }

	void Start () {
	}
	void Update () {
		// Keeps searching each frame until an object named "stet" exists; Find returns null until
		// then.
		if (stet == null) {
			stet = GameObject.Find ("stet");
		}
	}

	/// <summary>
	/// Does nothing while stet is still null; every branch sets hpoff and stge2 before loading.
	/// </summary>
	public void ButtonPush() {
		if (stet != null) {	
			stet.gameObject.GetComponent<Stet> ().hpoff = true;
			if (stageChoice == StageTarget.s2) {
				Debug.Log ("s2");
				stet.gameObject.GetComponent<Stet> ().stge2 = Stet.StageId.Stage2;
				// Normal stages 2 to 5 all load "stt", while each boss choice loads its own scene.
				FadeManager.Instance.LoadLevel ("stt", 2);
			} else if (stageChoice == StageTarget.s3) {
				Debug.Log ("s3");
				stet.gameObject.GetComponent<Stet> ().stge2 = Stet.StageId.Stage3;
				FadeManager.Instance.LoadLevel ("stt", 2);
			} else if (stageChoice == StageTarget.s4) {
				Debug.Log ("s4");
				stet.gameObject.GetComponent<Stet> ().stge2 = Stet.StageId.Stage4;
				FadeManager.Instance.LoadLevel ("stt", 2);
			} else if (stageChoice == StageTarget.s5) {
				Debug.Log ("s5");
				stet.gameObject.GetComponent<Stet> ().stge2 = Stet.StageId.Stage5;
				FadeManager.Instance.LoadLevel ("stt", 2);
			} else if (stageChoice == StageTarget.b1) {
				Debug.Log ("b1");
				stet.gameObject.GetComponent<Stet> ().stge2 = Stet.StageId.Boss1;
				FadeManager.Instance.LoadLevel ("unreal", 2);
			} else if (stageChoice == StageTarget.b2) {
				Debug.Log ("b2");
				stet.gameObject.GetComponent<Stet> ().stge2 = Stet.StageId.Boss2;
				FadeManager.Instance.LoadLevel ("unreal2", 2);
			} else if (stageChoice == StageTarget.b3) {
				Debug.Log ("b3");
				stet.gameObject.GetComponent<Stet> ().stge2 = Stet.StageId.Boss3;
				FadeManager.Instance.LoadLevel ("unreal3", 2);
			} else if (stageChoice == StageTarget.b4) {
				Debug.Log ("b4");
				stet.gameObject.GetComponent<Stet> ().stge2 = Stet.StageId.Boss4;
				FadeManager.Instance.LoadLevel ("unreal4", 2);
			} else if (stageChoice == StageTarget.b5) {
				Debug.Log ("b5");
				stet.gameObject.GetComponent<Stet> ().stge2 = Stet.StageId.Boss5;
				FadeManager.Instance.LoadLevel ("unreal5", 2);
			}
		}
	}
}

/// <summary>
/// Stage setup: reads StageController's stage once, then sets colours, toggles objects, forwards
/// spawn settings to the signs, drops bombs by hero x position and plays the goal clip once.
/// </summary>
public class sitaAA : MonoBehaviour {

	public GameObject hero2,stage,tenten,rebornOne,rebornTwo,rebornThree,reru,reru2,reru3,reru4,bous,bous2,sign1,sign2,sign3,sign4,sign5,sign6,sign7,sign8,bombOne,bombTwo,
	bombThree;
	public Material haikei,bossMaterial,rebornMaterial;
	public StageKind stge;
	public bool rakabutu,gool;
	/// <summary>
	/// spawnMode and bossPhase are copied into every sign's sitaa; soundPlayed is a once-only flag
	/// for the goal clip.
	/// </summary>
	public int bossPhase,spawnMode,soundPlayed;
	private AudioSource sund;
	public AudioClip goalClip;

	public enum StageKind{ nu,s1,s2,s3,s4,s5}

	void Start () {
		hero2 = GameObject.Find ("hero");
		sund = GetComponent<AudioSource> ();
		// loop is never reset, so the goal clip also loops once it replaces the current clip.
		sund.loop = true;
		bombOne.SetActive (false);
		bombTwo.SetActive (false);
		bombThree.SetActive (false);
		ApplyStage();
	}
	void Update () {
		// stge starts at nu, its first enum value, so ApplyStage is retried each frame until
		// StageController reports one of Stage1 to Stage5.
		if (stge == StageKind.nu) {
			ApplyStage ();
		}

		float a = hero2.gameObject.transform.position.x;

		// Thresholds are checked each frame; e.g. hero x = 350 activates bombOne and bombTwo but
		// not bombThree.
		if (rakabutu == true) {
			if (a >= 140f) {
				bombOne.SetActive (true);
			}
			if (a >= 340f) {
				bombTwo.SetActive (true);
			}
			if (a >= 540f) {
				bombThree.SetActive (true);
			}
		}
		if (gool == true) {
			// The clip is set and played only on the first frame gool is true.
			if (soundPlayed == 0) {
				sund.clip = goalClip;
				sund.Play ();
				soundPlayed = 1;
			}
		
		}
	}
	void ApplyStage() {
		if (stage.gameObject.GetComponent<StageController>().stge == StageController.StageKind.Stage1) {
			stge = StageKind.s1;
			spawnMode = 1;
			// haikei and bossMaterial are Material references, so changing their colour affects
			// every renderer that shares them.
			bossMaterial.color = Color.cyan;
			rakabutu = false;
			haikei.color = new Color (0.27f, 0.4f, 0.53f);
			tenten.SetActive (false);
			rebornOne.SetActive (false);
			rebornTwo.SetActive (false);
			reru.SetActive (true);
			reru3.SetActive (true);
			reru2.SetActive (false);
			reru4.SetActive (false);
			bous2.SetActive (false);
			bous.SetActive (true);
			ApplyToSigns();
		} else if (stage.gameObject.GetComponent<StageController>().stge == StageController.StageKind.Stage2) {
			stge = StageKind.s2;
			spawnMode = 1;
			bossMaterial.color = Color.green;
			rakabutu = false;
			haikei.color = Color.cyan;
			tenten.SetActive (true);
			rebornOne.SetActive (true);
			rebornTwo.SetActive (false);
			reru.SetActive (true);
			reru3.SetActive (true);
			reru2.SetActive (false);
			reru4.SetActive (false);
			bous2.SetActive (true);
			bous.SetActive (false);
			ApplyToSigns();
		} else if (stage.gameObject.GetComponent<StageController>().stge == StageController.StageKind.Stage3) {
			stge = StageKind.s3;
			spawnMode = 2;
			// bossPhase is assigned only for stages 3 to 5; stages 1 and 2 forward whatever value
			// it already holds.
			bossPhase = 1;
			bossMaterial.color = Color.yellow;
			rakabutu = false;
			haikei.color = Color.blue;
			tenten.SetActive (true);
			rebornOne.SetActive (true);
			rebornTwo.SetActive (true);
			reru.SetActive (true);
			reru3.SetActive (true);
			reru2.SetActive (false);
			reru4.SetActive (false);
			bous2.SetActive (false);
			bous.SetActive (true);
			ApplyToSigns();
		} else if (stage.gameObject.GetComponent<StageController>().stge == StageController.StageKind.Stage4) {
			stge = StageKind.s4;
			spawnMode = 1;
			bossPhase = 2;
			bossMaterial.color = Color.red;
			rakabutu = true;
			haikei.color = Color.green;
			tenten.SetActive (true);
			rebornOne.SetActive (true);
			rebornTwo.SetActive (true);
			reru.SetActive (true);
			reru3.SetActive (true);
			reru2.SetActive (false);
			reru4.SetActive (false);
			bous2.SetActive (true);
			bous.SetActive (true);
			ApplyToSigns();
		} else if (stage.gameObject.GetComponent<StageController>().stge == StageController.StageKind.Stage5) {
			stge = StageKind.s5;
			spawnMode = 2;
			bossPhase = 1;
			bossMaterial.color = Color.cyan;
			rakabutu = true;
			haikei.color = Color.red;
			tenten.SetActive (true);
			rebornOne.SetActive (true);
			rebornTwo.SetActive (true);
			reru.SetActive (true);
			reru3.SetActive (true);
			reru2.SetActive (true);
			reru4.SetActive (true);
			bous2.SetActive (true);
			bous.SetActive (true);
			ApplyToSigns();
		} 
	}
	/// <summary>
	/// Must run after spawnMode and bossPhase are set, because each sitaa reads these values in its
	/// own Update.
	/// </summary>
	void ApplyToSigns() {
		sign1.gameObject.GetComponent<sitaa> ().spawnMode = spawnMode;
		sign1.gameObject.GetComponent<sitaa> ().bossMode = bossPhase;
		sign2.gameObject.GetComponent<sitaa> ().spawnMode = spawnMode;
		sign2.gameObject.GetComponent<sitaa> ().bossMode = bossPhase;
		sign3.gameObject.GetComponent<sitaa> ().spawnMode = spawnMode;
		sign3.gameObject.GetComponent<sitaa> ().bossMode = bossPhase;
		sign4.gameObject.GetComponent<sitaa> ().spawnMode = spawnMode;
		sign4.gameObject.GetComponent<sitaa> ().bossMode = bossPhase;
		sign5.gameObject.GetComponent<sitaa> ().spawnMode = spawnMode;
		sign5.gameObject.GetComponent<sitaa> ().bossMode = bossPhase;
		sign6.gameObject.GetComponent<sitaa> ().spawnMode = spawnMode;
		sign6.gameObject.GetComponent<sitaa> ().bossMode = bossPhase;
		sign7.gameObject.GetComponent<sitaa> ().spawnMode = spawnMode;
		sign7.gameObject.GetComponent<sitaa> ().bossMode = bossPhase;
		sign8.gameObject.GetComponent<sitaa> ().spawnMode = spawnMode;
		sign8.gameObject.GetComponent<sitaa> ().bossMode = bossPhase;
	}
}

/// <summary>
/// Picks random slot indices 0 to 4: bop and bop2 choose slots to deactivate, and bop3 and bop4
/// choose slots whose sitaab is flagged to fall.
/// </summary>
public class sitaa : MonoBehaviour {
	public GameObject Slot0,Slot1,Slot2,Slot3,Slot4;
	public int spawnMode,bossMode;
	private int bop,bop2,bop3,bop4;

	void Start () {
		// Integer Range(0,5) yields 0 to 4, one value per slot.
		bop = Random.Range (0, 5);
		bop2 = Random.Range (0, 5);
		bop3 = Random.Range (0, 5);
		bop4 = Random.Range (0, 5);
	}
	void Update () {
		// At most one index is redrawn per frame, in priority order; e.g. bop=2, bop2=2 redraws
		// bop2 first, and bop3 is checked only on a later frame once bop differs from bop2.
		RerollDuplicates ();
		// Slots are only ever deactivated here, so a slot hidden for a bop2 value drawn before a
		// reroll stays hidden.
		if (spawnMode == 1) {
			if (bop == 0) {
				Slot0.SetActive (false);
			} else if (bop == 1) {
				Slot1.SetActive (false);
			} else if (bop == 2) {
				Slot2.SetActive (false);
			} else if (bop == 3) {
				Slot3.SetActive (false);
			} else if (bop == 4) {
				Slot4.SetActive (false);
			}
		} else if (spawnMode == 2) {
			if (bop == 0 || bop2 == 0) {
				Slot0.SetActive (false);
			}
			if (bop == 1 || bop2 == 1) {
				Slot1.SetActive (false);
			}
			if (bop == 2 || bop2 == 2) {
				Slot2.SetActive (false);
			}
			if (bop == 3 || bop2 == 3) {
				Slot3.SetActive (false);
			}
			if (bop == 4 || bop2 == 4) {
				Slot4.SetActive (false);
			}
		}
			
		// sitaon is only ever set to true, so flags set while bop3 or bop4 held an earlier value
		// remain.
		if (bossMode == 1) {
			if (bop3 == 0) {
				Slot0.gameObject.GetComponent<sitaab>().sitaon=true;
			} else if (bop3 == 1) {
				Slot1.gameObject.GetComponent<sitaab>().sitaon=true;
			} else if (bop3 == 2) {
				Slot2.gameObject.GetComponent<sitaab>().sitaon=true;
			} else if (bop3 == 3) {
				Slot3.gameObject.GetComponent<sitaab>().sitaon=true;
			} else if (bop3 == 4) {
				Slot4.gameObject.GetComponent<sitaab>().sitaon=true;
			}
		} else if (bossMode == 2) {
			if (bop3 == 0 || bop4 == 0) {
				Slot0.gameObject.GetComponent<sitaab>().sitaon=true;
			}
			if (bop3 == 1 || bop4 == 1) {
				Slot1.gameObject.GetComponent<sitaab>().sitaon=true;
			}
			if (bop3 == 2 || bop4 == 2) {
				Slot2.gameObject.GetComponent<sitaab>().sitaon=true;
			}
			if (bop3 == 3 || bop4 == 3) {
				Slot3.gameObject.GetComponent<sitaab>().sitaon=true;
			}
			if (bop3 == 4 || bop4 == 4) {
				Slot4.gameObject.GetComponent<sitaab>().sitaon=true;
			}
		}
	}
	/// <summary>
	/// Once no branch fires, bop, bop2, bop3 and bop4 are all distinct.
	/// </summary>
	void RerollDuplicates() {
		if (bop == bop2) {
			bop2 = Random.Range (0,5);
		} else if (bop == bop3 || bop2 == bop3) {
			bop3 = Random.Range (0,5);
		} else if (bop == bop4 || bop2 == bop4 || bop3 == bop4) {
			bop4 = Random.Range (0,5);
		}
	}
}

/// <summary>
/// Block that stays fixed until flagged and touching the helo layer, then falls under gravity and
/// is destroyed 5 seconds later.
/// </summary>
public class sitaab : MonoBehaviour {
	public bool sitaon,IsOnLayer;
	private Rigidbody2D rid2;
	public LayerMask helo;
	void Start () {
		rid2 = GetComponent<Rigidbody2D> ();
		// Static with zero gravity keeps the block in place until Update releases it.
		rid2.bodyType = RigidbodyType2D.Static;
		rid2.gravityScale = 0;
	}
	void Update () {
		// The Collider2D result converts to true when any collider on the helo layer lies within
		// 0.1 units of the centre.
		IsOnLayer=Physics2D.OverlapCircle(transform.position, 0.1f, helo);
		if (sitaon==true&&IsOnLayer==true) {
			rid2.bodyType = RigidbodyType2D.Dynamic;
			rid2.gravityScale = 1;
			// Started again on every frame the condition holds; the first run to finish destroys
			// the object, and coroutines stop with it.
			StartCoroutine ("Expire");
			
		}
	}
	IEnumerator Expire(){
		
		yield return new WaitForSeconds (5);
		Destroy (this.gameObject);
	}
}

/// <summary>
/// HUD: polls Hero and Stet each frame for ammo, HP, lives, score, stage and weapon, shows panels
/// from their flags, and spins three rings.
/// </summary>
public class StageHud : MonoBehaviour
{

	public Text tama,HpText,StageText,LifeText,ScoreText,hit,StageLabel,KiText;
	public Image tami;
	public GameObject hero,bbut,scoa,deathPanel,clea;
	public GameObject ring1,ring2,ring3;
	public WeaponKind buki;
	public Sprite plainIcon,bbIcon,bzIcon,fbIcon,llIcon,ltIcon,lzIcon,pzIcon,sbIcon;
	private int ss,tt,hh,kk,kisco,bossNumber;
	private float be,be2,be3,clA;
	private string stageName;
	private Quaternion rotation = Quaternion.identity;
	private Quaternion rotation2 = Quaternion.identity;
	private Quaternion rotation3 = Quaternion.identity;
	private GameObject stet;
	private bool isRunning,isRunning2,onbust,gameCleared;

	void Start ()
	{
		bbut.SetActive (false);
		scoa.SetActive (false);
		deathPanel.SetActive (false);
		clea.SetActive (false);
	}

	void Update ()
	{
		// Looked up again each frame; every use of Stet below is guarded by a null check.
		stet = GameObject.Find ("stet");
		tt = hero.gameObject.GetComponent<Hero> ().bukitama;
		hh = hero.gameObject.GetComponent<Hero> ().HP;
		kk = hero.gameObject.GetComponent<Hero> ().Lives;
		// hit shows score minus lives*1000; e.g. score 5200 with 3 lives shows HIT : 2200.
		kisco = kk * 1000;
		onbust = hero.gameObject.GetComponent<Hero> ().opap;
		if (stet != null) {
			ss = stet.gameObject.GetComponent<Stet> ().Score;
		}
		if (gameCleared == true) {
			clea.SetActive (true);
		}
		// Panels are only activated here and never hidden again by this Update.
		if (onbust == true) {
			bbut.SetActive (true);
		}
		if (stet != null && stet.gameObject.GetComponent<Stet> ().Gover == true) {
			deathPanel.SetActive (true);
		}
		if (stet != null && stet.gameObject.GetComponent<Stet> ().scoo == true) {
			scoa.SetActive (true);
			// ScoreAnimation only sets isRunning2, so calls after the first exit at once.
			StartCoroutine ("ScoreAnimation");//スコア画面
		}


		// isRunning makes later starts exit while one run waits, so ring angles step at most once
		// per 0.01 s wait.
		StartCoroutine ("TurnRings");
		rotation.eulerAngles = new Vector3 (0, 0, be);
		rotation2.eulerAngles = new Vector3 (0, 0, be2);
		rotation3.eulerAngles = new Vector3 (0, 0, be3);
		// For a rotation only about Z, the x and y quaternion components are zero, so keeping z
		// and w gives the same rotation.
		ring1.gameObject.GetComponent<RectTransform> ().localRotation = new Quaternion (0, 0, rotation.z, rotation.w);
		ring2.gameObject.GetComponent<RectTransform> ().localRotation = new Quaternion (0, 0, rotation2.z, rotation2.w);
		ring3.gameObject.GetComponent<RectTransform> ().localRotation = new Quaternion (0, 0, rotation3.z, rotation3.w);

		// With no stet, stageName and bossNumber keep their values from earlier frames.
		if (stet == null) {
		} else if (stet.gameObject.GetComponent<Stet> ().stge2 == Stet.StageId.Stage1) {
			stageName = "1";
		} else if (stet.gameObject.GetComponent<Stet> ().stge2 == Stet.StageId.Stage2) {
			stageName = "2";
		} else if (stet.gameObject.GetComponent<Stet> ().stge2 == Stet.StageId.Stage3) {
			stageName = "3";
		} else if (stet.gameObject.GetComponent<Stet> ().stge2 == Stet.StageId.Stage4) {
			stageName = "4";
		} else if (stet.gameObject.GetComponent<Stet> ().stge2 == Stet.StageId.Stage5) {
			stageName = "5";
		} else if (stet.gameObject.GetComponent<Stet> ().stge2 == Stet.StageId.Boss1) {
			stageName = "BOSS 1";
			bossNumber = 1;
		} else if (stet.gameObject.GetComponent<Stet> ().stge2 == Stet.StageId.Boss2) {
			stageName = "BOSS 2";
			bossNumber = 2;
		} else if (stet.gameObject.GetComponent<Stet> ().stge2 == Stet.StageId.Boss3) {
			stageName = "BOSS 3";
			bossNumber = 3;
		} else if (stet.gameObject.GetComponent<Stet> ().stge2 == Stet.StageId.Boss4) {
			stageName = "BOSS 4";
			bossNumber = 4;
		} else if (stet.gameObject.GetComponent<Stet> ().stge2 == Stet.StageId.Boss5) {
			stageName = "BOSS 5";
			bossNumber = 5;
		}

		// buki is refreshed only at the end of Update, so the ammo text uses the weapon read on
		// the previous frame.
		if (buki == WeaponKind.HUTU) {
			tama.text = " : ∞";
		} else if (buki != WeaponKind.HUTU) {
			tama.text = " : " + tt;
		}

		HpText.text = "HP : " + hh;
		KiText.text = string.Empty + kk;
		StageText.text = "STAGE " + stageName + " / SCORE : " + ss;
		StageLabel.text = "STAGE " + bossNumber;
		hit.text = "HIT : " + (ss - kisco);
		LifeText.text = "LIFE : " + kk;
		ScoreText.text = "SCORE : " + ss;
		StageLabel.color = new Color (1f, 1f, 1f, 1f);
		hit.color = new Color (0f, 1f, 0f, 1f);
		LifeText.color = new Color (1f, 0f, 0f, 1f);
		ScoreText.color = new Color (0f, 1f, 1f, 1f);
		// Maps Hero's weapon type to the local WeaponKind and its icon sprite.
		if (hero.gameObject.GetComponent<Hero> ().buki == Hero.WeaponType.HUTU) {
			buki = WeaponKind.HUTU;
			tami.sprite = plainIcon;
		} else if (hero.gameObject.GetComponent<Hero> ().buki == Hero.WeaponType.Bubble) {
			buki = WeaponKind.bb;
			tami.sprite = bbIcon;
		} else if (hero.gameObject.GetComponent<Hero> ().buki == Hero.WeaponType.Bazooka) {
			buki = WeaponKind.bz;
			tami.sprite = bzIcon;
		} else if (hero.gameObject.GetComponent<Hero> ().buki == Hero.WeaponType.Fireball) {
			buki = WeaponKind.fb;
			tami.sprite = fbIcon;
		} else if (hero.gameObject.GetComponent<Hero> ().buki == Hero.WeaponType.LongLaser) {
			buki = WeaponKind.ll;
			tami.sprite = llIcon;
		} else if (hero.gameObject.GetComponent<Hero> ().buki == Hero.WeaponType.Lance) {
			buki = WeaponKind.lt;
			tami.sprite = ltIcon;
		} else if (hero.gameObject.GetComponent<Hero> ().buki == Hero.WeaponType.Lazer) {
			buki = WeaponKind.lz;
			tami.sprite = lzIcon;
		} else if (hero.gameObject.GetComponent<Hero> ().buki == Hero.WeaponType.Plasma) {
			buki = WeaponKind.pz;
			tami.sprite = pzIcon;
		} else if (hero.gameObject.GetComponent<Hero> ().buki == Hero.WeaponType.Spread) {
			buki = WeaponKind.sb;
			tami.sprite = sbIcon;
		}
	}
	IEnumerator TurnRings() {
		if (isRunning)
			yield break;
		isRunning = true;
		yield return new WaitForSeconds (0.01f);

		// Per step: ring 1 gains 0.1 degrees, ring 2 loses 0.5, ring 3 gains 1, and each wraps to
		// 0 at plus or minus 360.
		if (be >= 360) {
			be = 0;
		} else if (be < 360) {
			be = be + 0.1f;
		}
		if (be2 <= -360) {
			be2 = 0;
		} else if (be2 > -360) {
			be2 = be2 - 0.5f;
		}
		if (be3 >= 360) {
			be3 = 0;
		} else if (be3 < 360) {
			be3 = be3 + 1f;
		}
		// Alpha rises 0.01 per step while at most 1, so the bust panel fades in over about 100
		// steps.
		if (onbust == true && clA <= 1f) {
			clA = clA + 0.01f;
			bbut.gameObject.GetComponent<Image> ().color = new Color (1f, 1f, 1f, clA);
		}

		isRunning = false;
	}
	IEnumerator ScoreAnimation() {
		if (isRunning2) {
			yield break;
		}
		isRunning2 = true;
	}
	/// <summary>
	/// Only sets the Stet replay flag; nothing happens when stet is null.
	/// </summary>
	public void reeply() {
		if (stet != null) {
			stet.gameObject.GetComponent<Stet> ().replay = true;
		}
	}
	/// <summary>
	/// Also marks the game cleared when the current stage is Boss5, so the next Update shows the
	/// clear panel.
	/// </summary>
	public void scoas() {
		if (stet != null) {
			stet.gameObject.GetComponent<Stet> ().sconex = true;
			if (stet.gameObject.GetComponent<Stet> ().stge2 == Stet.StageId.Boss5) {
				gameCleared = true;
			}
		}
	}
	/// <summary>
	/// Sets the Stet sconex2 flag when stet exists.
	/// </summary>
	public void scoas2() {
		if (stet != null) {
			stet.gameObject.GetComponent<Stet> ().sconex2 = true;
		}
	}

	public enum WeaponKind{HUTU,bb,bz,fb,ll,lt,lz,pz,sb}//持っている武器
}
