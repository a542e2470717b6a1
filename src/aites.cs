/*
 * Drives a physics enemy that wanders and hops between floor bands. Each Update probes for ground
 * below and walls on either side, then runs the zyoutai state machine. In stat it picks a random
 * heading every 3 seconds and, at fixed x ranges on its band, jump1 records a jump window and
 * marker flag and jumprand decides after 0.2 s whether to switch to jamp. In jamp, UpdateJumping
 * sets jump inside the window, and jump2 moves to jamp2 once the band's height is reached and then
 * to Stay on landing. Stay recomputes the band, clears the markers and returns to stat.
 * FixedUpdate turns the wolk, jump and sayuu values into forces.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class aites : MonoBehaviour
{
    public enum Direction
    {
        hidari,
        stop,
        migi,
    }
    public enum EnemyState
    {
        stat,
        jamp,
        jamp2,
        Stay,
    }

    public enum BlockLevel
    {
        block1,
        block2,
        block3,
        block4,
        block5,
    }

    /// <summary>
    /// ground is probed below for footing and ground2 to each side for walls.
    /// </summary>
    public LayerMask ground;
    public LayerMask ground2;
    private Rigidbody2D rid2;
    /// <summary>
    /// Added upward on every physics step while grounded1 and jump are both true, not as a single
    /// impulse.
    /// </summary>
    public float flyForce = 270.0f;
    public float wolkForce = 10.0f;
    public float maxWalkSpeed = 3.0f;
    public bool grounded1;
    public bool grounded;
    public EnemyState zyoutai;
    public bool wolk;
    private bool wolk2;
    public bool jump;
    private float sayuu;
    /// <summary>
    /// jump is set while x lies within [JumpEndX, JumpStartX]; jump1 overwrites both values for
    /// each jump point.
    /// </summary>
    public float JumpStartX = -1.5f;
    public float JumpEndX = -2.5f;
    public float JumpHeight = 10f;
    public float JumpPush = -5f;
    private bool randtimewon = true;
    private bool jap = true;
    private bool jap2 = true;
    private float pox;
    private float poy;
    public bool WallOnLeft;
    public bool WallOnRight;
    private bool RLon;
    /// <summary>
    /// Encodes the first marker flag that is set, checked in order hi4, mi4, hi3, mi3, hi2, mi2,
    /// hi1a, hi1b, mi1a, mi1b; it keeps its last value when none is set.
    /// </summary>
    public int blokwoo;
    private bool hi4;
    private bool mi4;
    private bool hi2;
    private bool mi2;
    private bool hi3;
    private bool mi3;
    private bool hi1a;
    private bool hi1b;
    private bool mi1a;
    private bool mi1b;
    public Direction Facing;
    public BlockLevel itiwall;
    /// <summary>
    /// True when x is 0.01 or more, false otherwise.
    /// </summary>
    public bool lirf;

    void Start()
    {
        rid2 = GetComponent<Rigidbody2D>();
        zyoutai = EnemyState.stat;
        Facing = Direction.hidari;
        wolk2 = true;
        float y = transform.position.y;
        // Bands by y: above 19 is block5, above 14 block4, above 9 block3, above 4 block2,
        // otherwise block1. For example y = 10 gives block3. jump1 and jump2 have no block5 case,
        // so an enemy there only walks.
        if (y > 19f)
        {
            itiwall = BlockLevel.block5;
        }
        else if (y <= 19f && y > 14f)
        {
            itiwall = BlockLevel.block4;
        }
        else if (y <= 14f && y > 9f)
        {
            itiwall = BlockLevel.block3;
        }
        else if (y <= 9f && y > 4f)
        {
            itiwall = BlockLevel.block2;
        }
        else if (y <= 4f)
        {
            itiwall = BlockLevel.block1;
        }
    }

    void Update()
    {

        // Two ground probes of reach 0.6: a line straight down and a circle around the centre.
        // jump2 and the thrust in FixedUpdate use only the line result.
        grounded1 = Physics2D.Linecast(transform.position, transform.position - transform.up * 0.6f, ground);
        grounded = Physics2D.OverlapCircle(transform.position, 0.6f, ground);
        WallOnLeft = Physics2D.Linecast(transform.position, transform.position - transform.right * 0.6f, ground2);
        WallOnRight = Physics2D.Linecast(transform.position, transform.position + transform.right * 0.6f, ground2);

        pox = transform.position.x;
        poy = transform.position.y;
        if (hi4)
        {
            blokwoo = 1;
        }
        else if (mi4)
        {
            blokwoo = 2;
        }
        else if (hi3)
        {
            blokwoo = 3;
        }
        else if (mi3)
        {
            blokwoo = 4;
        }
        else if (hi2)
        {
            blokwoo = 5;
        }
        else if (mi2)
        {
            blokwoo = 6;
        }
        else if (hi1a)
        {
            blokwoo = 7;
        }
        else if (hi1b)
        {
            blokwoo = 8;
        }
        else if (mi1a)
        {
            blokwoo = 9;
        }
        else if (mi1b)
        {
            blokwoo = 10;
        }

        if (pox >= 0.01f)
        {
            lirf = true;
        }
        else if (pox < 0.01f)
        {
            lirf = false;
        }
        if (WallOnLeft || WallOnRight)
        {
            RLon = true;
        }
        else
        {
            RLon = false;
        }

        // Touching a wall starts a new wolktime on every frame that the contact lasts, so several
        // may be pending at once; each turns the enemy away from the wall after 0.05 s.
        if (RLon && zyoutai == EnemyState.stat)
        {
            StartCoroutine("wolktime");
        }
        if (RLon && zyoutai == EnemyState.jamp)
        {
            StartCoroutine("wolktime");
        }
        // sayuu is the sign of the walking force: migi pushes toward +x, hidari toward -x and stop
        // gives no force.
        if (Facing == Direction.migi)
        {
            sayuu = 1f;
        }
        else if (Facing == Direction.hidari)
        {
            sayuu = -1f;
        }
        else if (Facing == Direction.stop)
        {
            sayuu = 0f;
        }

        switch (zyoutai)
        {
            case EnemyState.stat:
                UpdateBlockFromPosition();

                rand1();//敵がランダムで歩くようにする
                if (grounded1 || grounded)
                {
                    wolk = true;
                    // Jump points are looked for only while standing on ground.
                    jump1();//敵がランダムでジャンプするようにする
                }
                break;
            case EnemyState.jamp:
                // jap2 lets jump2 switch to jamp2 once the enemy rises past its band's height.
                jap2 = true;
                UpdateJumping();
                jump2();
                break;

            case EnemyState.jamp2:
                // With jap2 false, jump2 only checks for landing. Thrust stops and jump3 turns the
                // enemy toward the side it jumped onto.
                jap2 = false;
                jump = false;
                jump3();
                wolk = true;
                jump2();
                break;
            case EnemyState.Stay:
                // After landing, the band is taken from the new y before the markers are cleared
                // and the enemy goes back to stat.
                UpdateBlockFromPosition();
                hi4 = false;
                mi4 = false;
                hi2 = false;
                mi2 = false;
                hi3 = false;
                mi3 = false;
                hi1a = false;
                hi1b = false;
                mi1a = false;
                mi1b = false;
                zyoutai = EnemyState.stat;
                break;
        }
    }

    /// <summary>
    /// The speed test before adding force compares signed velocity, so leftward motion always
    /// passes it. The clamp that follows caps the speed in both directions: with maxWalkSpeed 3, a
    /// velocity x of -4 becomes -3.
    /// </summary>
    void FixedUpdate()//敵の動き移動速度変更
    {
        if (grounded1 && jump)
        {
            rid2.AddForce(new Vector2(0, flyForce));
        }
        if (rid2.velocity.x < maxWalkSpeed && wolk)
        {
            rid2.AddForce(Vector2.right * sayuu * wolkForce);
        }

        if (Mathf.Abs(rid2.velocity.x) > maxWalkSpeed && wolk)
        {
            rid2.velocity = new Vector2(Mathf.Sign(rid2.velocity.x) * maxWalkSpeed, rid2.velocity.y);
        }
    }

    public void rand1()
    {
        // A new heading is drawn at most every 3 seconds and never while touching a wall, so the
        // wall turn from wolktime is not undone at once.
        if (randtimewon && !RLon)
        {
            int roll = Random.Range(0, 2);

            if (roll == 0)
            {
                Facing = Direction.hidari;

            }
            else if (roll == 1)
            {
                Facing = Direction.migi;
            }
            // randtime clears randtimewon before its first yield, so the gate closes within this
            // same call.
            StartCoroutine("randtime");
        }
    }

    IEnumerator randtime()
    {
        randtimewon = false;
        yield return new WaitForSeconds(3f);
        randtimewon = true;
    }

    /// <summary>
    /// For each band, the first check fires on rising to the band's floor plus one (5 for block1)
    /// and switches to jamp2. The later checks need the matching marker, an x on the landing side
    /// and grounded1. For example, on block1 with hi1a set, landing at y 4.2 and x -6.5 gives Stay.
    /// </summary>
    public void jump2()
    {
        switch (itiwall)
        {
            case BlockLevel.block1:
                if (poy >= 5f && jap2)
                {
                    zyoutai = EnemyState.jamp2;
                }
                if (poy >= 4f && pox <= -6f && hi1a && grounded1)
                {
                    zyoutai = EnemyState.Stay;
                }
                if (poy >= 4f && pox >= -2f && hi1b && grounded1)
                {
                    zyoutai = EnemyState.Stay;
                }
                if (poy >= 4f && pox >= 6f && mi1a && grounded1)
                {
                    zyoutai = EnemyState.Stay;
                }
                if (poy >= 4f && pox <= 2f && mi1b && grounded1)
                {
                    zyoutai = EnemyState.Stay;
                }
                break;
            case BlockLevel.block2:
                if (poy >= 10f && jap2)
                {
                    zyoutai = EnemyState.jamp2;
                }
                if (poy >= 9f && pox >= -7.5f && hi2 && grounded1)
                {
                    zyoutai = EnemyState.Stay;
                }
                if (poy >= 9f && pox <= 7.5f && mi2 && grounded1)
                {
                    zyoutai = EnemyState.Stay;
                }

                break;
            case BlockLevel.block3:
                if (poy >= 15f && jap2)
                {
                    zyoutai = EnemyState.jamp2;
                }
                if (poy >= 14f && pox <= -4f && hi3 && grounded1)
                {
                    zyoutai = EnemyState.Stay;
                }
                if (poy >= 14f && pox >= 4f && mi3 && grounded1)
                {
                    zyoutai = EnemyState.Stay;
                }
                break;
            case BlockLevel.block4:
                if (poy >= 20f && jap2)
                {
                    zyoutai = EnemyState.jamp2;
                }
                if (poy >= 19f && pox >= -7.5f && hi4 && grounded1)
                {
                    zyoutai = EnemyState.Stay;
                }
                if (poy >= 19f && pox <= 7.5f && mi4 && grounded1)
                {
                    zyoutai = EnemyState.Stay;
                }
                break;
        }
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so WallOnLeft alone is enough for the first branch. When
    /// the stalled-in-air test is true without any wall, the first branch wins and the enemy turns
    /// migi.
    /// </summary>
    public void UpdateJumping()
    {
        if (pox <= JumpStartX && pox >= JumpEndX)
        {
            wolk = false;
            jump = true;
            Debug.Log("jump1");
        }
        if (!grounded1 && grounded && rid2.velocity.x == 0 || WallOnLeft)
        {
            wolk = true;
            jump = false;
            Facing = Direction.migi;
        }
        else if (!grounded1 && grounded && rid2.velocity.x == 0 || WallOnRight)
        {
            wolk = true;
            jump = false;
            Facing = Direction.hidari;
        }
    }

    /// <summary>
    /// jap is read once, at the top. Since StartCoroutine runs jumprand up to its first yield at
    /// once, jap is false before the next frame. Ranges are inclusive, so on block1 at x exactly -4
    /// the first two both match: both hi1a and hi1b are set, and the second range's window values
    /// are kept.
    /// </summary>
    public void jump1()
    {
        if (jap)
        {
            switch (itiwall)
            {
                case BlockLevel.block1:
                    if (pox <= -4f && pox >= -4.5f)
                    {
                        JumpStartX = -4f;
                        JumpEndX = -4.5f;
                        JumpPush = -7f;
                        wolk = false;
                        hi1a = true;
                        StartCoroutine("jumprand");
                    }
                    if (pox <= -3.5f && pox >= -4f)
                    {
                        JumpStartX = -3.5f;
                        JumpEndX = -4f;
                        JumpPush = -1f;
                        wolk = false;
                        hi1b = true;
                        StartCoroutine("jumprand");
                    }
                    if (pox >= 4f && pox <= 4.5f)
                    {
                        JumpStartX = 4.5f;
                        JumpEndX = 4f;
                        JumpPush = 7f;
                        wolk = false;
                        mi1a = true;
                        StartCoroutine("jumprand");
                    }
                    if (pox >= 3.5f && pox <= 4f)
                    {
                        JumpStartX = 4f;
                        JumpEndX = 3.5f;
                        JumpPush = 1f;
                        wolk = false;
                        mi1b = true;
                        StartCoroutine("jumprand");
                    }
                    break;
                case BlockLevel.block2:
                    if (pox <= -9f && pox >= -9.5f)
                    {
                        JumpStartX = -9f;
                        JumpEndX = -9.5f;
                        JumpPush = -6f;
                        wolk = false;
                        hi2 = true;
                        StartCoroutine("jumprand");
                    }
                    if (pox >= 9f && pox <= 9.5f)
                    {
                        JumpStartX = 9.5f;
                        JumpEndX = 9f;
                        JumpPush = 6f;
                        wolk = false;
                        mi2 = true;
                        StartCoroutine("jumprand");
                    }
                    break;
                case BlockLevel.block3:
                    if (pox <= -1.2f && pox >= -2.5f)
                    {
                        JumpStartX = -1.2f;
                        JumpEndX = -2.5f;
                        JumpPush = -5f;
                        wolk = false;
                        hi3 = true;
                        StartCoroutine("jumprand");
                    }
                    if (pox >= 1.2f && pox <= 2.5f)
                    {
                        JumpStartX = 2.5f;
                        JumpEndX = 1.2f;
                        JumpPush = 5f;
                        wolk = false;
                        mi3 = true;
                        StartCoroutine("jumprand");
                    }
                    break;
                case BlockLevel.block4:
                    if (pox <= -9f && pox >= -9.5f)
                    {
                        JumpStartX = -9f;
                        JumpEndX = -9.5f;
                        JumpPush = -6f;
                        wolk = false;
                        hi4 = true;
                        StartCoroutine("jumprand");
                    }
                    if (pox >= 9f && pox <= 9.5f)
                    {
                        JumpStartX = 9.5f;
                        JumpEndX = 9f;
                        JumpPush = 6f;
                        wolk = false;
                        mi4 = true;
                        StartCoroutine("jumprand");
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Half the time the enemy commits to the jump; otherwise it clears all markers and keeps
    /// walking. jap is restored in both cases so new jump points can be picked up.
    /// </summary>
    IEnumerator jumprand()
    {
        jap = false;
        yield return new WaitForSeconds(0.2f);
        int roll = Random.Range(0, 2);
        if (roll == 0)
        {
            zyoutai = EnemyState.jamp;
        }
        else if (roll == 1)
        {
            hi4 = false;
            mi4 = false;
            hi2 = false;
            mi2 = false;
            hi3 = false;
            mi3 = false;
            hi1a = false;
            hi1b = false;
            mi1a = false;
            mi1b = false;
        }
        jap = true;

    }

    public void jump3()
    {
        // The marker from jump1 decides which way to face after reaching the top of the jump.
        if (hi4 || hi2 || mi3 || hi1b || mi1a)
        {
            Facing = Direction.migi;
        }
        else if (mi4 || mi2 || hi3 || hi1a || mi1b)
        {
            Facing = Direction.hidari;
        }
    }

    IEnumerator wolktime()
    {
        yield return new WaitForSeconds(0.05f);
        // The wall probes are read again after the delay, so a wall that is no longer touched
        // causes no turn.
        if (WallOnLeft)
        {
            Facing = Direction.migi;
        }
        else if (WallOnRight)
        {
            Facing = Direction.hidari;
        }
    }

    public void UpdateBlockFromPosition()
    {
        // Same bands as in Start, but using the y cached at the start of this Update.
        if (poy > 19f)
        {
            itiwall = BlockLevel.block5;
        }
        else if (poy <= 19f && poy > 14f)
        {
            itiwall = BlockLevel.block4;
        }
        else if (poy <= 14f && poy > 9f)
        {
            itiwall = BlockLevel.block3;
        }
        else if (poy <= 9f && poy > 4f)
        {
            itiwall = BlockLevel.block2;
        }
        else if (poy <= 4f)
        {
            itiwall = BlockLevel.block1;
        }
    }
}
