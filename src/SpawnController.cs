/*
 * Start makes one spawn attempt, and TrySpawn is public, so each call is a fresh roll. In the five
 * ordinary stages it draws two values from 0 to 9. The first roll decides whether the zako prefab
 * is cloned 2 units above this object. The second roll picks the clone's Enemy attack kind. The
 * stage also sets the clone's stte to 1 through 5. Boss stages pass none of the checks, so they
 * never spawn anything.
 */
using UnityEngine;

public class SpawnController : MonoBehaviour
{
    /// <summary>
    /// The five Boss values fall through every branch of TrySpawn.
    /// </summary>
    public enum Stage
    {
        Stage1,
        Stage2, Stage3,Stage4,Stage5,
        Boss1,Boss2,Boss3,Boss4,Boss5
    }
    public Stage stge;
    public GameObject zako;
	public GameObject hero;

    /// <summary>
    /// The second roll, used only to choose the clone's attack kind.
    /// </summary>
    int r2;
    /// <summary>
    /// The spawn roll, compared against rrs.
    /// </summary>
    int rs;
    /// <summary>
    /// The stage threshold. It keeps its old value on a Boss stage, but the outer check stops any
    /// spawn there.
    /// </summary>
    int rrs;
    Quaternion rotation = Quaternion.identity;
    void Start()
    {
        // Zero Euler angles leave the rotation as the identity, so clones spawn unrotated.
        rotation.eulerAngles = new Vector3(0, 0, 0);
        
        TrySpawn();
    }

    // Update is called once per frame
    void Update()
    {


        
    }
    public void TrySpawn() {
        // Random.Range with int bounds excludes the upper bound, so both rs and r2 fall in 0..9.
        rs = Random.Range(0, 10);
       r2 = Random.Range(0, 10);


        // The threshold is inclusive, so the spawn chance is (rrs+1)/10: Stage1 20%, Stage2 30%,
        // Stage3 and Stage4 40%, Stage5 50%.
        if (stge==Stage.Stage1)
        {
           
            rrs = 1;
        }
        else if (stge == Stage.Stage2)
        {
           
            rrs = 2;
        }
        else if (stge == Stage.Stage3)
        {
           
            rrs = 3;
        }
        else if (stge == Stage.Stage4)
        {
           
            rrs = 3;
        }
        else if (stge == Stage.Stage5)
        {
            
            rrs = 4;
        }


        if (stge == Stage.Stage1 || stge == Stage.Stage2 || stge == Stage.Stage3|| stge == Stage.Stage4 || stge == Stage.Stage5)
        {
            // Example: in Stage3, rrs is 3, so rs of 3 spawns a clone and rs of 4 spawns nothing.
            if (rs <= rrs)
            {
                GameObject ClonePrefeb=Instantiate(zako, new Vector3(this.transform.position.x, this.transform.position.y + 2.0f, this.transform.position.z), rotation);
				// With no hero assigned, the clone's heropo keeps whatever the prefab holds.
				if (hero != null) {
					ClonePrefeb.gameObject.GetComponent<Enemy> ().heropo = hero;
				}
                if (stge==Stage.Stage1)
                {
                    ClonePrefeb.gameObject.GetComponent<Enemy>().stte = 1;

                   
                    // Stage1 split: r2 0–5 gives Attack1 (60%), 6–7 gives Attack2 (20%), and 8–9
                    // gives Attack4 (20%). Every ladder below also covers all of 0..9, so each
                    // clone gets a kind.
                    if (r2 <= 5)
                    {
                     ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack1;
                    }
                    else if (r2>=8)
                    {
                     ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack4;
                    }
                    else if (r2 == 6 || r2 == 7)
                    {
                     ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack2;
                    }
                }
                else if (stge == Stage.Stage2)
                {
                    ClonePrefeb.gameObject.GetComponent<Enemy>().stte = 2;


                    // Stage2 split: 0–4 gives Attack1 (50%), 5–6 gives Attack2 (20%), 7 gives
                    // Attack3 (10%), and 8–9 gives Attack4 (20%).
                    if (r2 <= 4)
                    {
                     ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack1;
                    }
                    else if (r2 >= 8)
                    {
                     ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack4;
                    }
                    else if (r2 == 5 || r2 == 6)
                    {
                     ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack2;
                    }
                    else if (r2 == 7)
                    {
                     ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack3;
                    }
                }
                else if (stge == Stage.Stage3)
                {
                    ClonePrefeb.gameObject.GetComponent<Enemy>().stte = 3;


                    // Stage3 split: 0–4 gives Attack2 (50%), 5–6 gives Attack3 (20%), 7 gives
                    // Attack5 (10%), and 8–9 gives Attack4 (20%).
                    if (r2 <= 4)
                    {
                       ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack2;
                    }
                    else if (r2 >= 8)
                    {
                     ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack4;
                    }
                    else if (r2 == 5 || r2 == 6)
                    {
                     ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack3;
                    }
                    else if (r2 == 7)
                    {
                     ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack5;
                    }
                }
                else if (stge == Stage.Stage4)
                {
                    ClonePrefeb.gameObject.GetComponent<Enemy>().stte = 4;

                   
                    // Stage4 split: 0–3 gives Attack4 (40%), 4–5 gives Attack3 (20%), 6–7 gives
                    // Attack5 (20%), and 8–9 gives Attack2 (20%).
                    if (r2 <= 3)
                    {
                     ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack4;
                    }
                    else if (r2 >= 8)
                    {
                     ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack2;
                    }
                    else if (r2 == 4 || r2 == 5)
                    {
                     ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack3;
                    }
                    else if(r2 == 6 || r2 == 7)
                    {
                     ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack5;
                    }
                }
                else if (stge == Stage.Stage5)
                {
                    ClonePrefeb.gameObject.GetComponent<Enemy>().stte = 5;

                   
                    // Stage5 split: 0–4 gives Attack4 (50%), 5–7 gives Attack5 (30%), and 8–9
                    // gives Attack2 (20%).
                    if (r2 <= 4)
                    {
                     ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack4;
                    }
                    else if (r2 >= 8)
                    {
                     ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack2;
                    }
                    else if (r2 == 5 || r2 == 6 || r2 == 7)
                    {
                     ClonePrefeb.gameObject.GetComponent<Enemy>().ATAC = Enemy.AttackKind.Attack5;
                    } 
                }

            }
        }
    }
}
