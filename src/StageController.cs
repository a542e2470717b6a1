/*
 * Builds a regular stage's field of blocks at start-up and, once the stage's goal trigger fires,
 * starts the sequence that ends the stage. Start finds the shared "stet" object, copies its
 * current stage into stge and spawns the blocks. SpawnBlocks lays out two offset columns of random
 * blocks per row and passes the hero and stage to each block. Update watches only the goal trigger
 * that matches the current stage. On the first hit it flags the camera and hero, then GoalDelay
 * sets Stet.goll twelve seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageController : MonoBehaviour
{
    /// <summary>
    /// Only Stage1 to Stage5 spawn blocks and have a goal trigger. The Bonus values come from
    /// Stet's Boss ids and only make Update keep re-reading the stage.
    /// </summary>
    public enum StageKind
    {
        Stage1,
        Stage2,
        Stage3,
        Stage4,
        Stage5,
        Bonus1,
        Bonus2,
        Bonus3,
        Bonus4,
        Bonus5

    }
    public GameObject Hero;
    public GameObject camer;
    public GameObject Aste;
    public GameObject Bste;
    public GameObject Cste;
    public GameObject Dste;
    public GameObject Este;
    /// <summary>
    /// One trigger per regular stage, matched by number in the switch in Update, so a stage's goal
    /// is detected only by its own trigger.
    /// </summary>
    public GameObject GollTriggerOne;
    public GameObject GollTriggerTwo;
    public GameObject GollTriggerThree;
    public GameObject GollTriggerFour;
    public GameObject GollTriggerFive;
    public StageKind stge;


    /// <summary>
    /// i and i2 are the column and row counters of SpawnBlocks, kept as fields. Each for loop
    /// resets them before use.
    /// </summary>
    private int i;
    /// <summary>
    /// Last column index, inclusive, so each row has 81 columns 7 units apart, with x from 0 to
    /// 560.
    /// </summary>
    private int stLong=80;
    private int i2 = 1;
    /// <summary>
    /// Set when the goal sequence starts and reset only in Start, so the goal is handled at most
    /// once after each Start even while the trigger keeps reporting GOLL.
    /// </summary>
    private bool one;
    private bool isRunning;
    /// <summary>
    /// Found by name in Start; every stage read and the final goll write go through its Stet
    /// component.
    /// </summary>
    private GameObject stet;
    void Start()
    {
        // The order matters: stet must be found before the sync, and the sync must run before
        // SpawnBlocks because SpawnBlocks reads stge.
        stet = GameObject.Find("stet");
        one = false;
        SyncStageFromStet();
        SpawnBlocks();
    }

    void Update()
    {
        // While stge is a Bonus value, each frame re-reads the stage and calls SpawnBlocks. That
        // call does nothing for Bonus values, so blocks appear only on the frame Stet switches to
        // a regular stage, after which this test fails.
        if (stge >= StageKind.Bonus1) { SyncStageFromStet(); SpawnBlocks(); }
        switch (stge){
            case StageKind.Stage1:
                // The first frame this stage's trigger reports GOLL, the camera and hero are
                // flagged and the 12-second GoalDelay starts. The other four cases repeat this
                // with their own trigger.
                if (GollTriggerOne.GetComponent<gollcl>().GOLL && one == false)
                {
                    camer.gameObject.GetComponent<heroC>().OpeningPending = true;
                    Hero.gameObject.GetComponent<Hero>().heroOP = true;
                    StartCoroutine("GoalDelay");
                    one = true;
                }
                break;
            case StageKind.Stage2:
                if (GollTriggerTwo.GetComponent<gollcl>().GOLL && one == false)
                {
                    camer.gameObject.GetComponent<heroC>().OpeningPending = true;
                    Hero.gameObject.GetComponent<Hero>().heroOP = true;
                    StartCoroutine("GoalDelay");
                    one = true;
                }
                break;
            case StageKind.Stage3:
                if (GollTriggerThree.GetComponent<gollcl>().GOLL && one == false)
                {
                    camer.gameObject.GetComponent<heroC>().OpeningPending = true;
                    Hero.gameObject.GetComponent<Hero>().heroOP = true;
                    StartCoroutine("GoalDelay");
                    one = true;
                }
                break;
            case StageKind.Stage4:
                if (GollTriggerFour.GetComponent<gollcl>().GOLL && one == false)
                {
                    camer.gameObject.GetComponent<heroC>().OpeningPending = true;
                    Hero.gameObject.GetComponent<Hero>().heroOP = true;
                    StartCoroutine("GoalDelay");
                    one = true;
                }
                break;
            case StageKind.Stage5:
                if (GollTriggerFive.GetComponent<gollcl>().GOLL && one == false)
                {
                    camer.gameObject.GetComponent<heroC>().OpeningPending = true;
                    Hero.gameObject.GetComponent<Hero>().heroOP = true;
                    StartCoroutine("GoalDelay");
                    one = true;
                }
                break;

        }
        

    }
    /// <summary>
    /// Maps each Stet.StageId to the StageKind with the same number, with Boss ids becoming Bonus
    /// kinds. If stge2 matches none of them, stge keeps its previous value.
    /// </summary>
    public void SyncStageFromStet()
    {
        if(stet.gameObject.GetComponent<Stet>().stge2 == Stet.StageId.Stage1) { stge = StageKind.Stage1; }
        else if (stet.gameObject.GetComponent<Stet>().stge2 == Stet.StageId.Stage2) { stge = StageKind.Stage2; }
        else if (stet.gameObject.GetComponent<Stet>().stge2 == Stet.StageId.Stage3) { stge = StageKind.Stage3; }
        else if (stet.gameObject.GetComponent<Stet>().stge2 == Stet.StageId.Stage4) { stge = StageKind.Stage4; }
        else if (stet.gameObject.GetComponent<Stet>().stge2 == Stet.StageId.Stage5) { stge = StageKind.Stage5; }
        else if (stet.gameObject.GetComponent<Stet>().stge2 == Stet.StageId.Boss1) { stge = StageKind.Bonus1; }
        else if (stet.gameObject.GetComponent<Stet>().stge2 == Stet.StageId.Boss2) { stge = StageKind.Bonus2; }
        else if (stet.gameObject.GetComponent<Stet>().stge2 == Stet.StageId.Boss3) { stge = StageKind.Bonus3; }
        else if (stet.gameObject.GetComponent<Stet>().stge2 == Stet.StageId.Boss4) { stge = StageKind.Bonus4; }
        else if (stet.gameObject.GetComponent<Stet>().stge2 == Stet.StageId.Boss5) { stge = StageKind.Bonus5; }

    }
    public void SpawnBlocks()
    {
        // Bonus kinds fall through and spawn nothing.
        if(stge == StageKind.Stage1 || stge == StageKind.Stage2 || stge == StageKind.Stage3 || stge == StageKind.Stage4 || stge == StageKind.Stage5)
        {
            // Five rows, placed at y = 5 × row, so from 5 to 25.
            for (i2 = 1; i2<=5; i2++)
            {
                for (i = 0; i <= stLong; i++)
                {
                    // The integer overload of Random.Range excludes its maximum, so each roll is 0
                    // to 9.
                    int firstRoll = UnityEngine.Random.Range(0, 10);
                    int secondRoll = UnityEngine.Random.Range(0, 10);
                    // A blocks appear with chance (8 − row)/10, which is 70% on row 1 and 30% on
                    // row 5, so upper rows are sparser.
                    if (firstRoll <= 7- i2)
                    {
                        // For example, column 10 of row 2 puts A at (70, 10) and B halfway to the
                        // next column at (73.5, 10).
                        GameObject blockA = Instantiate(Aste, new Vector3(i * 7, i2 * 5,0f), Quaternion.identity);
                        blockA.gameObject.GetComponent<SpawnController>().hero = Hero;
                        // Each spawned block needs the hero reference and the
                        // SpawnController.Stage value of the same number as the current stage.
                        if (stge == StageKind.Stage1) { blockA.gameObject.GetComponent<SpawnController>().stge = SpawnController.Stage.Stage1; }
                        else if (stge == StageKind.Stage2) { blockA.gameObject.GetComponent<SpawnController>().stge = SpawnController.Stage.Stage2; }
                        else if (stge == StageKind.Stage3) { blockA.gameObject.GetComponent<SpawnController>().stge = SpawnController.Stage.Stage3; }
                        else if (stge == StageKind.Stage4) { blockA.gameObject.GetComponent<SpawnController>().stge = SpawnController.Stage.Stage4; }
                        else if (stge == StageKind.Stage5) { blockA.gameObject.GetComponent<SpawnController>().stge = SpawnController.Stage.Stage5; }
                    }
                    // B blocks use the second roll with chance (9 − row)/10, from 80% on row 1
                    // down to 40% on row 5.
                    if (secondRoll <= 8 - i2)
                    {
                        GameObject blockB = Instantiate(Bste, new Vector3(i * 7 + 3.5f, i2 * 5, 0f), Quaternion.identity);
                        blockB.gameObject.GetComponent<SpawnController>().hero = Hero;
                        if (stge == StageKind.Stage1) { blockB.gameObject.GetComponent<SpawnController>().stge = SpawnController.Stage.Stage1; }
                        else if (stge == StageKind.Stage2) { blockB.gameObject.GetComponent<SpawnController>().stge = SpawnController.Stage.Stage2; }
                        else if (stge == StageKind.Stage3) { blockB.gameObject.GetComponent<SpawnController>().stge = SpawnController.Stage.Stage3; }
                        else if (stge == StageKind.Stage4) { blockB.gameObject.GetComponent<SpawnController>().stge = SpawnController.Stage.Stage4; }
                        else if (stge == StageKind.Stage5) { blockB.gameObject.GetComponent<SpawnController>().stge = SpawnController.Stage.Stage5; }
                    }

                }
            }
        }

    }
    /// <summary>
    /// The guard drops overlapping starts. After 12 seconds it sets Stet.goll, and isRunning is
    /// cleared so a later call could run again.
    /// </summary>
    IEnumerator GoalDelay()
    {
        if (isRunning) { yield break; }
        isRunning = true;
        yield return new WaitForSeconds(12f);
        stet.gameObject.GetComponent<Stet>().goll = true;
        isRunning = false;
    }
}
