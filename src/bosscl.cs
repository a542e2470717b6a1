/*
 * Serves as the hit-taking body of a boss. Each frame it moves onto BossObject and writes its own
 * HP, ammo count, damage flag and a translated weapon kind onto the BossEnemy component. Trigger
 * hits from tagged non-boss bullets lower the HP kept here. Start sets HP and BossEnemy's speed
 * and jump speeds by stage. Once BossEnemy reports dedcoll, every listed skinned renderer is
 * disabled.
 */
using UnityEngine;
//----敵に繋がる
public class bosscl : MonoBehaviour
{
    /// <summary>
    /// Several names differ from BossEnemy's: Bubble maps to SingleShot, Bazooka to Blaster,
    /// TwinLaser to Laser, ZLaser to SpreadShot, Plasma to PiercingShot, and Spreadbeam to
    /// SonicBlast.
    /// </summary>
    public enum WeaponKind
    {
        HUTU, Bubble, Bazooka,Fireball,LongLaser,TwinLaser,ZLaser,Plasma,Spreadbeam
    }

    //----敵のゲームオブジェクト
    public GameObject BossObject;
    //------データ保持
    public int HP = 1;
    public int bukitama;
    public WeaponKind buki;
    public bool dameg;
    /// <summary>
    /// Set to 1 by the first counted hit. This class never resets it, so later hits count only if
    /// something else sets it back to 0.
    /// </summary>
    public int ones = 0;

    AudioSource sund;
    public AudioClip hitClip;

    public SkinnedMeshRenderer[] skinR;
    /// <summary>
    /// The index of the next renderer to disable. It persists, so each renderer is disabled once.
    /// </summary>
    int hiddenCount = 0;
    // Use this for initialization
    void Start()
    {
        sund = this.GetComponent<AudioSource>();

        //--ヒットポイント
        if (BossObject.GetComponent<BossEnemy>().stge==BossEnemy.StageLevel.Stage1)
        { 
            HP = 50;
            BossObject.GetComponent<BossEnemy>().speed = 10;//------スピード
            BossObject.GetComponent<BossEnemy>().JumpSpeedDown = 6;
            BossObject.GetComponent<BossEnemy>().JumpSpeedUp = 7;
        }
        else if (BossObject.GetComponent<BossEnemy>().stge == BossEnemy.StageLevel.Stage2)
        {
            HP = 60;
            BossObject.GetComponent<BossEnemy>().speed = 12;//------スピード
            BossObject.GetComponent<BossEnemy>().JumpSpeedDown = 6;
            BossObject.GetComponent<BossEnemy>().JumpSpeedUp = 7;
        }
        else if (BossObject.GetComponent<BossEnemy>().stge == BossEnemy.StageLevel.Stage3)
        {
            HP = 70;
            BossObject.GetComponent<BossEnemy>().speed = 13;//------スピード
            BossObject.GetComponent<BossEnemy>().JumpSpeedDown = 6;
            BossObject.GetComponent<BossEnemy>().JumpSpeedUp = 7;
        }
        else if (BossObject.GetComponent<BossEnemy>().stge == BossEnemy.StageLevel.Stage4)
        {
            HP = 80;
            BossObject.GetComponent<BossEnemy>().speed = 14;//------スピード
            BossObject.GetComponent<BossEnemy>().JumpSpeedDown = 6;
            BossObject.GetComponent<BossEnemy>().JumpSpeedUp = 7;
        }
        else if (BossObject.GetComponent<BossEnemy>().stge == BossEnemy.StageLevel.Stage5)
        {
            HP = 90;
            BossObject.GetComponent<BossEnemy>().speed = 15;//------スピード
            BossObject.GetComponent<BossEnemy>().JumpSpeedDown = 6;
            BossObject.GetComponent<BossEnemy>().JumpSpeedUp = 7;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (BossObject.GetComponent<BossEnemy>().dedcoll == true)
        {

            while (hiddenCount < skinR.Length)
            {
                skinR[hiddenCount].enabled = false;
                hiddenCount++;
            }
        }




        // While BossEnemy's HP is above zero, its HP is overwritten every frame by this class's
        // value. Example: HP 3 hit by SS2 becomes -1, that value is copied once, and then the sync
        // stops.
        if (BossObject.GetComponent<BossEnemy>().HP > 0)
        {



            //--ボスのポジション
            this.gameObject.transform.position = BossObject.gameObject.transform.position;


            //---データ送る
            BossObject.GetComponent<BossEnemy>().HP = HP;//--ヒットポイント
            BossObject.GetComponent<BossEnemy>().tama = bukitama;//--ボスのタマ数


            BossObject.GetComponent<BossEnemy>().damge = dameg;

            if (buki == WeaponKind.HUTU)
            {
                BossObject.GetComponent<BossEnemy>().buki = BossEnemy.WeaponKind.HUTU;
            }
            else if (buki == WeaponKind.Bubble)
            {
                BossObject.GetComponent<BossEnemy>().buki = BossEnemy.WeaponKind.SingleShot;
            }
            else if (buki == WeaponKind.Bazooka)
            {
                BossObject.GetComponent<BossEnemy>().buki = BossEnemy.WeaponKind.Blaster;
            }
            else if (buki == WeaponKind.Fireball)
            {
                BossObject.GetComponent<BossEnemy>().buki = BossEnemy.WeaponKind.Fireball;
            }
            else if (buki == WeaponKind.LongLaser)
            {
                BossObject.GetComponent<BossEnemy>().buki = BossEnemy.WeaponKind.LongLaser;
            }
            else if (buki == WeaponKind.TwinLaser)
            {
                BossObject.GetComponent<BossEnemy>().buki = BossEnemy.WeaponKind.Laser;
            }
            else if (buki == WeaponKind.ZLaser)
            {
                BossObject.GetComponent<BossEnemy>().buki = BossEnemy.WeaponKind.SpreadShot;
            }
            else if (buki == WeaponKind.Plasma)
            {
                BossObject.GetComponent<BossEnemy>().buki = BossEnemy.WeaponKind.PiercingShot;
            }
            else if (buki == WeaponKind.Spreadbeam)
            {
                BossObject.GetComponent<BossEnemy>().buki = BossEnemy.WeaponKind.SonicBlast;
            }
        }
    }

    //----ヒットポイント
    public void OnTriggerEnter2D(Collider2D col)
    {


        // The && order checks the tag first, so EnemyBullet is looked up only on SS-tagged
        // colliders. Bullets marked Boss never hurt the boss.
        if (col.gameObject.tag == "SS" && col.gameObject.GetComponent<EnemyBullet>().Boss == false && ones == 0)
        {

            Debug.Log("ショットガン");
            sund.PlayOneShot(hitClip);
            HP--;
            dameg = true;
            ones = 1;
            Destroy(col.gameObject);
        }

            // SS2 hits take 4 points instead of 1. For example, HP 50 drops to 46.
            if (col.gameObject.tag == "SS2" && col.gameObject.GetComponent<EnemyBullet>().Boss == false && ones == 0)
        {
                sund.PlayOneShot(hitClip);
            int sup = HP;
            HP = sup - 4;
            dameg = true;
            ones = 1;
            Destroy(col.gameObject);
        }
        
    }
}
