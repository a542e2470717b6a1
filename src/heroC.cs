/*
 * Places a camera relative to one of two player objects each frame and switches among a main
 * camera, a sub camera, a chase camera and a boss camera. Update reads BossEnemy flags to choose
 * the active camera, then builds the position from a player position plus OffsetX/Y/Z and heroz,
 * or holds it at a captured point. Coroutines started by name run the intro sweep and a chain of
 * opening shots. IntroSweep, SubCameraShot, PhaseTwoDelay and SecondOpening share the isRunning
 * guard, so only one runs at a time, and they report progress back to Update through the ins
 * counter.
 */
using UnityEngine;
using System.Collections;
public class heroC : MonoBehaviour
{
	public GameObject player;
	public GameObject player2;
	public GameObject BossObject;
	public Vector3 offset;
	public Vector3 offset2;
	public Vector3 offset3;
	public bool FollowSecondPlayer;
	/// <summary>
	/// Scratch value for turning Euler angles into a quaternion; only its x and w are copied, which
	/// is enough for a tilt about the X axis alone.
	/// </summary>
	private Quaternion rotation = Quaternion.identity;
	public bool startOP = true;
	public bool bosc;
	public float OffsetX;
	public float OffsetY;
	public float OffsetZ;
	public float TiltStepY;
	public float TiltAngle;
	public Animator anim;
	private Camera cam;
	public bool OpeningPending;
	public bool OPEND;
	public bool PhaseTwoStarted;
	public bool PhaseThreeStarted;
	public bool PositionFrozen;
	/// <summary>
	/// Latch so offset3 is captured only the first frame PositionFrozen is seen.
	/// </summary>
	private int ins2;
	public bool SecondOpeningPending;
	/// <summary>
	/// Step counter shared with the coroutines: 10 means the opening animation was played, and
	/// SubCameraShot later sets 1, 3 or 5 for Update to turn into 2, 4 or 6.
	/// </summary>
	private int ins;
	private int pop;
	private int iin;
	public bool isRunning;
	public bool isRunning2;
	public bool ForceOffsetX;
	public bool bostage;
	public Camera sabcame;
	public Camera ChaseCamera;
	public Camera BossCamera;
	public Animator hcani;
	public float heroz;

	void Start ()
	{
		// cam must be fetched before UseMainCamera, which enables it.
		cam = GetComponent<Camera>();
		UseMainCamera ();
	}

	void Update ()
	{
		if (BossObject != null && ChaseCamera != null && BossCamera != null) {
			// Until bosspostart, OpeningDone picks the chase camera over the boss camera.
			if(BossObject.gameObject.GetComponent<BossEnemy> ().bosspostart==false){
				if (BossObject.gameObject.GetComponent<BossEnemy> ().OpeningDone) {
					cam.enabled = false;
					sabcame.enabled = false;
					ChaseCamera.enabled = true;
					BossCamera.enabled = false;
					// Started every frame; the isRunning2 guard makes the repeats return at once.
					StartCoroutine ("PlayHeroCameraAnim");
				} else if (BossObject.gameObject.GetComponent<BossEnemy> ().OpeningDone == false) {
					cam.enabled = false;
					sabcame.enabled = false;
					ChaseCamera.enabled = false;
					BossCamera.enabled = true;
				}
			}else if (BossObject.gameObject.GetComponent<BossEnemy> ().bosspostart==true){
				// iin makes the return to the main camera happen once, not every frame.
				if(iin==0){
					UseMainCamera ();
					iin=1;
				}
			}
		} 
		// offset and offset2 hold the players' raw positions; the offsets are added below.
		offset = player.gameObject.transform.position;
		offset2 = player2.gameObject.transform.position;
		if (ForceOffsetX) {
			OffsetX = 6f;
		}
		// With player2 at (1,2,3), OffsetX 6, OffsetY 3, OffsetZ 0 and heroz -15, the camera goes
		// to (7,5,-12).
		if (FollowSecondPlayer && PositionFrozen == false) {
			transform.position = new Vector3 (offset2.x + OffsetX, offset2.y + OffsetY, offset2.z + heroz + OffsetZ);
		} else if (FollowSecondPlayer == false) {
				transform.position = new Vector3 (offset.x + OffsetX, offset.y + OffsetY, offset.z + heroz + OffsetZ);
		}
		if (PositionFrozen) {
			if (ins2 == 0) {
				offset3 = new Vector3 (offset2.x + OffsetX, offset2.y + OffsetY, offset2.z + heroz + OffsetZ);
				ins2 = 1;
			}
			transform.position = new Vector3 (offset3.x , offset3.y, offset3.z );
		}
		if (startOP && bosc ) {	
			// Each run makes one small step after 0.01 s, so the sweep advances over many frames
			// until startOP goes false.
			StartCoroutine ("IntroSweep");			
		} else if (startOP == false && bosc) {
			// Final framing after the intro: 3 up, 15 back, tilted 10 degrees; clearing bosc keeps
			// this from repeating.
			OffsetX = 0;
			OffsetY = 3f;
			OffsetZ = 0;
			heroz = -15f;
			rotation.eulerAngles = new Vector3 (10f, 0, 0);
			transform.localRotation = new Quaternion (rotation.x, 0f, 0f, rotation.w);

			bosc = false;
		}
	
		if (SecondOpeningPending) {
			StartCoroutine("SecondOpening");
		}
		{
			if (OpeningPending) {
				if (ins == 0) {
					// ins 10 marks the animation as played; SubCameraShot turns it into 1 after
					// its wait.
					anim.Play (	"newOP", 0, 0f);
					ins = 10;
				}
				StartCoroutine ("SubCameraShot");

				if (ins == 1) {
					OpeningPending = false;
					OPEND = true;
					ins = 2;
				}
			} else if (OPEND == true && (PhaseTwoStarted == false)) {
				// Waits 3 s, then sets PhaseTwoStarted.
				StartCoroutine ("PhaseTwoDelay");
			} else if (PhaseTwoStarted && PhaseThreeStarted == false) {
				// SubCameraShot is restarted until it reports ins 3, and later ins 5.
				StartCoroutine ("SubCameraShot");
				if (ins == 3) {
					PhaseThreeStarted = true;
					ins = 4;
				}
			} else if (PhaseTwoStarted && PhaseThreeStarted && pop == 0) {
				StartCoroutine ("SubCameraShot");
				if (ins == 5) {
					pop = 1;
					ins = 6;
				}
			}
		}
	}

