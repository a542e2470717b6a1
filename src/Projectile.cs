/*
 * Applies a hit when this trigger collider touches another object, choosing by IsEnemyShot: a hero
 * shot kills a "ZAKO" object or takes 5 HP from a "BOSS", and an enemy shot takes 5 HP from a
 * "HELO" object's Hero.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public bool IsEnemyShot;
    public GameObject Owner;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (!IsEnemyShot)
        {
            // A hit counts only while the owner's HP is above zero and its firing flag is set.
            // Clearing the flag on a hit means later contacts do nothing until firing is set
            // again.
            if (Owner.gameObject.GetComponent<Hero>().HP > 0)
            {
                if (col.gameObject.tag == "ZAKO" && Owner.gameObject.GetComponent<Hero>().firing)
                {
                    col.gameObject.GetComponent<Enemy>().Health = 0;
                    Owner.gameObject.GetComponent<Hero>().firing = false;
                }
                else if (col.gameObject.tag == "BOSS" && Owner.gameObject.GetComponent<Hero>().firing)
                {
                    col.gameObject.GetComponent<bosscl>().HP -= 5;
                    Owner.gameObject.GetComponent<Hero>().firing = false;
                }
            }
        }
        else if (IsEnemyShot)
        {
            // Mirrors the hero branch, using the BossEnemy owner's HP and IsShooting flag.
            if (Owner.gameObject.GetComponent<BossEnemy>().HP > 0)
            {
                if (col.gameObject.tag == "HELO" && Owner.gameObject.GetComponent<BossEnemy>().IsShooting)
                {
                    col.gameObject.GetComponent<Hero>().HP -= 5;
                    Owner.gameObject.GetComponent<BossEnemy>().IsShooting = false;
                }
            }
        }
    }
}
