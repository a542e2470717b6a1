/*
 * Keeps one persistent instance that carries HP, lives (Multiplier), TAMA, Score and weapon across
 * scene loads and steps the run through stages and bosses. Each Update reads the active scene
 * name. "start" and "serect" reset the run, "stt" moves stge2 from a BossN to the next stage, and
 * the "unreal" scenes set stge2 to the matching BossN and watch for the boss's death. The switch
 * on stge2 then pushes the stored state into the hero once per scene through PrepareHero and
 * ApplyStateToHero, and fades to the next scene once goll is set. TakeStateFromHero copies the
 * hero's state back when a goal or a boss kill is reached.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Stet : MonoBehaviour
{
    public enum WeaponType
    {
        HUTU,
        BigBullet,
        Bazooka,
        Fireball,
        LongLaser,
        TwinLaser,
        ZapLaser,
        Plasma,
        SuperBeam,
    }
    public enum StageId
    {
        Stage1,
        Stage2,
        Stage3,
        Stage4,
        Stage5,
        Boss1,
        Boss2,
        Boss3,
        Boss4,
        Boss5,
        Start2
    }
    /// <summary>
    /// Current place in the progression; the switch in Update uses it to pick the hero start
    /// position and the next scene to load.
    /// </summary>
    public StageId stge2;
    public WeaponType buki;
    public int HP;
    /// <summary>
    /// Copied to Hero.bukitama in ApplyStateToHero and read back from it in TakeStateFromHero.
    /// </summary>
    public int TAMA;
    public int Score = 0;
    /// <summary>
    /// Set to 1 by RestartStage. The first later frame with a living hero clears PlayerSpawned, so
    /// PrepareHero pushes state into the reloaded hero.
    /// </summary>
    public int nankaidead = 0;
    /// <summary>
    /// Sent to Hero.Lives and read back from it; it also scales the clear bonus in
    /// TakeStateFromHero.
    /// </summary>
    public int Multiplier = 5;
    public int SpareCounter;
    public bool goll = false;
    public bool one = false;
    public bool hpoff = false;
    public bool PlayerSpawned = false;
    public bool StartPositionSet = false;
    public bool PortalPositionSet = false;
    /// <summary>
    /// Follows the hero's dedon2 every frame in the "stt" and "unreal" scenes.
    /// </summary>
    public bool Gover = false;
    /// <summary>
    /// While the hero is down, setting this makes Update call RestartStage, which clears it again
    /// so the reload is requested only once.
    /// </summary>
    public bool replay = false;
    /// <summary>
    /// Raised every frame once the boss is dead and cleared when the clear is committed.
    /// </summary>
    public bool scoo;
    /// <summary>
    /// Stet only clears these two flags. sconex must be true before a boss clear sets goll, and
    /// Boss5 also needs sconex2.
    /// </summary>
    public bool sconex = false;
    public bool sconex2 = false;

    private GameObject bos = null;
    private GameObject hero2 = null;
    private string nn;
    /// <summary>
    /// Makes the hero's intro flags be set only on the first "stt" frame. A boss clear resets it,
    /// so the next stage entry sets them again.
    /// </summary>
    private bool steOP = false;
    /// <summary>
    /// 0/1 latch: bossstOP is set once per boss scene entry and again after a respawn.
    /// </summary>
    private int bossOpeningSet = 0;
    /// <summary>
    /// Loaded from PlayerPrefs on the title scene; any nonzero value marks the hero with bossclea.
    /// </summary>
    private int bossCleared = 0;
    /// <summary>
    /// 0/1 latches that make TakeStateFromHero run once per boss kill and once per stage goal.
    /// </summary>
    private int bossStateTaken = 0;
    private int goalStateTaken = 0;
    private string key = "SavedText";
    private static Stet _instance = null;
    /// <summary>
    /// Resolved lazily: the first Stet found becomes the instance, and later Awake calls compare
    /// against it.
    /// </summary>
    private static Stet instance
    {
        get
        {
            return _instance ?? (_instance = FindObjectOfType<Stet>());
        }
    }
    void Awake()
    {
        // When a scene that holds another Stet is loaded, the copy destroys itself. Only the first
        // instance survives loads, so its carried state is kept.
        if (this != instance)//オブジェクトが複数実体化してるか
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {


    }

    void Update()
    {
        // Read every frame, so each branch below runs on every frame the scene is active, not just
        // once on entry.
        nn = SceneManager.GetActiveScene().name;
        if (nn == "start")
        {
            // The title scene resets the whole run and all scene latches every frame while it is
            // shown.
            HP = 100;
            Score = 0;
            bossStateTaken = 0;
            goalStateTaken = 0;
            buki = WeaponType.HUTU;
            bos = null;
            one = false;
            bossOpeningSet = 0;
            PlayerSpawned = false;
            StartPositionSet = false;
            PortalPositionSet = false;
            // Only Start2 and Boss5 wrap back to Stage1. A finished Boss1 stays Boss1 here, so the
            // next "stt" load turns it into Stage2 and continues the run.
            if (stge2 == StageId.Start2 || stge2 == StageId.Boss5)
            {
                stge2 = StageId.Stage1;
            }
            // PlayerPrefs.GetInt returns 0 when the key has never been saved, so bossCleared stays
            // 0 until a Boss1 or Boss5 clear writes 1.
            bossCleared = PlayerPrefs.GetInt(key);
        }
        else if (nn == "serect")
        {
            // The select scene resets HP, score and weapon but keeps stge2, so the chosen stage is
            // not changed here.
            HP = 100;
            Score = 0;
            buki = WeaponType.HUTU;
            bos = null;
            PlayerSpawned = false;
            StartPositionSet = false;
            PortalPositionSet = false;
        }
        else if (nn == "stt")
        {
            bos = null;
            one = false;
            bossStateTaken = 0;
            bossOpeningSet = 0;
            // The "stt" and "unreal" scenes need an object named "hero"; the GetComponent calls
            // below dereference it directly.
            hero2 = GameObject.Find("hero");
            // Each BossN advances to the stage after it, for example Boss2 becomes Stage3. Boss5
            // becomes Start2, which has no case in the switch below, so nothing is pushed to the
            // hero.
            if (stge2 == StageId.Boss1)
            {
                stge2 = StageId.Stage2;
            }
            else if (stge2 == StageId.Boss2)
            {
                stge2 = StageId.Stage3;
            }
            else if (stge2 == StageId.Boss3)
            {
                stge2 = StageId.Stage4;
            }
            else if (stge2 == StageId.Boss4)
            {
                stge2 = StageId.Stage5;
            }
            else if (stge2 == StageId.Boss5)
            {
                stge2 = StageId.Start2;
            }

            if (bossCleared != 0)
            {
                hero2.gameObject.GetComponent<Hero>().bossclea = true;
            }
            if (!steOP)
            {
                hero2.gameObject.GetComponent<Hero>().introActive = true;
                hero2.gameObject.GetComponent<Hero>().stgeon = true;
                steOP = true;
            }

            // goll is checked here before the switch below clears it, so the hero's state is
            // captured before the fade to the boss scene starts.
            if(goll && goalStateTaken == 0)
            {
                TakeStateFromHero();
                goalStateTaken = 1;
            }

            if (hero2.gameObject.GetComponent<Hero>().dedon2)
            {
                Gover = true;
                if (replay == true)
                {
                    RestartStage();
                }
            }
            else if (!hero2.gameObject.GetComponent<Hero>().dedon2)
            {
                Gover = false;
                // Runs on the first frame after a restart in which the hero is alive.
                if (nankaidead == 1)
                {
                    PlayerSpawned = false;
                    nankaidead = 0;
                }
            }


        }
        else if (nn == "unreal" || nn == "unreal2" || nn == "unreal3" || nn == "unreal4" || nn == "unreal5")
        {
            bos = GameObject.Find("boss");
            hero2 = GameObject.Find("hero");
            // Reset so the next stage's goal captures the hero state again.
            goalStateTaken = 0;
            if (bossCleared != 0)
            {
                hero2.gameObject.GetComponent<Hero>().bossclea = true;
            }
            if (bossOpeningSet == 0)
            {
                hero2.gameObject.GetComponent<Hero>().bossstOP = true;
                bossOpeningSet = 1;
            }
            // bos is null when the scene has no object named "boss". Once the clear is committed,
            // one stops this block from repeating until the title or "stt" scene clears it.
            if (bos != null && bos.gameObject.GetComponent<BossEnemy>().dead && !one)
            {
                if (bossStateTaken == 0)
                {
                    TakeStateFromHero();
                    bossStateTaken = 1;
                }
                scoo = true;
                if (sconex)
                {
                    // Boss5 needs both sconex and sconex2 before the clear is committed; the other
                    // bosses need only sconex.
                    if (stge2 == StageId.Boss5)
                    {
                        if (sconex2)
                        {
                            // Committing the clear re-arms the stage intro (steOP) and raises
                            // goll, which the switch below turns into a scene load in this same
                            // frame.
                            steOP = false;
                            goll = true;
                            scoo = false;
                            sconex2 = false;
                            sconex = false;
                            one = true;
                        }
                    }
                    else if (stge2 != StageId.Boss5)
                    {
                        steOP = false;
                        goll = true;
                        scoo = false;
                        sconex = false;
                        one = true;
                    }
                }
            }
            if (hero2.gameObject.GetComponent<Hero>().dedon2)
            {
                Gover = true;
                if (replay == true)
                {
                    RestartStage();
                }
            }
            else if (!hero2.gameObject.GetComponent<Hero>().dedon2)
            {
                Gover = false;
                if (nankaidead == 1)
                {
                    PlayerSpawned = false;
                    // Also resets the boss opening latch so bossstOP is set again for the
                    // respawned hero.
                    bossOpeningSet = 0;
                    nankaidead = 0;
                }
            }

            // Set from the scene name after the checks above, so the switch later in this frame
            // already sees the BossN value.
            if (nn == "unreal")
            {
                stge2 = StageId.Boss1;
            }
            else if (nn == "unreal2")
            {
                stge2 = StageId.Boss2;
            }
            else if (nn == "unreal3")
            {
                stge2 = StageId.Boss3;
            }
            else if (nn == "unreal4")
            {
                stge2 = StageId.Boss4;
            }
            else if (nn == "unreal5")
            {
                stge2 = StageId.Boss5;
            }
        }
        // hero2 is only assigned in "stt" and "unreal" scenes. After a scene change the old hero
        // object is destroyed, and Unity's null comparison on a destroyed object returns true, so
        // the switch is skipped on title and select screens.
        if (hero2 != null)
        {


            // Every case follows the same pattern: PrepareHero once per spawn, ApplyStateToHero
            // until the matching position flag is set, then on goll a 2-second fade to the next
            // scene.
            switch (stge2)//次のステージに移動する
            {
                case StageId.Stage1:
                    if (!PlayerSpawned)
                    {
                        PrepareHero();
                    }
                    if (!StartPositionSet)
                    {
                        ApplyStateToHero();
                    }
                    if (goll)
                    {
                        // A stage goal leads to its boss scene, for example Stage1 to "unreal".
                        // Clearing PortalPositionSet lets the boss scene place the hero.
                        FadeManager.Instance.LoadLevel("unreal", 2f);
                        goll = false;
                        PortalPositionSet = false;
                        Debug.Log("b1");
                    }
                    break;
                case StageId.Stage2:
                    if (!PlayerSpawned)
                    {
                        PrepareHero();
                    }
                    if (!StartPositionSet)
                    {
                        ApplyStateToHero();
                    }
                    if (goll)
                    {
                        FadeManager.Instance.LoadLevel("unreal2", 2f);
                        goll = false;
                        PortalPositionSet = false;
                        Debug.Log("b2");
                    }
                    break;
                case StageId.Stage3:
                    if (!PlayerSpawned)
                    {
                        PrepareHero();
                    }
                    if (!StartPositionSet)
                    {
                        ApplyStateToHero();
                    }
                    if (goll)
                    {
                        FadeManager.Instance.LoadLevel("unreal3", 2f);
                        goll = false;
                        PortalPositionSet = false;
                        Debug.Log("b3");
                    }
                    break;
                case StageId.Stage4:
                    if (!PlayerSpawned)
                    {
                        PrepareHero();
                    }
                    if (!StartPositionSet)
                    {
                        ApplyStateToHero();
                    }
                    if (goll)
                    {
                        FadeManager.Instance.LoadLevel("unreal4", 2f);
                        goll = false;
                        PortalPositionSet = false;
                        Debug.Log("b4");
                    }
                    break;
                case StageId.Stage5:
                    if (!PlayerSpawned)
                    {
                        PrepareHero();
                    }
                    if (!StartPositionSet)
                    {
                        ApplyStateToHero();
                    }
                    if (goll)
                    {
                        FadeManager.Instance.LoadLevel("unreal5", 2f);
                        goll = false;
                        PortalPositionSet = false;
                        Debug.Log("b5");
                    }
                    break;
                case StageId.Boss1:
                    if (!PlayerSpawned)
                    {
                        PrepareHero();
                    }
                    if (!PortalPositionSet)
                    {
                        ApplyStateToHero();
                    }
                    if (goll)
                    {
                        // Beating Boss1 saves the cleared flag under key and returns to the title;
                        // Boss2 to Boss4 return to "stt" for the next stage.
                        PlayerPrefs.SetInt(key, 1);
                        FadeManager.Instance.LoadLevel("start", 2f);
                        goll = false;
                        Debug.Log("sta");
                    }
                    break;
                case StageId.Boss2:
                    if (!PlayerSpawned)
                    {
                        PrepareHero();
                    }
                    if (!PortalPositionSet)
                    {
                        ApplyStateToHero();
                    }
                    if (goll)
                    {
                        FadeManager.Instance.LoadLevel("stt", 2f);
                        goll = false;
                        // Cleared so the next stage scene places the hero at the stage start.
                        StartPositionSet = false;
                        Debug.Log("s3");
                    }
                    break;
                case StageId.Boss3:
                    if (!PlayerSpawned)
                    {
                        PrepareHero();
                    }
                    if (!PortalPositionSet)
                    {
                        ApplyStateToHero();
                    }
                    if (goll)
                    {
                        FadeManager.Instance.LoadLevel("stt", 2f);
                        goll = false;
                        StartPositionSet = false;
                        Debug.Log("s4");
                    }
                    break;
                case StageId.Boss4:
                    if (!PlayerSpawned)
                    {
                        PrepareHero();
                    }
                    if (!PortalPositionSet)
                    {
                        ApplyStateToHero();
                    }
                    if (goll)
                    {
                        FadeManager.Instance.LoadLevel("stt", 2f);
                        goll = false;
                        StartPositionSet = false;
                        Debug.Log("s5");
                    }
                    break;
                case StageId.Boss5:
                    if (!PlayerSpawned)
                    {
                        PrepareHero();
                    }
                    if (!PortalPositionSet)
                    {
                        ApplyStateToHero();
                    }
                    if (goll)
                    {
                        // Boss5 ends the run the same way as Boss1: it saves the cleared flag and
                        // returns to the title.
                        PlayerPrefs.SetInt(key, 1);
                        FadeManager.Instance.LoadLevel("start", 2f);
                        goll = false;
                        Debug.Log("sta");
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Copies HP, lives, TAMA and weapon into the hero and picks a start position from stge2. Some
    /// weapons map across different names, for example BigBullet to Bubble and SuperBeam to Spread.
    /// Setting StartPositionSet or PortalPositionSet stops the switch in Update from calling this
    /// again in the same scene.
    /// </summary>
    public void ApplyStateToHero()//HPをヒーローに移動する
    {
        Debug.Log("HP <= hp");
        hero2.gameObject.GetComponent<Hero>().HP = HP;
        hero2.gameObject.GetComponent<Hero>().Lives = Multiplier;
        hero2.gameObject.GetComponent<Hero>().bukitama = TAMA;
        if (buki == WeaponType.HUTU)
        {
            hero2.gameObject.GetComponent<Hero>().buki = Hero.WeaponType.HUTU;
        }
        else if (buki == WeaponType.BigBullet)
        {
            hero2.gameObject.GetComponent<Hero>().buki = Hero.WeaponType.Bubble;
        }
        else if (buki == WeaponType.Bazooka)
        {
            hero2.gameObject.GetComponent<Hero>().buki = Hero.WeaponType.Bazooka;
        }
        else if (buki == WeaponType.Fireball)
        {
            hero2.gameObject.GetComponent<Hero>().buki = Hero.WeaponType.Fireball;
        }
        else if (buki == WeaponType.LongLaser)
        {
            hero2.gameObject.GetComponent<Hero>().buki = Hero.WeaponType.LongLaser;
        }
        else if (buki == WeaponType.TwinLaser)
        {
            hero2.gameObject.GetComponent<Hero>().buki = Hero.WeaponType.Lance;
        }
        else if (buki == WeaponType.ZapLaser)
        {
            hero2.gameObject.GetComponent<Hero>().buki = Hero.WeaponType.Lazer;
        }
        else if (buki == WeaponType.Plasma)
        {
            hero2.gameObject.GetComponent<Hero>().buki = Hero.WeaponType.Plasma;
        }
        else if (buki == WeaponType.SuperBeam)
        {
            hero2.gameObject.GetComponent<Hero>().buki = Hero.WeaponType.Spread;
        }

        // Every StageN uses one start point, Boss1 to Boss4 share another and Boss5 has its own.
        // Start2 matches no branch, so no position flag is set for it.
        if (stge2 == StageId.Stage1 || stge2 == StageId.Stage2 || stge2 == StageId.Stage3 || stge2 == StageId.Stage4 || stge2 == StageId.Stage5)
        {
            hero2.gameObject.GetComponent<Hero>().vect = new Vector3(-10f, 1.5f, 0f);
            StartPositionSet = true;
        }
        else if (stge2 == StageId.Boss1)
        {
            hero2.gameObject.GetComponent<Hero>().vect = new Vector3(0f, 10f, -1.5f);
            PortalPositionSet = true;
        }
        else if (stge2 == StageId.Boss2)
        {
            hero2.gameObject.GetComponent<Hero>().vect = new Vector3(0f, 10f, -1.5f);
            PortalPositionSet = true;
        }
        else if (stge2 == StageId.Boss3)
        {
            hero2.gameObject.GetComponent<Hero>().vect = new Vector3(0f, 10f, -1.5f);
            PortalPositionSet = true;
        }
        else if (stge2 == StageId.Boss4)
        {
            hero2.gameObject.GetComponent<Hero>().vect = new Vector3(0f, 10f, -1.5f);
            PortalPositionSet = true;
        }
        else if (stge2 == StageId.Boss5)
        {
            hero2.gameObject.GetComponent<Hero>().vect = new Vector3(3f, 15f, -1.5f);
            PortalPositionSet = true;
        }
    }

    /// <summary>
    /// Inverse of ApplyStateToHero. It also adds a clear bonus of 10000 plus 1000 per remaining
    /// life, using the lives just read: with Score 2000 and 3 lives the result is 2000 + 10000 +
    /// 3000 = 15000.
    /// </summary>
    void TakeStateFromHero()//HP を　hpに移動する
    {
        Debug.Log("HP => hp");
        HP = hero2.gameObject.GetComponent<Hero>().HP;
        Multiplier = hero2.gameObject.GetComponent<Hero>().Lives;
        TAMA = hero2.gameObject.GetComponent<Hero>().bukitama;
        Score = Score + 10000 + 1000 * Multiplier;
        if (hero2.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.HUTU)
        {
            buki = WeaponType.HUTU;
        }
        else if (hero2.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Bubble)
        {
            buki = WeaponType.BigBullet;
        }
        else if (hero2.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Bazooka)
        {
            buki = WeaponType.Bazooka;
        }
        else if (hero2.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Fireball)
        {
            buki = WeaponType.Fireball;
        }
        else if (hero2.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.LongLaser)
        {
            buki = WeaponType.LongLaser;
        }
        else if (hero2.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Lance)
        {
            buki = WeaponType.TwinLaser;
        }
        else if (hero2.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Lazer)
        {
            buki = WeaponType.ZapLaser;
        }
        else if (hero2.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Plasma)
        {
            buki = WeaponType.Plasma;
        }
        else if (hero2.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Spread)
        {
            buki = WeaponType.SuperBeam;
        }
    }

    /// <summary>
    /// Stage1 always starts a fresh run with 100 HP, 5 lives and zero score. Other stages reset
    /// only when hpoff is set and otherwise keep the carried state. The hero is then filled in and
    /// marked spawned so this runs once per scene.
    /// </summary>
    void PrepareHero()//HPを100にする
    {
        if (stge2 == StageId.Stage1)
        {
            Debug.Log("HP = 100");
            HP = 100;
            Multiplier = 5;
            Score = 0;
        }
        else if (hpoff)
        {
            ResetRun();
        }
        ApplyStateToHero();
        PlayerSpawned = true;
    }

    /// <summary>
    /// Same reset as the Stage1 branch of PrepareHero, and it also consumes hpoff.
    /// </summary>
    void ResetRun()
    {
        Debug.Log("HP = 100");
        HP = 100;
        Multiplier = 5;
        Score = 0;
        hpoff = false;
    }

    /// <summary>
    /// Reloads the scene for the current stge2 and leaves stge2 itself unchanged. Every StageN
    /// reloads "stt", which relies on stge2 to choose the stage. Start2 loads nothing but still
    /// sets nankaidead and clears replay.
    /// </summary>
    public void RestartStage()//リプレイさせる用
    {
        if (stge2 == StageId.Stage1)
        {
            stge2 = StageId.Stage1;
            FadeManager.Instance.LoadLevel("stt", 2f);
        }
        else if (stge2 == StageId.Stage2)
        {
            stge2 = StageId.Stage2;
            FadeManager.Instance.LoadLevel("stt", 2f);
        }
        else if (stge2 == StageId.Stage3)
        {
            stge2 = StageId.Stage3;
            FadeManager.Instance.LoadLevel("stt", 2f);
        }
        else if (stge2 == StageId.Stage4)
        {
            stge2 = StageId.Stage4;
            FadeManager.Instance.LoadLevel("stt", 2f);
        }
        else if (stge2 == StageId.Stage5)
        {
            stge2 = StageId.Stage5;
            FadeManager.Instance.LoadLevel("stt", 2f);
        }
        else if (stge2 == StageId.Boss1)
        {
            stge2 = StageId.Boss1;
            FadeManager.Instance.LoadLevel("unreal", 2f);
        }
        else if (stge2 == StageId.Boss2)
        {
            stge2 = StageId.Boss2;
            FadeManager.Instance.LoadLevel("unreal2", 2f);
        }
        else if (stge2 == StageId.Boss3)
        {
            stge2 = StageId.Boss3;
            FadeManager.Instance.LoadLevel("unreal3", 2f);
        }
        else if (stge2 == StageId.Boss4)
        {
            stge2 = StageId.Boss4;
            FadeManager.Instance.LoadLevel("unreal4", 2f);
        }
        else if (stge2 == StageId.Boss5)
        {
            stge2 = StageId.Boss5;
            FadeManager.Instance.LoadLevel("unreal5", 2f);
        }
        nankaidead = 1;
        replay = false;
    }

    /// <summary>
    /// Only the live instance clears the static reference, so destroying a duplicate in Awake
    /// leaves it in place.
    /// </summary>
    void OnDestroy()
    {
        if (this == instance)
        {
            _instance = null;
        }
    }
}
