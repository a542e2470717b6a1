/*
 * Drives one projectile per object. Each frame, Update picks movement, damage and visuals from
 * tamaS and from whether the shot belongs to a minion, and it starts timers that end the object.
 * OnTriggerEnter2D applies damage by subtracting damege from a Hero, Enemy or bosscl found by tag
 * on the struck object, plays a per-kind hit sound, and usually destroys the bullet. Diagonal
 * shots deal no trigger damage. Instead, they and grounded Pillar shots spawn an Explosion prefab
 * and copy Boss and IsMinion onto it. The fields ount, audone and one are once-only flags that
 * keep per-frame code from repeating.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class EnemyBullet : MonoBehaviour {
    public enum BulletType {
        Diagonal = 0,
        Blast,
        Shuriken,
        Pillar,
        Shotgun,
        Lance,
        Laser,
        Fireball
    }

    public LayerMask ground;
    public LayerMask teki;
    public LayerMask helo;
    public LayerMask boss;
    public BulletType tamaS;
    public int speed = 10;
    public GameObject ExploadObj;
    public GameObject ExploadObj2;
    public GameObject BlastEffect;
    public GameObject ShurikenEffect;
    public GameObject ShotgunEffect;
    public GameObject PillarEffect;
    public GameObject FireballEffect;
    public GameObject LanceEffect;
    public GameObject LaserEffect;
    Rigidbody2D rid2;
    CircleCollider2D cld2;
    public BoxCollider2D boxCollider2D;
    /// <summary>
    /// Stage counter for Diagonal and Pillar shots. A value of 0 means the velocity is not yet set,
    /// 1 means launched, and 2 means the explosion was already spawned.
    /// </summary>
    public int ount;
    public bool heroR;
    public bool IsMinion = false;
    public bool Boss = false;
    public bool grounded = false;
    public bool grounded2 = false;
    public bool shtgout = false;
    public bool shtgout2 = false;
    public bool ShotgunFired = false;
    public int damege;
    public bool MuteSound;
    /// <summary>
    /// Set to 1 after the first trigger hit and never cleared. A bullet that survives a hit (the
    /// Laser) therefore damages only one target.
    /// </summary>
    int one;
    /// <summary>
    /// Set once the launch sound has been tried, so it is not replayed every frame.
    /// </summary>
    int audone;
    AudioSource sund;
    /// <summary>
    /// Must hold at least 14 clips, because indices up to 13 are read. Indices 4 and 8–13 are
    /// launch sounds, and the rest are hit sounds used by PlayHitSound.
    /// </summary>
    public AudioClip[] Sounds;
    /// <summary>
    /// Only appended to the hit log messages.
    /// </summary>
    public int DebugId;

    void Start () {
        rid2 = GetComponent<Rigidbody2D>();
        cld2 = GetComponent<CircleCollider2D>();
        boxCollider2D = GetComponent<BoxCollider2D>();
        sund = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Because this runs every frame, the non-Diagonal branches reassign velocity continuously,
    /// which holds a constant speed. They also start a new Expire timer each frame, and the first
    /// one to finish destroys the object 4 seconds after the first Update.
    /// </summary>
    void Update () {
        //弾の動きと消滅
        if (IsMinion) {
            if (tamaS == BulletType.Fireball) {
                FireballEffect.SetActive (true);
                damege = 2;
                if (audone == 0) {
                    // Random.Range with ints returns 0 to 9. The test pp <= 3 covers 4 of those 10
                    // values, so a minion fireball plays its launch sound 40% of the time.
                    int pp = Random.Range (0, 10);
                    if (pp <= 3) {
                        sund.PlayOneShot (Sounds[10]);
                    }
                    audone = 1;
                }
                if (heroR == true) {
                    // Both heroR branches give the same result. With speed 10 and the default
                    // fixed step of 0.02, this is 10 × 0.02 × -80 = -16 units per second,
                    // backwards along transform.right.
                    rid2.velocity = transform.right.normalized * speed * Time.fixedDeltaTime * -80f;
                } else if (heroR == false) {
                    rid2.velocity = transform.right.normalized * speed * Time.fixedDeltaTime * -80f;
                }
                // Minion fireballs end on touching either the ground or the teki layer within 0.15
                // units. Non-minion shots below check only ground.
                grounded = Physics2D.OverlapCircle (transform.position, 0.15f, ground);
                grounded2 = Physics2D.OverlapCircle (transform.position, 0.15f, teki);
                if (grounded || grounded2) {
                    Destroy (this.gameObject);
                }
                StartCoroutine ("Expire");
            } else if (tamaS == BulletType.Diagonal) {
                damege = 4;
                if (audone == 0) {
                    int pp = Random.Range (0, 10);
                    if (pp <= 3) {
                        sund.PlayOneShot (Sounds[9]);
                    }
                    audone = 1;
                }
                // Diagonal shots set velocity once and then fly freely. A minion shot with heroR
                // true goes up-left. With speed 10, the factor is 10 × 0.02 × 100 = 20, which
                // gives about (-14.1, 14.1).
                if (ount == 0) {
                    Vector2 dfr = new Vector2 (1.0f, 1f).normalized;
                    Vector2 dfl = new Vector2 (-1.0f, 1f).normalized;
                    if (heroR == true) {
                        rid2.velocity = dfl * speed * Time.fixedDeltaTime * 100f;
                    } else if (heroR == false) {
                        rid2.velocity = dfr * speed * Time.fixedDeltaTime * 100f;
                    }
                    ount = 1;
                }
                // A new BurstLater starts every frame. Its ount check lets only the first to
                // finish spawn the explosion.
                StartCoroutine ("BurstLater");
            }
        } else if (IsMinion == false || Boss) {
            if (tamaS == BulletType.Blast || tamaS == BulletType.Fireball) {
                if (tamaS == BulletType.Fireball) {
                    FireballEffect.SetActive (true);
                } else {
                    BlastEffect.SetActive (true);
                }
                damege = 2;
                if (audone == 0 && MuteSound == false) {
                    // Unlike the minion branch, launch sounds here always play unless MuteSound is
                    // set.
                    sund.PlayOneShot (Sounds[8]);
                    audone = 1;
                }
                if (heroR == true) {
                    rid2.velocity = transform.right.normalized * speed * Time.fixedDeltaTime * 80f;
                } else if (heroR == false) {
                    rid2.velocity = transform.right.normalized * speed * Time.fixedDeltaTime * 80f;
                }
                grounded = Physics2D.OverlapCircle (transform.position, 0.15f, ground);
                if (grounded) {
                    Destroy (this.gameObject);
                }
                StartCoroutine ("Expire");
            } else if (tamaS == BulletType.Diagonal) {
                damege = 4;
                if (audone == 0 && MuteSound == false) {
                    sund.PlayOneShot (Sounds[9]);
                    audone = 1;
                }
                if (ount == 0) {
                    if (Boss == true) {
                        // Boss diagonals are nearly flat. (1, 0.1) normalized is about (0.995,
                        // 0.0995), so with speed 10 and factor 60 the velocity is about (11.9,
                        // 1.19). Here heroR true goes right, which is the opposite of the minion
                        // mapping.
                        Vector2 dfr = new Vector2 (1.0f, 0.1f).normalized;
                        Vector2 dfl = new Vector2 (-1.0f, 0.1f).normalized;
                        if (heroR == true) {
                            rid2.velocity = dfr * speed * Time.fixedDeltaTime * 60f;
                        } else if (heroR == false) {
                            rid2.velocity = dfl * speed * Time.fixedDeltaTime * 60f;
                        }
                    } else if (Boss == false) {
                        // (1, 1) normalized times 12 gives about (8.49, 8.49).
                        Vector2 dfr = new Vector2 (1.0f, 1f).normalized;
                        Vector2 dfl = new Vector2 (-1.0f, 1f).normalized;
                        if (heroR == true) {
                            rid2.velocity = dfr * speed * Time.fixedDeltaTime * 60f;
                        } else if (heroR == false) {
                            rid2.velocity = dfl * speed * Time.fixedDeltaTime * 60f;
                        }
                    }
                    ount = 1;
                }
                StartCoroutine ("BurstLater");
            } else if (tamaS == BulletType.Shuriken) {
                ShurikenEffect.SetActive (true);
                damege = 4;
                // The collider is widened to 0.2, and the ground check below uses the same 0.2
                // radius.
                cld2.radius = 0.2f;
                if (audone == 0 && MuteSound == false) {
                    sund.PlayOneShot (Sounds[13]);
                    audone = 1;
                }
                if (heroR == true) {
                    // speed - 2 slows these shots. With speed 10, 8 × 0.02 × 80 gives 12.8 units
                    // per second.
                    rid2.velocity = transform.right.normalized * (speed - 2) * Time.fixedDeltaTime * 80f;
                } else if (heroR == false) {
                    rid2.velocity = transform.right.normalized * (speed - 2) * Time.fixedDeltaTime * 80f;
                }
                grounded = Physics2D.OverlapCircle (transform.position, 0.2f, ground);
                if (grounded) {
                    Destroy (this.gameObject);
                }
                StartCoroutine ("Expire");
            } else if (tamaS == BulletType.Pillar) {
                damege = 4;
                PillarEffect.SetActive (true);
                // Made Dynamic so gravity bends the one-time launch into an arc that can come down
                // onto the ground.
                rid2.bodyType = RigidbodyType2D.Dynamic;
                if (audone == 0 && MuteSound == false) {
                    sund.PlayOneShot (Sounds[12]);
                    audone = 1;
                }
                if (ount == 0) {
                    if (Boss) {
                        Vector2 dfr = new Vector2 (1f, 0.1f).normalized;
                        Vector2 dfl = new Vector2 (-1f, 0.1f).normalized;
                        if (heroR == true) {
                            rid2.velocity = dfr * speed * Time.fixedDeltaTime * 60f;
                        } else if (heroR == false) {
                            rid2.velocity = dfl * speed * Time.fixedDeltaTime * 60f;
                        }
                    } else if (Boss == false) {
                        Vector2 dfr = new Vector2 (1f, 1f).normalized;
                        Vector2 dfl = new Vector2 (-1f, 1f).normalized;
                        if (heroR == true) {
                            rid2.velocity = dfr * speed * Time.fixedDeltaTime * 60f;
                        } else if (heroR == false) {
                            rid2.velocity = dfl * speed * Time.fixedDeltaTime * 60f;
                        }
                    }
                    ount = 1;
                }
                grounded = Physics2D.OverlapCircle (transform.position, 0.15f, ground);
                if (grounded) {
                    // Started on every grounded frame. Burst spawns ExploadObj2 immediately, and
                    // the ount guard inside limits it to once.
                    StartCoroutine ("Burst");
                }
            } else if (tamaS == BulletType.Shotgun) {
                ShotgunEffect.SetActive (true);
                damege = 1;
                if (audone == 0 && MuteSound == false) {
                    sund.PlayOneShot (Sounds[4]);
                    audone = 1;
                }
                // The shotgun pellet is Dynamic with a tiny 0.05 radius, so after its initial push
                // it falls under physics.
                rid2.bodyType = RigidbodyType2D.Dynamic;
                cld2.radius = 0.05f;
                shtgout = Physics2D.OverlapCircle (transform.position, 0.1f, helo);
                shtgout2 = Physics2D.OverlapCircle (transform.position, 0.1f, boss);
                // A non-boss pellet ends on touching the helo layer, and a boss pellet ends on
                // touching the boss layer.
                if (shtgout && !Boss) {
                    Destroy (this.gameObject);
                }
                if (shtgout2 && Boss) {
                    Destroy (this.gameObject);
                }
                // FireShotgun keeps being started until it sets ShotgunFired after 0.2 seconds.
                // Until then, each frame re-applies the launch velocity.
                if (!ShotgunFired) {
                    StartCoroutine ("FireShotgun");
                }
                StartCoroutine ("Expire");
            } else if (tamaS == BulletType.Lance) {
                LanceEffect.SetActive (true);
                damege = 5;
                cld2.radius = 0.2f;
                if (audone == 0 && MuteSound == false) {
                    sund.PlayOneShot (Sounds[11]);
                    audone = 1;
                }
                if (heroR == true) {
                    rid2.velocity = transform.right.normalized * (speed - 2) * Time.fixedDeltaTime * 80f;
                } else if (heroR == false) {
                    rid2.velocity = transform.right.normalized * (speed - 2) * Time.fixedDeltaTime * 80f;
                }
                grounded = Physics2D.OverlapCircle (transform.position, 0.2f, ground);
                if (grounded) {
                    Destroy (this.gameObject);
                }
                StartCoroutine ("Expire");
            } else if (tamaS == BulletType.Laser) {
                LaserEffect.SetActive (true);
                // Laser hits are not destroyed by OnTriggerEnter2D, so the beam stays for its full
                // 1.5 seconds.
                damege = 7;
                if (heroR == true) {
                    // (0,0,0,1) is the identity rotation, and (0,1,0,0) is a 180° turn about y,
                    // which faces the beam left.
                    transform.localRotation = new Quaternion (0, 0, 0, 1);
                } else if (heroR == false) {
                    transform.localRotation = new Quaternion (0, 1, 0, 0);
                }
                boxCollider2D.enabled = true;
                StartCoroutine ("ExpireLaser");
            }
        }
    }

    /// <summary>
    /// Unlike Update, this velocity is not scaled by the fixed step. With speed 10 it is 14 units
    /// per second, with the sign chosen by heroR.
    /// </summary>
    IEnumerator FireShotgun () {
        if (heroR == true) {
            rid2.velocity = transform.right.normalized * (speed + 4);
        } else if (heroR == false) {
            rid2.velocity = - transform.right.normalized * (speed + 4);
        }
        yield return new WaitForSeconds (0.2f);
        ShotgunFired = true;
    }

    IEnumerator BurstLater () {
        // Waits 2 seconds. It spawns ExploadObj only if the shot is still at stage 1, then waits a
        // further 0.1 seconds before removing the bullet.
        yield return new WaitForSeconds (2f);
        if (ount == 1) {
            ount = 2;
            GameObject obj = Instantiate (ExploadObj, this.transform.position, Quaternion.identity);
            // The explosion receives Boss and IsMinion so it can tell where the shot came from.
            // The prefab must carry an Explosion component.
            obj.gameObject.GetComponent<Explosion> ().Boss = Boss;
            obj.gameObject.GetComponent<Explosion> ().IsMinionShot = IsMinion;
            yield return new WaitForSeconds (0.1f);
            Destroy (this.gameObject);
        }
    }

    IEnumerator Burst () {
        if (ount == 1) {
            ount = 2;
            GameObject obj = Instantiate (ExploadObj2, this.transform.position, Quaternion.identity);
            obj.gameObject.GetComponent<Explosion> ().Boss = Boss;
            obj.gameObject.GetComponent<Explosion> ().IsMinionShot = IsMinion;
            yield return new WaitForSeconds (0.1f);
            Destroy (this.gameObject);
        }
    }

    IEnumerator Expire () {
        yield return new WaitForSeconds (4f);
        Destroy (this.gameObject);
    }

    IEnumerator ExpireLaser () {
        yield return new WaitForSeconds (1.5f);
        Destroy (this.gameObject);
    }

    /// <summary>
    /// Picks the hit clip by kind and logs it with DebugId. Shotgun has no entry and plays nothing
    /// here.
    /// </summary>
    void PlayHitSound () {
        if (tamaS == BulletType.Blast) {
            sund.PlayOneShot (Sounds[0]);
            Debug.Log ("TT.Ta" + DebugId);
        } else if (tamaS == BulletType.Diagonal) {
            sund.PlayOneShot (Sounds[1]);
            Debug.Log ("TT.di" + DebugId);
        } else if (tamaS == BulletType.Fireball) {
            sund.PlayOneShot (Sounds[2]);
            Debug.Log ("TT.fb" + DebugId);
        } else if (tamaS == BulletType.Laser) {
            sund.PlayOneShot (Sounds[3]);
            Debug.Log ("TT.ll" + DebugId);
        } else if (tamaS == BulletType.Lance) {
            sund.PlayOneShot (Sounds[5]);
            Debug.Log ("TT.lt" + DebugId);
        } else if (tamaS == BulletType.Pillar) {
            sund.PlayOneShot (Sounds[6]);
            Debug.Log ("TT.pi" + DebugId);
        } else if (tamaS == BulletType.Shuriken) {
            sund.PlayOneShot (Sounds[7]);
            Debug.Log ("TT.sy" + DebugId);
        }
    }

    public void OnTriggerEnter2D (Collider2D col) {
        // Diagonal and Shotgun bullets never deal damage through this trigger.
        if (tamaS != BulletType.Diagonal && tamaS != BulletType.Shotgun) {
            if (col.gameObject.tag == "HELO" && one == 0) {
                // Only minion or boss shots hurt the Hero, and they also set its damge flag.
                if (IsMinion || Boss) {
                    Debug.Log ("ヒーローが弾を食らったら");
                    col.gameObject.GetComponent<Hero> ().HP -= damege;
                    col.gameObject.GetComponent<Hero> ().damge = true;
                    PlayHitSound ();
                    one = 1;
                    if (tamaS != BulletType.Laser) {
                        Destroy (this.gameObject);
                    }
                }
            }
            // Only non-minion shots hurt ZAKO-tagged enemies.
            if (col.gameObject.tag == "ZAKO" && !IsMinion && one == 0) {
                col.gameObject.GetComponent<Enemy> ().Health -= damege;
                PlayHitSound ();
                one = 1;
                if (tamaS != BulletType.Laser) {
                    Destroy (this.gameObject);
                }
            }
            // Only shots that are neither minion nor boss hurt the boss, and they also set its
            // dameg flag.
            if (col.gameObject.tag == "BOSS" && !IsMinion && !Boss && one == 0) {
                col.gameObject.GetComponent<bosscl> ().HP -= damege;
                Debug.Log ("BOSSが弾を食らったら");
                PlayHitSound ();
                one = 1;
                col.gameObject.GetComponent<bosscl> ().dameg = true;
                if (tamaS != BulletType.Laser) {
                    Destroy (this.gameObject);
                }
            }
        }
    }
}
