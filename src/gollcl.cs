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

    GameObject bos;
    public bool GOLL;//-----------ゴル判定

    public GameObject PlayerObject;
    public GameObject FlagObject;

    int BDB;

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
        bos = GameObject.Find("stet");

        if (Tier==GoalTier.Tier1)
        {
            BDB = 10000;
            
        }
        else if (Tier == GoalTier.Tier2)
        {
            BDB = 20000;

        }
        else if (Tier == GoalTier.Tier3)
        {
            BDB = 30000;

        }
        else if (Tier == GoalTier.Tier4)
        {
            BDB = 40000;

        }
        else if (Tier == GoalTier.Tier5)
        {
            BDB = 50000;

        }

    }
    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "HELO")
        {

            if(bos != null) { 

                FlagObject.gameObject.GetComponent<sitaAA>().gool = true;

                bos.gameObject.GetComponent<Stet>().Score = bos.gameObject.GetComponent<Stet>().Score + BDB;
                                                                                                        //--ヒットポイント
                bos.gameObject.GetComponent<Stet>().HP = PlayerObject.gameObject.GetComponent<Hero>().HP;

                bos.gameObject.GetComponent<Stet>().TAMA = PlayerObject.gameObject.GetComponent<Hero>().bukitama;

                if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.HUTU)
                {
                    bos.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.HUTU;
                }
               else if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Bubble)
                {
                    bos.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.BigBullet;
                }
                else if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Bazooka)
                {
                    bos.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.Bazooka;
                }
                else if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Fireball)
                {
                    bos.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.Fireball;
                    
                }
                else if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.LongLaser)
                {
                    bos.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.LongLaser;
                }
                else if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Lance)
                {
                    bos.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.TwinLaser;
                }
                else if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Lazer)
                {
                    bos.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.ZapLaser;
                }
                else if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Plasma)
                {
                    bos.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.Plasma;
                }
                else if (PlayerObject.gameObject.GetComponent<Hero>().buki == Hero.WeaponType.Spread)
                {
                    bos.gameObject.GetComponent<Stet>().buki = Stet.WeaponType.SuperBeam;
                }
            }



            sund.PlayOneShot(goalClip);
            GOLL = true;
        }
    }
}