	/// <summary>
	/// Enables cam and disables sabcame; chase and boss cameras are touched only when both are
	/// assigned.
	/// </summary>
	void UseMainCamera(){
	cam.enabled = true;
	sabcame.enabled = false;
		if (ChaseCamera != null && BossCamera != null) {
			ChaseCamera.enabled = false;
			BossCamera.enabled = false;
		}
	}
	/// <summary>
	/// Waits 2 s, plays the Newherocm state if hcani is set, then waits 2 s more.
	/// </summary>
	IEnumerator PlayHeroCameraAnim(){
		if (isRunning2) {
			yield break;
		}
		isRunning2 = true;

		yield return new WaitForSeconds (2f);
		if(hcani!=null){
		hcani.Play ("Newherocm", 0, 0f);
		}
		yield return new WaitForSeconds (2f);

		isRunning2 = true;

	}	
	/// <summary>
	/// Switches to the sub camera with zero offsets and no rotation, then after 2 s sets ins by
	/// flag; later checks win, so once PhaseThreeStarted is set the result is 5, not 3.
	/// </summary>
	IEnumerator SubCameraShot(){
		if (isRunning) {
			yield break;
		}
		isRunning = true;
		sabcame.enabled = true;
		cam.enabled = false;
		OffsetX = 0f;
		OffsetY = 0f;
		OffsetZ = 0f;
		heroz = -15f;

		transform.localRotation = new Quaternion (0f,0f,0f, 1f);
				yield return new WaitForSeconds (2f);
		if(OpeningPending && ins == 10){
		ins = 1;
		}
		if(OPEND){
			ins = 3;
		}
		if(PhaseThreeStarted){
		ins = 5;
		}

		isRunning = false;
	}	
	/// <summary>
	/// While the hero intro is active OffsetY drops 0.25 a run down to 0; afterwards OffsetY rises
	/// 0.1, the tilt 0.2 degrees up to 10, and heroz falls 0.1, so from -10 it takes 50 runs to
	/// reach -15 and clear startOP.
	/// </summary>
	IEnumerator IntroSweep(){
		if (isRunning) {
			yield break;
		}
		isRunning = true;
		yield return new WaitForSeconds (0.01f);
		if (player.gameObject.GetComponent<Hero> ().introActive) {
			if (OffsetY > 0f) {
				OffsetY = OffsetY - (0.25f);
			} else if (OffsetY <= 0f) {
				OffsetY = 0f;	
			}

		} else if (player.gameObject.GetComponent<Hero> ().introActive == false) {
			if (OffsetY < 2.9f) {
				OffsetY = OffsetY + 0.1f;
			} else if (OffsetY >= 3f) {
				OffsetY = 3f;	
			}

			if (TiltAngle < 10f) {
				TiltAngle = TiltAngle + (0.2f);
				rotation.eulerAngles = new Vector3 (TiltAngle, 0, 0);
				transform.localRotation = new Quaternion (rotation.x, 0f, 0f, rotation.w);
			}

			if (heroz > -15f) {
				heroz = heroz - (0.1f);
			} else if (heroz <= -15) {
				heroz = -15f;
				startOP = false;
			}

		}
		isRunning = false;
	}
	IEnumerator  PhaseTwoDelay(){
		if (isRunning) {
			yield break;
		}		
		isRunning = true;
		yield return new WaitForSeconds (3f);
		PhaseTwoStarted = true;
		isRunning = false;
	}
	/// <summary>
	/// Shows the sub camera, plays newOP2 only if ins is 0, and sets OPEND after 2 s, which lets
	/// Update move on to PhaseTwoDelay.
	/// </summary>
	IEnumerator  SecondOpening(){
		if (isRunning) {
			yield break;
		}		
		isRunning = true;
		sabcame.enabled = true;
		cam.enabled = false;
		if(ins==0){
		anim.Play (	"newOP2", 0, 0f);
			ins = 1;
		}
		yield return new WaitForSeconds (2f);
		OPEND = true;
		isRunning = false;
	}
}
