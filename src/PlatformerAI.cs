/*
 * Runs a walker enemy through a four-state machine in Update. Each frame it probes the floor on
 * the ground layer and the walls on the ground2 layer. In stat it walks sideways in a direction
 * redrawn every 3 seconds, or forced away from a wall. At fixed X spots on each floor band it
 * flips a coin to jump. jamp rises with a shrinking per-frame step until a height threshold, jamp2
 * drifts sideways toward the next floor until a landing check passes, and Reset clears the spot
 * flags and returns to stat. itiwall, the band derived from Y, decides which spots and thresholds
 * apply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlatformerAI : MonoBehaviour
{
	/// <summary>
	/// 判定用レイヤー
	/// </summary>
    public LayerMask ground;
    /// <summary>
    /// ground is tested for floor contact, and ground2 is tested by the two side rays for walls.
    /// </summary>
    public LayerMask ground2;

    /// <summary>
    /// 地面確認
    /// </summary>
    private bool grounded;         
    private bool grounded1; //地面を歩いているか
    private bool wallOnLeft;                    //左側に壁があるか
    private bool wallOnRight;                    //右側に壁があるか
    private bool RLon;                //左右に指定があるか
    /// <summary>
    /// Y bands split at 4, 9, 14 and 19. block5 has no case in jump1 or jump2, so a walker there
    /// never jumps.
    /// </summary>
    public enum BlockZone                    //XYの坐標指定列挙型
    {
        block1,
        block2,
        block3,
        block4,
        block5
    }
    /// <summary>
    /// Normal cycle: stat, then jamp (rise), then jamp2 (sideways drift), then Reset, then back to
    /// stat.
    /// </summary>
    public enum WalkerState                //状態指定列挙型
    {
        stat,
        jamp,
        jamp2,
        Reset
    }
    /// <summary>
    /// Refreshed only in stat and Reset, so during a jump it keeps the starting floor and selects
    /// that floor's thresholds.
    /// </summary>
    public BlockZone itiwall;                //表示用現在地指定
    public WalkerState zyoutai;                //表示用状態指定

	/// <summary>
	/// 指定用
	/// </summary>
    float jumpPowor;
    /// <summary>
    /// Upward step in world units on the first jamp frame. jumpGrvity is subtracted before each
    /// step: 0.85, 0.80 and so on down to 0 after 18 frames, a total rise of 7.65, and then the
    /// steps turn negative.
    /// </summary>
    public float jumpPoworConst = 0.9f;
    public float jumpGrvity = 0.05f;
    /// <summary>
    /// Jump-spot flags set in jump1. jump3 reads them for the drift direction and jump2 reads them
    /// for the landing check. The digit is the floor, and hi/mi tells which spot set the flag.
    /// </summary>
    bool hi4;                                    //ジャンプ先指定
    bool mi4;
    bool hi2;
    bool mi2;
    bool hi3;
    bool mi3;
    /// <summary>
    /// Floor-1 spots: Far near x ±4.5, Near near x ±3.5. Left or Right gives the sign of x.
    /// </summary>
    public bool LeftBlock1FarReady;
    public bool LeftBlock1NearReady;
    public bool RightBlock1FarReady;
    public bool RightBlock1NearReady;
    /// <summary>
    /// Cleared while a jumprand draw is pending, so jump1 starts no second draw for the same spot.
    /// </summary>
    bool jap = true;                        //ジャンプ先決定指定
    /// <summary>
    /// True during jamp so jump2 may hand over to jamp2. False during jamp2 so the height check
    /// stops reselecting it.
    /// </summary>
    bool jap2 = true;                     //ジャンプ終着指定
    /// <summary>
    /// Cleared for 3 seconds by randtime after each direction draw.
    /// </summary>
    bool randtimewon = true;        //歩く方向の乱数を引けるか

    /// <summary>
    /// 動き決め
    /// </summary>
    public int intrandom;         //0～1の乱数変数宣言
    /// <summary>
    /// Horizontal step per stat frame, ±0.07. Set by rand1 in open space or by wolktime at a wall.
    /// </summary>
    float sayuu;                        //動き用の指定
    /// <summary>
    /// Sideways step per jamp2 frame, ±0.05 from jump3. Keeps its previous value if no spot flag is
    /// set.
    /// </summary>
    float jansayuu;                    //ジャンプ指定中の動き

    /// <summary>
    /// 現在位置
    /// </summary>
    float pox;
    float poy;

    // Use this for initialization
    void Start()
    {
        zyoutai = WalkerState.stat;        //現在の状態を初期化する
        // Reads the transform directly because poy is first filled in Update. The bands match
        // UpdateCurrentBlock, so y = 10 gives block3.
        float itiy = transform.position.y;            //表示用現在地を指定
        if (itiy > 19)
        {
            itiwall = BlockZone.block5;
        }
        else if (itiy <= 19 && itiy > 14)
        {
            itiwall = BlockZone.block4;
        }
        else if (itiy <= 14 && itiy > 9)
        {
            itiwall = BlockZone.block3;
        }
        else if (itiy <= 9 && itiy > 4)
        {
            itiwall = BlockZone.block2;
        }
        else if (itiy <= 4)
        {
            itiwall = BlockZone.block1;
        }
    }

    void Update()
    {
        //地面に触れたことを確認
        grounded1 = Physics2D.Linecast(transform.position, transform.position - (transform.up * 0.6f), ground);
        // The circle of radius 0.6 also catches floor contact that the single downward ray misses,
        // and stat moves only when either check is true.
        grounded = Physics2D.OverlapCircle(transform.position, 0.6f, ground);
        // 0.6-unit rays to the left and right along transform.right, so they follow the object's
        // rotation.
        wallOnLeft = Physics2D.Linecast(transform.position, transform.position - (transform.right * 0.6f), ground2);
        wallOnRight = Physics2D.Linecast(transform.position, transform.position + (transform.right * 0.6f), ground2);

        //坐標を確認
        pox = transform.position.x;
        poy = transform.position.y;

        //左右に指定があるとき
        if (wallOnLeft || wallOnRight)
        {
            RLon = true;
        }
        else
        {
            RLon = false;
        }

        // Started on every stat frame while a wall touches, so several wolktime runs can overlap.
        // Each one points sayuu away from the wall it sees.
        if (RLon == true && zyoutai == WalkerState.stat)
        {
            StartCoroutine("wolktime");
        }

        switch (zyoutai)
        {
            //モードが【スタート】のとき
            case WalkerState.stat:

                UpdateCurrentBlock();        //現在地の異常値を訂正

                // Refilled on every stat frame, so a jump triggered from stat always starts at
                // full power.
                jumpPowor = jumpPoworConst;        //ジャンプ力設定

                // rand1 does nothing while RLon is set, so the wall-forced direction is not
                // overwritten.
                rand1();        //歩くランダム

                //地面に居る時＝床を歩いている場合も、床でひっかる場合も
                if (grounded1 || grounded)
                {
                    //横方向
                    transform.Translate(Vector3.right * sayuu);

                    //ジャンプ起動準備
                    jump1();
                }
                break;

            //モードが【ジャンプ】のとき
            case WalkerState.jamp:

                jap2 = true;                                                                        //ジャンプ終着指定を戻して、ジャンプ終着をできるようにする                
                jumpPowor = jumpPowor - jumpGrvity;                                //ジャンプ中の重力
                transform.Translate(Vector3.up * jumpPowor);            //ジャンプ中の上昇
                jump2();                                                                                //ジャンプ指定関数起動
                break;

            //モードが【ジャンプ回数２】のとき
            case WalkerState.jamp2:

                jap2 = false;                                                                //ジャンプ終着指定
                jump3();                                                                    //ジャンプ指定時の値を返す
                // jamp2 adds no upward step; it only shifts sideways each frame.
                transform.Translate(Vector3.right * jansayuu);      //ジャンプ指定時の移動を適用
                jumpPowor = jumpPoworConst;                                //ジャンプ力を元に戻す
                jump2();                                                                    //ジャンプの仕様関数起動
                break;

            //モードが【スティ】のとき
            case WalkerState.Reset:

                // Re-derives the band from the landing height before the next stat frame looks for
                // spots.
                UpdateCurrentBlock();                                    //現在地の異常値を訂正

                //ジャンプ指定を解除
                hi4 = false;
                mi4 = false;
                hi2 = false;
                mi2 = false;
                hi3 = false;
                mi3 = false;
                LeftBlock1FarReady = false;
                LeftBlock1NearReady = false;
                RightBlock1FarReady = false;
                RightBlock1NearReady = false;

                // Clearing every flag first means the next jump starts with no stale direction or
                // landing target.
                zyoutai = WalkerState.stat;    //モードを【スタート】に変更
                break;
        }
    }

    /// <summary>
    /// 歩く方向を決める用の乱数
    /// </summary>
    public void rand1()
    {
        if (randtimewon == true)                        //randtimeの処理が終わってから実行
        {
            if (RLon == false)                        //壁際の処理ではない場合
            {
                // The integer Random.Range excludes its upper bound, so the result is only 0 or 1.
                intrandom = Random.Range(0, 2);        //0～1の乱数
                if (intrandom == 0)                    //0引けばマイナス方向
                {
                    sayuu = -0.07f;
                }
                else if (intrandom == 1)        //1引けばプラス方向
                {
                    sayuu = 0.07f;
                }
                // Blocks a new draw for 3 seconds, so the walker keeps one direction for that long
                // unless a wall changes it.
                StartCoroutine("randtime");
            }
        }
    }
    //動きの指定を取る間隔
    IEnumerator randtime()
    {
        randtimewon = false;
        yield return new WaitForSeconds(3);
        randtimewon = true;
    }
    //決まった方向への移動を記入
    IEnumerator wolktime()
    {
        // Reads wallOnLeft and wallOnRight 0.05 s later, as refreshed by later Updates. If the wall is gone by
        // then, sayuu stays as it was.
        yield return new WaitForSeconds(0.05f);
        if (wallOnLeft == true)
        {
            sayuu = 0.07f;
        }
        else if (wallOnRight == true)
        {
            sayuu = -0.07f;
        }
    }

    /// <summary>
    /// ジャンプする指定を行う
    /// </summary>
    public void jump1()
    {
        // Spots are 0.1 wide and walking steps are 0.07, so a walker crossing a spot always has at
        // least one frame inside it. A second frame is skipped because jap is already false.
        if (jap == true)
        {

            // There is no block5 case, so jump1 does nothing on the top band.
            switch (itiwall)
            {
                //現在地が【第1層】のとき
                case BlockZone.block1:

                    //X指定　左から4m55cmで止まる
                    if (pox <= -4.45f && pox >= -4.55f)
                    {
                        LeftBlock1FarReady = true;
                        StartCoroutine("jumprand");
                    }
                    //X指定　左から3m55cmで止まる
                    if (pox <= -3.45f && pox >= -3.55f)
                    {
                        LeftBlock1NearReady = true;
                        StartCoroutine("jumprand");
                    }
                    //X指定　右から4m55cmで止まる
                    if (pox >= 4.45f && pox <= 4.55f)
                    {
                        RightBlock1FarReady = true;
                        StartCoroutine("jumprand");
                    }
                    //X指定　右から3m55cmで止まる
                    if (pox >= 3.45f && pox <= 3.55f)
                    {
                        RightBlock1NearReady = true;
                        StartCoroutine("jumprand");
                    }
                    break;

                //現在地が【第2層】のとき
                case BlockZone.block2:

                    //X指定　左から9m55cmで止まる
                    if (pox <= -8.95f && pox >= -9.05f)
                    {
                        hi2 = true;
                        StartCoroutine("jumprand");
                    }
                    //X指定　右から9m55cmで止まる
                    if (pox >= 8.95f && pox <= 9.05f)
                    {
                        mi2 = true;
                        StartCoroutine("jumprand");
                    }
                    break;

                //現在地が【第3層】のとき
                case BlockZone.block3:

                    //X指定　左から2m51cmで止まる
                    if (pox <= -2.45f && pox >= -2.55f)
                    {
                        hi3 = true;
                        StartCoroutine("jumprand");
                    }
                    //X指定　右から2m51cmで止まる
                    if (pox >= 2.45f && pox <= 2.55f)
                    {
                        mi3 = true;
                        StartCoroutine("jumprand");
                    }
                    break;

                //現在地が【第4層】のとき
                case BlockZone.block4:

                    //X指定　左から9m55cmで止まる
                    if (pox <= -8.95f && pox >= -9.05f)
                    {
                        hi4 = true;
                        StartCoroutine("jumprand");
                    }
                    //X指定　右から9m55cmで止まる
                    if (pox >= 8.95f && pox <= 9.05f)
                    {
                        mi4 = true;
                        StartCoroutine("jumprand");
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// ジャンプするか、しないか
    /// </summary>
    /// <returns></returns>
    IEnumerator jumprand()
    {
        // This runs synchronously inside StartCoroutine, before jump1 returns. Walking continues
        // during the wait.
        jap = false;
        yield return new WaitForSeconds(0.05f);
        // This local shadows the field. 0 starts the jump; 1 drops every spot flag so the walker
        // keeps walking past.
        int intrandom = Random.Range(0, 2);
        if (intrandom == 0)
        {
            zyoutai = WalkerState.jamp;
        }
        else if (intrandom == 1)
        {
            hi4 = false;
            mi4 = false;
            hi2 = false;
            mi2 = false;
            hi3 = false;
            mi3 = false;
            LeftBlock1FarReady = false;
            LeftBlock1NearReady = false;
            RightBlock1FarReady = false;
            RightBlock1NearReady = false;
        }
        // Re-arms jump1. By then the walker has usually stepped out of the 0.1-wide spot.
        jap = true;
    }

    /// <summary>
    /// ジャンプの最低終着指定
    /// </summary>
    public void jump2()
    {
        // Each band has a rise threshold (5, 10, 15, 20) that moves jamp to jamp2 once, and a
        // landing check one unit lower. The landing check needs grounded1, the matching spot flag,
        // and x past a point toward the target. The checks run in order and the last match wins.
        switch (itiwall)
        {
            //現在地が【第1層】
            case BlockZone.block1:
                //Y指定　高さ5mから、指定無し
                if (poy >= 5 && jap2 == true)
                {
                    zyoutai = WalkerState.jamp2;
                }
                //Y指定　高さ4mから、左の平場、さらに左から4m55cmで止まる
                if (poy >= 4 && pox <= -6 && LeftBlock1FarReady == true && grounded1 == true)
                {
                    zyoutai = WalkerState.Reset;
                }
                //Y指定　高さ4mから、左の平場、さらに左から3m55cmで止まる
                if (poy >= 4 && pox >= -2 && LeftBlock1NearReady == true && grounded1 == true)
                {
                    zyoutai = WalkerState.Reset;
                }
                //Y指定　高さ4mから、右の平場、さらに右から4m55cmで止まる
                if (poy >= 4 && pox >= 6 && RightBlock1FarReady == true && grounded1 == true)
                {
                    zyoutai = WalkerState.Reset;
                }
                //Y指定　高さ4mから、右の平場、さらに右から3m55cmで止まる
                if (poy >= 4 && pox <= 2 && RightBlock1NearReady == true && grounded1 == true)
                {
                    zyoutai = WalkerState.Reset;
                }
                break;

            //現在地が【第2層】
            case BlockZone.block2:

                //Y指定　高さ10mから、指定無し
                if (poy >= 10 && jap2 == true)
                {
                    zyoutai = WalkerState.jamp2;
                }
                //Y指定　高さ9mから、左の平場、さらに左から9m55cmで止まる
                if (poy >= 9 && pox >= -7.5f && hi2 == true && grounded1 == true)
                {
                    zyoutai = WalkerState.Reset;
                }
                //Y指定　高さ9mから、右の平場、さらに右から9m55cmで止まる
                if (poy >= 9 && pox <= 7.5f && mi2 == true && grounded1 == true)
                {
                    zyoutai = WalkerState.Reset;
                }
                break;

            //現在地が【第3層】
            case BlockZone.block3:
                //Y指定　高さ15mから、指定無し
                if (poy >= 15 && jap2 == true)
                {
                    zyoutai = WalkerState.jamp2;
                }
                //Y指定　高さ14mから、真ん中寄りの平場、さらに左から2m55cmで止まる
                if (poy >= 14 && pox <= -4 && hi3 == true && grounded1 == true)
                {
                    zyoutai = WalkerState.Reset;
                }
                //Y指定　高さ14mから、真ん中寄りの平場、さらに右から2m55cmで止まる
                if (poy >= 14 && pox >= 4 && mi3 == true && grounded1 == true)
                {
                    zyoutai = WalkerState.Reset;
                }
                break;

            //現在地が【第4層】
            case BlockZone.block4:

                //Y指定　高さ20mから、指定無し
                if (poy >= 20 && jap2 == true)
                {
                    zyoutai = WalkerState.jamp2;
                }
                //Y指定　高さ19mから、左の平場、さらに左から9m55cmで止まる
                if (poy >= 19 && pox >= -7.5f && hi4 == true && grounded1 == true)
                {
                    zyoutai = WalkerState.Reset;
                }
                //Y指定　高さ19mから、右の平場、さらに右から9m55cmで止まる
                if (poy >= 19 && pox <= 7.5f && mi4 == true && grounded1 == true)
                {
                    zyoutai = WalkerState.Reset;
                }
                break;
        }
    }

    /// <summary>
    /// ジャンプ指定に合わせた動きを行う
    /// </summary>
    public void jump3()
    {
        //右方向へ移動
        if (hi4 == true || hi2 == true || mi3 == true || LeftBlock1NearReady == true || RightBlock1FarReady == true)
        {
            jansayuu = 0.05f;
        }
        else //左方向へ移動
        if (mi4 == true || mi2 == true || hi3 == true || LeftBlock1FarReady == true || RightBlock1NearReady == true)
        {
            jansayuu = -0.05f;
        }
    }

    //落下した場合や、現在地異常（-1など）だった場合、速やかに訂正
    public void UpdateCurrentBlock()
    {
        // The bands cover every Y, so itiwall is always set: poy = 9 gives block2 and 9.01 gives
        // block3.
        if (poy > 19)
        {
            itiwall = BlockZone.block5;
        }
        else if (poy <= 19 && poy > 14)
        {
            itiwall = BlockZone.block4;
        }
        else if (poy <= 14 && poy > 9)
        {
            itiwall = BlockZone.block3;
        }
        else if (poy <= 9 && poy > 4)
        {
            itiwall = BlockZone.block2;
        }
        else if (poy <= 4)
        {
            itiwall = BlockZone.block1;
        }
    }
}
