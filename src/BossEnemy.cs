/*
 * Drives a NavMesh boss through a one-time opening, a per-frame fight loop and a death sequence,
 * all started from Update. Each frame Update samples recent x positions through guarded
 * coroutines, shows the model for the held weapon, casts lines for hero, ground and item, applies
 * stage tuning, then rebuilds four behaviour flags (walk, attack, chase, flee) from HP, hero
 * sight, weapon and ammo. Those flags decide whether Attack starts a shot coroutine, whether the
 * agent moves, and whether the destination comes from the hero, a random target, a flee point or
 * mannaka after getting stuck. Most coroutines are started every frame and rely on a bool guard so
 * at most one copy of each runs; all shots share one guard. Flags are also written into the Hero,
 * heroC, bosscl, bosoef and EnemyBullet components of other objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BossEnemy : MonoBehaviour
{
    /// <summary>
    /// Layer masks for the three linecasts in Update: ground is tested straight down, hero and item
    /// ahead along transform.right.
    /// </summary>
    public LayerMask ground;
    public LayerMask hero;
    public LayerMask item;
    /// <summary>
    /// Read for chase and flee destinations, and its Hero component receives the opening and death
    /// flags.
    /// </summary>
    public GameObject heroGO;
    /// <summary>
    /// Its heroC component receives the hand-off flags near the end of DeathSequence.
    /// </summary>
    public GameObject camer;
    /// <summary>
    /// Its bosscl component gets the remaining-ammo value after each armed shot and has its damage
    /// flags cleared by DamageStun.
    /// </summary>
    public GameObject BossObject;
    /// <summary>
    /// Spawn point of every bullet, and its rotation is used for all shots except SpreadShot.
    /// </summary>
    public GameObject gunpo;
    /// <summary>
    /// guntama is used by every shot except SingleShot (guntama2) and SpreadShot (guntama3); its
    /// bullet type is then set on EnemyBullet.
    /// </summary>
    public GameObject guntama;
    public GameObject guntama2;
    public GameObject guntama3;
    /// <summary>
    /// Flee destinations chosen by PickFleePoint from the hero's side and height.
    /// </summary>
    public GameObject LowerRightPoint;
    public GameObject LowerLeftPoint;
    public GameObject sita1;
    public GameObject sita2;
    /// <summary>
    /// Destination forced once StuckRecovery reports after the boss stays stuck.
    /// </summary>
    public GameObject mannaka;
    /// <summary>
    /// Walking effect, shown while the agent is sent to its destination and hidden when stopped,
    /// airborne, stunned or dying.
    /// </summary>
    public GameObject wrokEF;
    /// <summary>
    /// Weapon models; Update shows at most one of them to match buki.
    /// </summary>
    public GameObject LaserModel;
    public GameObject StunModel;
    public GameObject SingleShotModel;
    public GameObject SpreadModel;
    public GameObject PiercingModel;
    public GameObject LongLaserModel;
    public GameObject UnarmedModel;
    /// <summary>
    /// Spawned at a random offset around the boss by DamageBlast and DeathBlast.
    /// </summary>
    public GameObject ExploadObj;
    /// <summary>
    /// Spawned by DeathSequence and given an AttackKind chosen from stge.
    /// </summary>
    public GameObject deadob;



    /// <summary>
    /// Roaming points; PickRandomTarget picks an index into this array and Update sends the boss
    /// there when not chasing.
    /// </summary>
    public GameObject[] target;

    Quaternion rotation = Quaternion.identity;

    /// <summary>
    /// Ammo of the current weapon; Update pins it to 1 while unarmed and drops back to HUTU once an
    /// armed weapon reaches 0, and this class does not lower it.
    /// </summary>
    public int tama;
    public int runta;
    /// <summary>
    /// Handshake partner of targetFlip: PickRandomTarget and PickFleePoint act only while it is 0
    /// with targetFlip 1, or 1 with targetFlip 0, then flip it so each toggle yields one choice.
    /// </summary>
    public int ones;
    /// <summary>
    /// Target index the boss last arrived at; PickRandomTarget rerolls until it gets a different
    /// one.
    /// </summary>
    public int PreviousTargetIndex;
    /// <summary>
    /// Count of DeathBlast runs; once it passes 5, Update switches to DeathSequence.
    /// </summary>
    public int dedo;
    /// <summary>
    /// Counts DamageBlast runs in one damage episode; reset to 0 on any frame damge is false.
    /// </summary>
    public int DamageTicks;
    NavMeshAgent agent;
    /// <summary>
    /// HealthThreshold is overwritten every frame from stge; with these defaults and Stage1, HP 10
    /// is not above threshold 10, so the boss begins in the low-health branch.
    /// </summary>
    public int HP = 10;
    public int HealthThreshold = 10;
    /// <summary>
    /// Base agent speed; crossing off-mesh links subtracts JumpSpeedUp or JumpSpeedDown from it.
    /// </summary>
    public float speed = 10.0f;
    /// <summary>
    /// Length of the hero linecast, also overwritten per stage.
    /// </summary>
    public float serhi = 10f;


    public bool groundedH;
    public bool grounded1;
    public bool grounded2;
    public bool jump;
    public bool facingRight;
    /// <summary>
    /// Guard flags for coroutines started every frame, so only one copy of each runs at a time.
    /// </summary>
    public bool IsPositionRecording;
    public bool isRunning;
    public bool isRunning2;
    public bool isRunning3;
    public bool IsDeathEffectRunning;
    public bool IsShooting;
    public bool down;
    public bool dead;
    public bool damge;
    /// <summary>
    /// Set while not grounded; on the first grounded frame after it, jpstop plays the landing
    /// animation and clears it.
    /// </summary>
    public bool jpani;
    /// <summary>
    /// True during a shot; Jump and PlayWalkAnim skip their animations while it is set.
    /// </summary>
    public bool ATTIME;
    public bool IsHistoryRecording;
    public bool IsDamageRoutineRunning;
    public bool dedcoll;
    /// <summary>
    /// BOST enables the fight loop in Update and bosspostart enables the facing rotation; bosstart
    /// sets both at the end of the opening.
    /// </summary>
    public bool BOST;
    public bool bosspostart;
    public bool OpeningDone;


    /// <summary>
    /// Behaviour flags rebuilt each frame: wrk moves the agent, atk calls Attack, ou makes the hero
    /// the destination, nige switches destination choice to PickFleePoint.
    /// </summary>
    bool wrk = true;
    bool atk = true;
    bool ou;
    bool nige;

    /// <summary>
    /// Guard for DeathSequence; cleared only after dead is set, which then blocks restarts.
    /// </summary>
    bool deathRunning;

    /// <summary>
    /// Set by the first bosstart call and never cleared, so the opening plays once.
    /// </summary>
    bool openingRunning;

    /// <summary>
    /// Subtracted from speed on an off-mesh link: JumpSpeedDown when CheckDescent found the boss
    /// lower than at link entry, JumpSpeedUp otherwise.
    /// </summary>
    public float JumpSpeedDown;
    public float JumpSpeedUp;

    /// <summary>
    /// Current navigation goal, written by the chase, roam, flee and stuck paths, and passed to the
    /// agent only on walking frames.
    /// </summary>
    Vector3 destination;
    Vector3 gg2;
    Vector3 gg3;
    /// <summary>
    /// Position at the start of an off-mesh link, compared by CheckDescent.
    /// </summary>
    Vector3 poz;

    public WeaponKind buki;

    public StageLevel stge;

    public Animator anim;
    public AudioSource sund2;
    AudioSource sund;


    public AudioClip JumpSound;
    public AudioClip DeathSound;
    public AudioClip wrke;
    public AudioClip jpoff;
    public AudioClip DamageSound;
    public AudioClip dedb;
    /// <summary>
    /// Shot sounds indexed by the WeaponKind ordinal (ShootPlain uses 0 for HUTU, ShootSonicBlast
    /// uses 8), so it needs at least nine clips.
    /// </summary>
    public AudioClip[] bukiad;

    /// <summary>
    /// Toggled between 1 and 0 on arrival or on entering flee; each toggle lets PickRandomTarget or
    /// PickFleePoint choose once.
    /// </summary>
    float targetFlip;
    float sz;
    /// <summary>
    /// All stages set it to 20; half of it, 10, splits flee points into lower and upper.
    /// </summary>
    float stY;
    /// <summary>
    /// X sampled about every 0.05 s; compared with the current x to get the facing direction.
    /// </summary>
    float recentX;

    /// <summary>
    /// Seconds spent walking with almost no horizontal progress.
    /// </summary>
    float stuckTime;
    /// <summary>
    /// X sampled about every 0.3 s; used for stuck detection.
    /// </summary>
    float earlierX;

    /// <summary>
    /// Latch so an off-mesh link records poz and starts CheckDescent once per link.
    /// </summary>
    int pp;
    /// <summary>
    /// When 1, Update stops overwriting destination from the hero or targets; set by stuck recovery
    /// and flee, cleared by a successful random pick.
    /// </summary>
    int holdDestination;
    int stuckRecovered;
    /// <summary>
    /// Latch so the jump sound plays once per airborne period.
    /// </summary>
    int jpadi;
    /// <summary>
    /// Set on the first walking frame and cleared when stopped.
    /// </summary>
    int audwr;



    /// <summary>
    /// HUTU is the unarmed state; because Update pins tama to 1 while it is held, its plain shot
    /// does not run out.
    /// </summary>
    public enum WeaponKind
    {
        HUTU,
        SingleShot,
        Blaster,
        Fireball,
        LongLaser,
        Laser,
        SpreadShot,
        PiercingShot,
        SonicBlast,
    }

    /// <summary>
    /// Selects sight range, health threshold, whether an unseen hero is still chased, and the
    /// AttackKind of the object spawned at death.
    /// </summary>
    public enum StageLevel
    {
        Stage1,
        Stage2,
        Stage3,
        Stage4,
        Stage5,
    }

    /// <summary>
    /// Caches the agent and audio source, prepares the looping walk clip on sund2, and starts
    /// unarmed with targetFlip 1 so the first PickRandomTarget call (ones 0) rolls a target.
    /// </summary>
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        sund = GetComponent<AudioSource>();


        sund2.clip = wrke;
        sund2.loop = true;


        // Facing is handled in Update by flipping yaw, so the agent must not rotate the boss.
        agent.updateRotation = false;
        agent.speed = speed;
        buki = WeaponKind.HUTU;
        jump = false;
        targetFlip = 1;

    }

    /// <summary>
    /// Runs the whole boss loop; flags set earlier in the frame (grounding, stage tuning,
    /// behaviour) are read later in the same frame, so step order matters.
    /// </summary>
    void Update()
    {

        // Both samplers are started every frame, but their guards let each refresh only after its
        // previous wait ends, so recentX lags about 0.05 s and earlierX about 0.3 s.
        StartCoroutine("SampleRecentX");

        StartCoroutine("SampleEarlierX");

        float driftX = transform.position.x - earlierX;

        // Example: x was 2.00 at the last sample and is 2.03 now, stepX is 0.03 and the boss faces
        // right; a step of exactly 0 leaves facingRight unchanged.
        float stepX = transform.position.x - recentX;


        if (stepX > 0f)
        {
            facingRight = true;
        }
        else if (stepX < 0f)
        {
            facingRight = false;
        }


        if (buki == WeaponKind.HUTU)
        {

            tama = 1;
            LaserModel.SetActive(false);
            StunModel.SetActive(false);
            SingleShotModel.SetActive(false);
            SpreadModel.SetActive(false);
            PiercingModel.SetActive(false);
            LongLaserModel.SetActive(false);
            UnarmedModel.SetActive(true);
        }
        else if (buki != WeaponKind.HUTU)
        {
            if (tama > 0)
            {

                if (buki == WeaponKind.SingleShot)
                {
                    LaserModel.SetActive(false);
                    StunModel.SetActive(false);
                    SingleShotModel.SetActive(true);
                    SpreadModel.SetActive(false);
                    PiercingModel.SetActive(false);
                    LongLaserModel.SetActive(false);
                    UnarmedModel.SetActive(false);
                }
                else if (buki == WeaponKind.Blaster)
                {
                    LaserModel.SetActive(false);
                    StunModel.SetActive(false);
                    SingleShotModel.SetActive(false);
                    SpreadModel.SetActive(false);
                    PiercingModel.SetActive(false);
                    LongLaserModel.SetActive(false);
                    UnarmedModel.SetActive(false);
                }
                else if (buki == WeaponKind.Fireball)
                {
                    LaserModel.SetActive(false);
                    StunModel.SetActive(false);
                    SingleShotModel.SetActive(false);
                    SpreadModel.SetActive(false);
                    PiercingModel.SetActive(false);
                    LongLaserModel.SetActive(false);
                    UnarmedModel.SetActive(false);
                }
                else if (buki == WeaponKind.LongLaser)
                {
                    LaserModel.SetActive(false);
                    StunModel.SetActive(false);
                    SingleShotModel.SetActive(false);
                    SpreadModel.SetActive(false);
                    PiercingModel.SetActive(false);
                    LongLaserModel.SetActive(true);
                    UnarmedModel.SetActive(false);
                }
                else if (buki == WeaponKind.Laser)
                {
                    LaserModel.SetActive(true);
                    StunModel.SetActive(false);
                    SingleShotModel.SetActive(false);
                    SpreadModel.SetActive(false);
                    PiercingModel.SetActive(false);
                    LongLaserModel.SetActive(false);
                    UnarmedModel.SetActive(false);
                }
                else if (buki == WeaponKind.SpreadShot)
                {
                    LaserModel.SetActive(false);
                    StunModel.SetActive(false);
                    SingleShotModel.SetActive(false);
                    SpreadModel.SetActive(true);
                    PiercingModel.SetActive(false);
                    LongLaserModel.SetActive(false);
                    UnarmedModel.SetActive(false);
                }
                else if (buki == WeaponKind.PiercingShot)
                {
                    LaserModel.SetActive(false);
                    StunModel.SetActive(false);
                    SingleShotModel.SetActive(false);
                    SpreadModel.SetActive(false);
                    PiercingModel.SetActive(true);
                    LongLaserModel.SetActive(false);
                    UnarmedModel.SetActive(false);
                }
                else if (buki == WeaponKind.SonicBlast)
                {
                    LaserModel.SetActive(false);
                    StunModel.SetActive(true);
                    SingleShotModel.SetActive(false);
                    SpreadModel.SetActive(false);
                    PiercingModel.SetActive(false);
                    LongLaserModel.SetActive(false);
                    UnarmedModel.SetActive(false);
                }
            }
            else if (tama <= 0)
            {
                // An empty weapon reverts to unarmed; the models switch on the next frame.
                buki = WeaponKind.HUTU;
            }
        }


        if (bosspostart)
        {
            // Yaw 0 faces right and 180 faces left; for a pure yaw x and z are zero, so keeping y
            // and w gives the same rotation, (0, 1, 0, 0) for 180. transform.right turns with it,
            // pointing the hero and item linecasts toward the facing side.
            rotation.eulerAngles = new Vector3(0f, facingRight ? 0 : 180f, 0);
            transform.localRotation = new Quaternion(0, rotation.y, 0, rotation.w);

        }



        // The hero cast uses the serhi set by the stage block in the previous frame; grounded1 is
        // a 3D cast 1.6 units down, the other two are 2D casts.
        groundedH = Physics2D.Linecast(transform.position, transform.position + transform.right * serhi, hero);

        grounded1 = Physics.Linecast(transform.position, transform.position - transform.up * 1.6f, ground);

        grounded2 = Physics2D.Linecast(transform.position, transform.position + transform.right * 6, item);







        // Example: Stage2 sets sight 18 and threshold 15, so HP 16 takes the healthy branch and HP
        // 15 the low-health one.
        if (stge == StageLevel.Stage1)
        {
            stY = 20f;
            serhi = 10;
            HealthThreshold = 10;
        }
        else if (stge == StageLevel.Stage2)
        {
            stY = 20f;
            serhi = 18f;
            HealthThreshold = 15;
        }
        else if (stge == StageLevel.Stage3)
        {
            stY = 20f;
            serhi = 15f;
            HealthThreshold = 20;
        }
        else if (stge == StageLevel.Stage4)
        {
            stY = 20f;
            serhi = 18f;
            HealthThreshold = 20;
        }
        else if (stge == StageLevel.Stage5)
        {
            stY = 20f;
            serhi = 25f;
            HealthThreshold = 25;
        }



        // The fight loop runs only once the opening has set BOST and while HP is positive.
        if (HP > 0 && BOST)
        {

            if (HP > HealthThreshold)
            {

                if (groundedH)
                {


                    Debug.Log("ヒーローを見つけた場合");

                    // Fireball, LongLaser, Laser and SpreadShot count as strong weapons; empty,
                    // the boss flees while still attacking, and loaded, it stands and attacks.
                    if (buki == WeaponKind.Fireball || buki == WeaponKind.LongLaser
                        || buki == WeaponKind.Laser || buki == WeaponKind.SpreadShot)
                    {
                        Debug.Log("武器が強ければ追う");
                        if (tama <= 0)
                        {
                            wrk = true;
                            atk = true;
                            nige = true;
                            ou = false;

                            Debug.Log("弾が無くなったら");
                        }
                        else if (tama > 0)
                        {
                            // Movement stops, but ou stays set, so destination keeps tracking the
                            // hero for when walking resumes.
                            wrk = false;
                            atk = true;
                            nige = false;
                            ou = true;

                            Debug.Log("弾ある場合");
                        }
                    }
                    else
                    {
                        // Any other weapon, HUTU included, makes the boss stand and fire.
                        wrk = false;
                        ou = false;
                        nige = false;
                        atk = true;

                        Debug.Log("武器が強くなければ(止まって攻撃)");
                    }

                }
                else if (!groundedH)
                {


                    Debug.Log("ヒーローを見つけてない場合");

                    // From Stage3 on, a boss holding a strong weapon heads for the hero's position
                    // even when the hero is out of sight; earlier stages roam the targets.
                    if (stge == StageLevel.Stage3 || stge == StageLevel.Stage4 || stge == StageLevel.Stage5)
                    {





                        if (buki == WeaponKind.Fireball || buki == WeaponKind.LongLaser
                        || buki == WeaponKind.Laser || buki == WeaponKind.SpreadShot)
                        {
                            wrk = true;
                            atk = false;
                            ou = true;
                            nige = false;
                        }
                        else
                        {
                            wrk = true;
                            atk = false;
                            ou = false;
                            nige = false;
                        }
                    }
                    else
                    {
                        wrk = true;
                        atk = false;
                        ou = false;
                        nige = false;
                    }

                }

            }
            else if (HP <= HealthThreshold)
            {
                // At or below the threshold a loaded strong weapon still means standing to attack
                // without chasing, while any other weapon makes the boss flee without attacking.
                if (groundedH)
                {
                    Debug.Log("ddd");

                    if (buki == WeaponKind.Fireball || buki == WeaponKind.LongLaser
                         || buki == WeaponKind.Laser || buki == WeaponKind.SpreadShot)
                    {
                        if (tama <= 0)
                        {
                            wrk = true;
                            atk = true;
                            nige = true;
                            ou = false;
                            Debug.Log("nige,tama");
                        }
                        else if (tama > 0)
                        {
                            wrk = false;
                            atk = true;
                            nige = false;
                            ou = false;
                            Debug.Log("kougeki");
                        }

                    }
                    else
                    {
                        wrk = true;
                        atk = false;
                        nige = true;
                        ou = false;
                        Debug.Log("nige");
                    }
                }
                else if (!groundedH)
                {
                    // Out of sight at low health, the boss roams.
                    Debug.Log("ggg");

                    wrk = true;
                    atk = false;
                    ou = false;
                    nige = false;
                }
            }



            // Leaving the ground hides the walk effect and plays the jump sound once, with jpadi
            // as a latch until landing.
            if (!grounded1)
            {

                jpani = true;
                wrokEF.SetActive(false);
                if (jpadi == 0)
                {
                    sund.PlayOneShot(JumpSound);
                    jpadi = 1;
                }

            }

            // Landing is the first grounded frame with jpani still set.
            if (jpani && grounded1)
            {
                jpstop();
                jpadi = 0;
            }




            // While damge is set, DamageBlast runs every 0.2 s and raises DamageTicks; ticks 0 to
            // 3 each start one blast, so after four blasts (about 0.8 s) the stun takes over,
            // freezing the agent and playing the stand animation.
            if (damge)
            {

                if (DamageTicks <= 3)
                {
                    StartCoroutine("DamageBlast");
                }
                else if (DamageTicks > 3)
                {
                    StartCoroutine("DamageStun");
                    agent.velocity = Vector3.zero;
                    wrokEF.SetActive(false);
                    PlayStandAnim();
                }

            }
            else if (!damge)
            {
                // Resetting here makes the next damage episode start again with blasts.
                DamageTicks = 0;
            }



            // On an off-mesh link the jump animation and a reduced speed apply; pp makes the entry
            // position and descent check happen once per link.
            if (agent.isOnOffMeshLink)
            {

                jump = true;

                if (pp == 0)
                {
                    poz = transform.position;

                    StartCoroutine("CheckDescent");

                    pp = 1;
                }

            }
            else
            {
                jump = false;
                pp = 0;
                down = false;
            }

            if (jump)
            {
                Jump();

                if (down)
                {
                    // Example: speed 10 and JumpSpeedDown 4 give 6 while dropping.
                    agent.speed = speed - JumpSpeedDown;
                }
                else if (!down)
                {
                    agent.speed = speed - JumpSpeedUp;
                }

            }
            else if (!jump)
            {
                agent.speed = speed;
            }





            if (atk)
            {
                Attack();
            }


            // The agent gets a destination only when grounded, walking and not damaged; if wrk is
            // true but the boss is airborne or damaged, neither branch runs and the agent keeps
            // its last path and velocity.
            if (grounded1 && wrk && !damge)
            {


                agent.SetDestination(destination);
                wrokEF.SetActive(true);

                if (audwr == 0)
                {

                    audwr = 1;
                }


                Debug.Log("移動");

                PlayWalkAnim();
            }
            else if (!wrk)
            {

                // Zeroing velocity halts the agent this frame without clearing its path.
                agent.velocity = Vector3.zero;
                wrokEF.SetActive(false);
                audwr = 0;

                Debug.Log("止める");
                PlayStandAnim();
            }


            // Arrival is checked before the destination is picked below, so an arrival's
            // targetFlip toggle is seen by PickRandomTarget in the same frame.
            CheckArrival();




            //場所が変わらないときのエラー防止
            if (driftX <= 0.1f && driftX >= -0.1f && wrk)
            {

                // Example: walking while x changes less than 0.1 against the 0.3 s sample for 5 s
                // starts StuckRecovery; stuckTime keeps growing, so while still stuck a new
                // recovery starts after each one ends.
                stuckTime += Time.deltaTime;

                if (stuckTime >= 5f)
                {

                    StartCoroutine("StuckRecovery");


                    // Once recovery reports, the boss is sent to mannaka, and holdDestination
                    // stops the hero and target paths from overwriting that until a later
                    // successful random pick releases it.
                    if (stuckRecovered == 1)
                    {


                        destination = mannaka.transform.position;
                        holdDestination = 1;
                        stuckRecovered = 0;
                    }
                }
            }
            else
            {
                stuckTime = 0;
                stuckRecovered = 0;
            }


            if (!nige)
            {

                // Runs every non-fleeing frame, but rolls only after targetFlip has toggled.
                PickRandomTarget();
                // holdDestination keeps a stuck-recovery or flee destination in place.
                if (ou == true && holdDestination == 0)
                {
                    destination = heroGO.transform.position;
                }
                else if (ou == false && holdDestination == 0)
                {
                    destination = target[runta].transform.position;
                }
            }
            else if (nige)
            {
                PickFleePoint();
            }



        }
        else if (HP <= 0 && BOST)
        {

            agent.velocity = Vector3.zero;
            wrokEF.SetActive(false);

            Debug.Log("止める");

            // dedo counts DeathBlast runs 0.3 s apart; values 0 to 5 start six blasts (about 1.8
            // s), then DeathSequence starts, and dead stops it from being started again.
            if (dedo <= 5)
            {


                StartCoroutine("DeathBlast");

            }
            else if (dedo > 5 && !dead)
            {
                StartCoroutine("DeathSequence");
            }
        }
        else if (!BOST && !bosspostart && grounded1)
        {
            StartCoroutine("bosstart");
        }

    }

    /// <summary>
    /// Opening: jump animation and sound, then after 2 s OpeningDone is set, the hero's bossstOP is
    /// cleared and the boss stands; 4 s later BOST and bosspostart start the fight loop and facing.
    /// </summary>
    IEnumerator bosstart()
    {
        if (openingRunning)
        {
            yield break;
        }

        openingRunning = true;

        anim.Play("jumpOP", 0, 0f);

        sund.PlayOneShot(DeathSound);
        yield return new WaitForSeconds(2);

        OpeningDone = true;

        heroGO.gameObject.GetComponent<Hero>().bossstOP = false;


        anim.Play("sty", 0, 0f);


        yield return new WaitForSeconds(4);

        BOST = true;

        bosspostart = true;



    }

    /// <summary>
    /// Within 0.2 units of destination it records runta as the previous target and toggles
    /// targetFlip; it toggles on every frame the boss stays in range, so the final flip state
    /// depends on how many frames it lingers.
    /// </summary>
    void CheckArrival()
    {
        float dist = Vector3.Distance(destination, this.transform.position);

        if (dist <= 0.2f)
        {
            PreviousTargetIndex = runta;

            if (targetFlip == 1)
            {
                targetFlip = 0;
            }

            else if (targetFlip == 0)
            {
                targetFlip = 1;
            }


        }
    }



    /// <summary>
    /// Called each frame on an off-mesh link; skipped during a shot so the attack animation is not
    /// replaced.
    /// </summary>
    public void Jump()
    {
        if (!ATTIME)
        {
            anim.Play("jump", 0);
        }
    }

    public void PlayStandAnim()
    {
        anim.Play("sty", 0);
    }

    /// <summary>
    /// Skipped while airborne or shooting.
    /// </summary>
    public void PlayWalkAnim()
    {
        if (!jpani)
        {
            if (!ATTIME)
            {
                anim.Play("WW", 0);
            }
        }
    }



    /// <summary>
    /// Clears the walk, attack, jump and damage bools so none is left set, then plays DED from the
    /// start.
    /// </summary>
    public void PlayDeadAnim()
    {

        anim.SetBool("wk", false);
        anim.SetBool("wkak", false);
        anim.SetBool("jp", false);
        anim.SetBool("dm", false);

        anim.Play("DED", 0, 0f);

    }


    /// <summary>
    /// Picks standing or walking from the wrk set earlier in the same frame and restarts it at time
    /// 0, plays the landing clip, and clears jpani so landing is not handled twice.
    /// </summary>
    public void jpstop()
    {



        if (!wrk)
        {
            anim.Play("sty", 0, 0f);
        }
        else if (wrk)
        {
            anim.Play("WW", 0, 0f);
        }





        sund.PlayOneShot(jpoff);

        jpani = false;

    }

    /// <summary>
    /// After 0.2 s on the link, a y lower than at entry marks a descent; example: entry y 5 and y
    /// 4.2 after the wait give down true.
    /// </summary>
    IEnumerator CheckDescent()
    {

        yield return new WaitForSeconds(0.2f);

        if (poz.y > transform.position.y)
        {

            down = true;
        }
        else
        {
            down = false;
        }

    }

    /// <summary>
    /// Rolls a random index only while targetFlip and ones disagree. It rerolls every frame until
    /// the roll differs from PreviousTargetIndex, then flips ones so rolling stops until the next
    /// arrival toggles targetFlip, and releases holdDestination. Example: previous 2, a roll of 2
    /// is discarded, a roll of 0 is kept; the discarded roll still sits in runta for that frame.
    /// </summary>
    public void PickRandomTarget()
    {
        if (targetFlip == 1 && ones == 0)
        {
            runta = Random.Range(0, target.Length);

            if (PreviousTargetIndex != runta)
            {
                ones = 1;
                if (holdDestination == 1)
                {
                    holdDestination = 0;
                }
            }
        }
        else if (targetFlip == 0 && ones == 1)
        {
            runta = Random.Range(0, target.Length);

            if (PreviousTargetIndex != runta)
            {
                ones = 0;
                if (holdDestination == 1)
                {
                    holdDestination = 0;
                }
            }
        }
    }

    /// <summary>
    /// Maps the held weapon to its shot coroutine; called every frame while atk is set, and the
    /// shared isRunning3 guard turns that into one shot per cooldown. Blaster has no branch here,
    /// so holding it starts no shot.
    /// </summary>
    public void Attack()
    {
        if (buki == WeaponKind.HUTU)
        {
            StartCoroutine("ShootPlain");
        }
        else if (buki != WeaponKind.HUTU)
        {
            if (buki == WeaponKind.SingleShot)
            {
                StartCoroutine("ShootSingleShot");
            }
            else if (buki == WeaponKind.Fireball)
            {
                StartCoroutine("ShootFireball");
            }
            else if (buki == WeaponKind.LongLaser)
            {
                StartCoroutine("ShootLongLaser");
            }
            else if (buki == WeaponKind.Laser)
            {
                StartCoroutine("ShootLaser");
            }
            else if (buki == WeaponKind.SpreadShot)
            {
                StartCoroutine("ShootSpreadShot");
            }
            else if (buki == WeaponKind.PiercingShot)
            {
                StartCoroutine("ShootPiercingShot");
            }
            else if (buki == WeaponKind.SonicBlast)
            {
                StartCoroutine("ShootSonicBlast");
            }





        }


    }

  


    /// <summary>
    /// Plays the damage animation for 0.6 s, then clears dameg and ones on BossObject's bosscl; the
    /// guard makes the every-frame calls during the stun start it once.
    /// </summary>
    IEnumerator DamageStun()
    {
        if (IsDamageRoutineRunning)
        {
            yield break;
        }

        IsDamageRoutineRunning = true;






        anim.SetBool("dm", true);

        yield return new WaitForSeconds(0.6f);

        anim.SetBool("dm", false);


        BossObject.gameObject.GetComponent<bosscl>().dameg = false;
        BossObject.gameObject.GetComponent<bosscl>().ones = 0;


        IsDamageRoutineRunning = false;
    }




    /// <summary>
    /// On entering flee (holdDestination 0) it toggles targetFlip and sets holdDestination, so the
    /// handshake with ones picks one flee point and the random-target path cannot overwrite it. The
    /// point comes from the hero's quadrant: x at or above 0 is the right side, y at or below stY/2
    /// the lower half. Example: hero at (3, 12) with stY 20 is right and above 10, giving sita1.
    /// </summary>
    public void PickFleePoint()
    {

        float herno = heroGO.transform.position.x;

        float herno1 = heroGO.transform.position.y;

        if (holdDestination == 0)
        {
            if (targetFlip == 1)
            {
                targetFlip = 0;
                holdDestination = 1;
            }

            else if (targetFlip == 0)
            {
                targetFlip = 1;
                holdDestination = 1;
            }

        }

        if (targetFlip == 1 && ones == 0)
        {

            //ヒーローが右の場合
            if (herno >= 0)
            {
                if (herno1 <= stY / 2)
                {
                    destination = LowerRightPoint.transform.position;
                    Debug.Log("右下");
                }
                else if (herno1 > stY / 2)
                {
                    destination = sita1.transform.position;
                    Debug.Log("右上" + destination);
                }
            }
            //ヒーローが左の場合
            else if (herno < 0)
            {

                if (herno1 <= stY / 2)
                {
                    destination = LowerLeftPoint.transform.position;
                    Debug.Log("左下");
                }
                else if (herno1 > stY / 2)
                {
                    destination = sita2.transform.position;
                    Debug.Log("左上");
                }
            }
            // Flipping ones completes the handshake; the branch below makes the same choice for
            // the other flip state.
            ones = 1;
        }
        else if (targetFlip == 0 && ones == 1)
        {



            //ヒーローが右の場合
            if (herno >= 0)
            {
                if (herno1 <= stY / 2)
                {
                    destination = LowerRightPoint.transform.position;
                    Debug.Log("右下");
                }
                else if (herno1 > stY / 2)
                {
                    destination = sita1.transform.position;
                    Debug.Log("右上" + destination);
                }
            }
            //ヒーローが左の場合

            else if (herno < 0)
            {

                if (herno1 <= stY / 2)
                {
                    destination = LowerLeftPoint.transform.position;
                    Debug.Log("左下");
                }
                else if (herno1 > stY / 2)
                {
                    destination = sita2.transform.position;
                    Debug.Log("左上");
                }
            }
            ones = 0;

        }
    }



    //演出
    IEnumerator DeathSequence()
    {

        // Timeline: death animation and sound, 2 s, dedcoll set and deadob spawned, 1 s, flags set
        // on camer's heroC and the hero's Hero, 8 s, PositionFrozen set, 1 s, dead set.
        if (deathRunning)
        {
            yield break;
        }

        deathRunning = true;

        PlayDeadAnim();

        sund.PlayOneShot(DeathSound);
        yield return new WaitForSeconds(2);

        dedcoll = true;

        GameObject dob = Instantiate(deadob, transform.position,
            transform.rotation);

        // Each stage maps to the AttackKind with the same number.
        if (stge == StageLevel.Stage1)
        {
            dob.gameObject.GetComponent<bosoef>().ATAC = bosoef.AttackKind.Attack1;
        }
        else if (stge == StageLevel.Stage2)
        {
            dob.gameObject.GetComponent<bosoef>().ATAC = bosoef.AttackKind.Attack2;
        }
        else if (stge == StageLevel.Stage3)
        {
            dob.gameObject.GetComponent<bosoef>().ATAC = bosoef.AttackKind.Attack3;
        }
        else if (stge == StageLevel.Stage4)
        {
            dob.gameObject.GetComponent<bosoef>().ATAC = bosoef.AttackKind.Attack4;
        }
        else if (stge == StageLevel.Stage5)
        {
            dob.gameObject.GetComponent<bosoef>().ATAC = bosoef.AttackKind.Attack5;
        }

        yield return new WaitForSeconds(1);


        camer.gameObject.GetComponent<heroC>().FollowSecondPlayer = true;
        camer.gameObject.GetComponent<heroC>().SecondOpeningPending = true;

        heroGO.gameObject.GetComponent<Hero>().bossST = true;
        heroGO.gameObject.GetComponent<Hero>().heroOP = true;

        yield return new WaitForSeconds(8);

        camer.gameObject.GetComponent<heroC>().PositionFrozen = true;
        yield return new WaitForSeconds(1);


        // dead is set before the guard is released, so Update's !dead check stops a restart.
        dead = true;

        deathRunning = false;
    }


    /// <summary>
    /// Records x and holds its guard for 0.05 s, so the value Update compares against is at most
    /// about that old.
    /// </summary>
    IEnumerator SampleRecentX()
    {
        if (IsPositionRecording)
        {
            yield break;
        }

        IsPositionRecording = true;

        recentX = this.gameObject.transform.position.x;

        yield return new WaitForSeconds(0.05f);

        IsPositionRecording = false;
    }

    /// <summary>
    /// Same pattern with a 0.3 s hold, giving the longer window used for stuck detection.
    /// </summary>
    IEnumerator SampleEarlierX()
    {
        if (IsHistoryRecording)
        {
            yield break;
        }

        IsHistoryRecording = true;

        earlierX = this.gameObject.transform.position.x;

        yield return new WaitForSeconds(0.3f);

        IsHistoryRecording = false;
    }

    /// <summary>
    /// Template shared by every shot coroutine: isRunning3 blocks any other shot, ATTIME holds off
    /// jump and walk animations, wkak stays on for the cooldown, and heroR copies facingRight for
    /// the bullet's direction. This one fires a Blast-type guntama and, unlike armed shots, reports
    /// no ammo to bosscl.
    /// </summary>
    IEnumerator ShootPlain()
    {
        if (isRunning3)
        {
            yield break;
        }

        isRunning3 = true;

        sund.PlayOneShot(bukiad[0]);

        IsShooting = true;

        ATTIME = true;




        anim.SetBool("wkak", true);

        GameObject shot = Instantiate(guntama, gunpo.transform.position, gunpo.transform.rotation);

        shot.gameObject.GetComponent<EnemyBullet>().Boss = true;
        shot.gameObject.GetComponent<EnemyBullet>().tamaS = EnemyBullet.BulletType.Blast;
        shot.gameObject.GetComponent<EnemyBullet>().DebugId = 2;

        if (facingRight == true)
        {
            shot.gameObject.GetComponent<EnemyBullet>().heroR = true;
        }
        else if (facingRight == false)
        {
            shot.gameObject.GetComponent<EnemyBullet>().heroR = false;
        }


        // This wait is the fire interval while atk stays set.
        yield return new WaitForSeconds(1);


        ATTIME = false;

        anim.SetBool("wkak", false);

        IsShooting = false;

        isRunning3 = false;
    }


    /// <summary>
    /// Uses guntama2 and leaves the bullet type as the prefab sets it.
    /// </summary>
    IEnumerator ShootSingleShot()
    {
        if (isRunning3)
        {
            yield break;
        }

        isRunning3 = true;

        sund.PlayOneShot(bukiad[1]);

        IsShooting = true;

        ATTIME = true;




        anim.SetBool("wkak", true);

        GameObject shot = Instantiate(guntama2, gunpo.transform.position, gunpo.transform.rotation);

        shot.gameObject.GetComponent<EnemyBullet>().Boss = true;
        shot.gameObject.GetComponent<EnemyBullet>().DebugId = 2;

        if (facingRight == true)
        {
            shot.gameObject.GetComponent<EnemyBullet>().heroR = true;
        }
        else if (facingRight == false)
        {
            shot.gameObject.GetComponent<EnemyBullet>().heroR = false;
        }



        // Writes one less than tama to bosscl on BossObject; tama itself is not changed here.
        BossObject.gameObject.GetComponent<bosscl>().bukitama = tama - 1;

        yield return new WaitForSeconds(1);


        ATTIME = false;

        anim.SetBool("wkak", false);

        IsShooting = false;

        isRunning3 = false;

    }


    /// <summary>
    /// Fires eight guntama3 bullets, each with its own random tilt of -25 to 25 degrees about z
    /// instead of gunpo's rotation, and reports one shot of ammo for all eight.
    /// </summary>
    IEnumerator ShootSpreadShot()
    {
        if (isRunning3)
        {
            yield break;
        }

        isRunning3 = true;

        sund.PlayOneShot(bukiad[6]);

        IsShooting = true;

        ATTIME = true;




        anim.SetBool("wkak", true);



        for (int a = 1; a <= 8; a++)
        {
            Quaternion tz = Quaternion.Euler(0, 0, Random.Range(-25f, 25f));

            GameObject shot = Instantiate(guntama3, gunpo.transform.position, tz);

            shot.gameObject.GetComponent<EnemyBullet>().Boss = true;
            shot.gameObject.GetComponent<EnemyBullet>().DebugId = 2;

            if (facingRight == true)
            {
                shot.gameObject.GetComponent<EnemyBullet>().heroR = true;
            }
            else if (facingRight == false)
            {
                shot.gameObject.GetComponent<EnemyBullet>().heroR = false;
            }


        }






        BossObject.gameObject.GetComponent<bosscl>().bukitama = tama - 1;

        yield return new WaitForSeconds(1);


        ATTIME = false;

        anim.SetBool("wkak", false);

        IsShooting = false;

        isRunning3 = false;
    }

    /// <summary>
    /// Pillar-type guntama with sound 7.
    /// </summary>
    IEnumerator ShootPiercingShot()
    {
        if (isRunning3)
        {
            yield break;
        }

        isRunning3 = true;

        sund.PlayOneShot(bukiad[7]);

        IsShooting = true;

        ATTIME = true;




        anim.SetBool("wkak", true);



        GameObject shot = Instantiate(guntama, gunpo.transform.position, gunpo.transform.rotation);

        shot.gameObject.GetComponent<EnemyBullet>().Boss = true;
        shot.gameObject.GetComponent<EnemyBullet>().tamaS = EnemyBullet.BulletType.Pillar;
        shot.gameObject.GetComponent<EnemyBullet>().DebugId = 2;

        if (facingRight == true)
        {
            shot.gameObject.GetComponent<EnemyBullet>().heroR = true;
        }
        else if (facingRight == false)
        {
            shot.gameObject.GetComponent<EnemyBullet>().heroR = false;
        }







        BossObject.gameObject.GetComponent<bosscl>().bukitama = tama - 1;

        yield return new WaitForSeconds(1);


        ATTIME = false;

        anim.SetBool("wkak", false);

        IsShooting = false;

        isRunning3 = false;
    }

    /// <summary>
    /// Shuriken-type guntama with sound 8.
    /// </summary>
    IEnumerator ShootSonicBlast()
    {
        if (isRunning3)
        {
            yield break;
        }

        isRunning3 = true;

        sund.PlayOneShot(bukiad[8]);

        IsShooting = true;

        ATTIME = true;




        anim.SetBool("wkak", true);



        GameObject shot = Instantiate(guntama, gunpo.transform.position, gunpo.transform.rotation);

        shot.gameObject.GetComponent<EnemyBullet>().Boss = true;
        shot.gameObject.GetComponent<EnemyBullet>().tamaS = EnemyBullet.BulletType.Shuriken;
        shot.gameObject.GetComponent<EnemyBullet>().DebugId = 2;

        if (facingRight == true)
        {
            shot.gameObject.GetComponent<EnemyBullet>().heroR = true;
        }
        else if (facingRight == false)
        {
            shot.gameObject.GetComponent<EnemyBullet>().heroR = false;
        }






        BossObject.gameObject.GetComponent<bosscl>().bukitama = tama - 1;

        yield return new WaitForSeconds(1);


        ATTIME = false;

        anim.SetBool("wkak", false);

        IsShooting = false;

        isRunning3 = false;
    }

    /// <summary>
    /// Lance-type guntama with sound 5.
    /// </summary>
    IEnumerator ShootLaser()
    {
        if (isRunning3)
        {
            yield break;
        }

        isRunning3 = true;

        sund.PlayOneShot(bukiad[5]);

        IsShooting = true;

        ATTIME = true;




        anim.SetBool("wkak", true);



        GameObject shot = Instantiate(guntama, gunpo.transform.position, gunpo.transform.rotation);

        shot.gameObject.GetComponent<EnemyBullet>().Boss = true;
        shot.gameObject.GetComponent<EnemyBullet>().tamaS = EnemyBullet.BulletType.Lance;
        shot.gameObject.GetComponent<EnemyBullet>().DebugId = 2;

        if (facingRight == true)
        {
            shot.gameObject.GetComponent<EnemyBullet>().heroR = true;
        }
        else if (facingRight == false)
        {
            shot.gameObject.GetComponent<EnemyBullet>().heroR = false;
        }




        BossObject.gameObject.GetComponent<bosscl>().bukitama = tama - 1;

        yield return new WaitForSeconds(1);


        ATTIME = false;

        anim.SetBool("wkak", false);

        IsShooting = false;

        isRunning3 = false;
    }

    /// <summary>
    /// Laser-type guntama with sound 4 and a 2 s cooldown, the longest of the shots.
    /// </summary>
    IEnumerator ShootLongLaser()
    {
        if (isRunning3)
        {
            yield break;
        }

        isRunning3 = true;

        sund.PlayOneShot(bukiad[4]);

        IsShooting = true;

        ATTIME = true;




        anim.SetBool("wkak", true);



        GameObject shot = Instantiate(guntama, gunpo.transform.position, gunpo.transform.rotation);

        shot.gameObject.GetComponent<EnemyBullet>().Boss = true;
        shot.gameObject.GetComponent<EnemyBullet>().tamaS = EnemyBullet.BulletType.Laser;
        shot.gameObject.GetComponent<EnemyBullet>().DebugId = 2;

        if (facingRight == true)
        {
            shot.gameObject.GetComponent<EnemyBullet>().heroR = true;
        }
        else if (facingRight == false)
        {
            shot.gameObject.GetComponent<EnemyBullet>().heroR = false;
        }




        BossObject.gameObject.GetComponent<bosscl>().bukitama = tama - 1;

        yield return new WaitForSeconds(2);


        ATTIME = false;

        anim.SetBool("wkak", false);

        IsShooting = false;

        isRunning3 = false;
    }

    /// <summary>
    /// Fireball-type guntama with sound 3.
    /// </summary>
    IEnumerator ShootFireball()
    {
        if (isRunning3)
        {
            yield break;
        }

        isRunning3 = true;

        sund.PlayOneShot(bukiad[3]);

        IsShooting = true;

        ATTIME = true;




        anim.SetBool("wkak", true);



        GameObject shot = Instantiate(guntama, gunpo.transform.position, gunpo.transform.rotation);

        shot.gameObject.GetComponent<EnemyBullet>().Boss = true;
        shot.gameObject.GetComponent<EnemyBullet>().tamaS = EnemyBullet.BulletType.Fireball;
        shot.gameObject.GetComponent<EnemyBullet>().DebugId = 2;

        if (facingRight == true)
        {
            shot.gameObject.GetComponent<EnemyBullet>().heroR = true;
        }
        else if (facingRight == false)
        {
            shot.gameObject.GetComponent<EnemyBullet>().heroR = false;
        }




        BossObject.gameObject.GetComponent<bosscl>().bukitama = tama - 1;

        yield return new WaitForSeconds(1);


        ATTIME = false;

        anim.SetBool("wkak", false);

        IsShooting = false;

        isRunning3 = false;
    }

    /// <summary>
    /// One hit effect per 0.2 s: damage sound, an explosion offset -1 to 1 in x and 0 to 1 in y,
    /// and a DamageTicks step that Update uses to switch to the stun.
    /// </summary>
    IEnumerator DamageBlast()
    {
        if (isRunning)
        {
            yield break;
        }

        isRunning = true;

        sund.PlayOneShot(DamageSound);

        float rx = Random.Range(-1f, 1f);
        float rf = Random.Range(0f, 1f);
        Vector3 bf = new Vector3(transform.position.x + rx, transform.position.y + rf, transform.position.z);
        Instantiate(ExploadObj, bf, Quaternion.identity);

        DamageTicks++;

        yield return new WaitForSeconds(0.2f);

        isRunning = false;
    }



    /// <summary>
    /// Same pattern every 0.3 s with the dedb clip, counting dedo toward DeathSequence.
    /// </summary>
    IEnumerator DeathBlast()
    {

        if (IsDeathEffectRunning)
        {
            yield break;
        }

        IsDeathEffectRunning = true;


        sund.PlayOneShot(dedb);

        float rx = Random.Range(-1f, 1f);
        float rf = Random.Range(0f, 1f);
        Vector3 bf = new Vector3(transform.position.x + rx, transform.position.y + rf, transform.position.z);
        Instantiate(ExploadObj, bf, Quaternion.identity);

        dedo++;

        yield return new WaitForSeconds(0.3f);

        IsDeathEffectRunning = false;
    }


    /// <summary>
    /// Waits 1 s, then sets stuckRecovered for Update; Update clears it on any frame the boss is
    /// moving, so a recovery that finishes after the boss is free has no effect.
    /// </summary>
    IEnumerator StuckRecovery()
    {
        if (isRunning2)
        {
            yield break;
        }

        isRunning2 = true;

        Debug.Log("エラーが起きた");


        yield return new WaitForSeconds(1);
        stuckRecovered = 1;

        Debug.Log("エラーEND");

        isRunning2 = false;

    }
}
