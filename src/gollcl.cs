/*
 * Acts as a goal trigger. Each frame it looks up the object named "stet" and sets a bonus from
 * Tier. When a HELO-tagged collider enters and stet exists, it flags FlagObject's sitaAA goal and
 * adds the bonus to the Stet score. It also copies PlayerObject's HP, ammo and translated weapon
 * kind onto Stet. The goal clip and GOLL follow whether or not stet was found.
 */
using UnityEngine;


public class gollcl : MonoBehaviour
{
    public enum GoalTier
    {
        Tier1,
        Tier2,
        Tier3,
        Tier4,
        Tier5
    }
    public GoalTier Tier;

    GameObject stet;
    public bool GOLL;//-----------ゴル判定

    public GameObject PlayerObject;
    public GameObject FlagObject;

    /// <summary>
    /// Recomputed every Update: Tier1 gives 10000 up to Tier5 giving 50000. It stays 0 if the goal
    /// is reached before the first Update.
    /// </summary>
    int tierBonus;

    AudioSource sund;
    public AudioClip goalClip;

    // Use this for initialization
    void Start()
    {
        sund = this.GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        // The lookup runs every frame and yields null while no object named "stet" exists.
        stet = GameObject.Find("stet");

        if (Tier==GoalTier.Tier1)
        {
            tierBonus = 10000;
            
        }
        else if (Tier == GoalTier.Tier2)
        {
            tierBonus = 20000;

        }
        else if (Tier == GoalTier.Tier3)
        {
            tierBonus = 30000;

        }
        else if (Tier == GoalTier.Tier4)
        {
            tierBonus = 40000;

        }
        else if (Tier == GoalTier.Tier5)
        {
            tierBonus = 50000;

        }

    }
    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "HELO")
        {

            if(stet != null) { 

                FlagObject.gameObject.GetComponent<sitaAA>().gool = true;

                // Example: a score of 120000 at a Tier3 goal becomes 150000. Each HELO entry adds
                // the bonus again.
                stet.gameObject.GetComponent<Stet>().Score = stet.gameObject.GetComponent<Stet>().Score + tierBonus;
                                                                                                        //--ヒットポイント
                stet.gameObject.GetComponent<Stet>().HP = PlayerObject.gameObject.GetComponent<Hero>().HP;

                // The stats come from PlayerObject, not from the entering collider, which is used
                // only for its tag.
                stet.gameObject.GetComponent<Stet>().TAMA = PlayerObject.gameObject.GetComponent<Hero>().bukitama;

                // Several names change: Bubble becomes BigBullet, Lance becomes TwinLaser, Lazer
                // becomes ZapLaser, and Spread becomes SuperBeam. A Hero kind not listed here
                // leaves Stet's buki unchanged.
                if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.HUTU)
                {
                    stet.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.HUTU;
                }
               else if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Bubble)
                {
                    stet.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.BigBullet;
                }
                else if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Bazooka)
                {
                    stet.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.Bazooka;
                }
                else if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Fireball)
                {
                    stet.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.Fireball;
                    
                }
                else if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.LongLaser)
                {
                    stet.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.LongLaser;
                }
                else if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Lance)
                {
                    stet.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.TwinLaser;
                }
                else if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Lazer)
                {
                    stet.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.ZapLaser;
                }
                else if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Plasma)
                {
                    stet.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.Plasma;
                }
                else if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Spread)
                {
                    stet.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.SuperBeam;
                }
            }



            sund.PlayOneShot(goalClip);
            GOLL = true;
        }
    }
}
