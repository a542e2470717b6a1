/*
 * Moves a 2D character from player input. Each frame, Update probes below the body to decide
 * whether it stands on ground or an enemy, and it records a jump request. FixedUpdate then applies
 * the jump, turns the body toward the input direction and sets horizontal velocity. Input is read
 * only while standing, so in the air horizontal velocity is zeroed. Nothing moves once HP is 0 or
 * below.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
    public LayerMask ground;
    public LayerMask teki;
    Rigidbody2D rid2;
    private bool grounded1;
    private bool onEnemy;
    public float  Horizontal;
    public float walkForce = 5.0f;
    public float flyForce = 10.0f;
    public bool stopfly;
    public bool facingRight;
    public int HP = 5;
    bool jump;

    void Start () {
        rid2 = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        //接地に関するメソッド
        grounded1 = Physics2D.Linecast(transform.position, transform.position - transform.up * 0.7f, ground);
        // Both probes cast 0.7 units along local down from the body's centre.
        onEnemy = Physics2D.Linecast(transform.position, transform.position - transform.up * 0.7f, teki);

        if (grounded1 || onEnemy)
        {
            stopfly = false;
        }
        else if (!grounded1)
        {
            stopfly = true;
        }

        //ジャンプ
        if (Input.GetButtonDown("Jump") && grounded1 && !stopfly)
        {
            // The request is stored for FixedUpdate, so a press seen in Update still takes effect
            // at the next physics step.
            jump = true;
        }
    }

    void FixedUpdate()
    {
        if (HP > 0)
        {
            //入力情報の取得
            if (!stopfly)
            {
                Horizontal = Input.GetAxis("Horizontal");
            }
            else
            {
                Horizontal = 0;
            }
            //反転に関する処理（移動ベクトルのX値=0などでも使えます）
            //右を向いているのに、左に動こうとしている、もしくはその逆が起こった時に反転を行う
            if (Horizontal > 0 && !facingRight || Horizontal < 0 && facingRight)
            {
                facingRight = Horizontal > 0;
                if (facingRight == true)
                {
                    transform.localRotation = new Quaternion(0, 0, 0, 1);
                }
                else if (facingRight == false)
                {
                    // (0,1,0,0) is a 180° turn about y, which mirrors the body to face left.
                    transform.localRotation = new Quaternion(0, 1, 0, 0);
                }

            }
            //ジャンプ
            if (jump)
            {
                // This replaces the whole velocity. Its x part is overwritten just below.
                rid2.velocity = new Vector2(0, flyForce);
                jump = false;
            }
            //X方向の単純な移動
            rid2.velocity = new Vector2(0, rid2.velocity.y);
            if (facingRight == false)
            {
                //単純な移動（上下の移動に変更があった場合は条件からはじくと良いです）
                rid2.velocity = new Vector2(Horizontal * walkForce, rid2.velocity.y);

            }
            if (facingRight == true)
            {
                //単純な移動（上下の移動に変更があった場合は条件からはじくと良いです）
                rid2.velocity = new Vector2(Horizontal * walkForce, rid2.velocity.y);

            }
        }
    }
}
