/*
 * Launches a 3D pellet once, sets its material from buki, and removes it after three seconds.
 * Start picks the material. The first Update gives it one diagonal upward velocity with a random
 * sideways z part, and from then on only the Rigidbody moves it.
 */
using UnityEngine;
using System.Collections;

public class PelletProjectile : MonoBehaviour {
    public enum PelletKind {
        HUTU =0,
        Ball,
        Bazooka,
        Fireball,
        Lightning,
        Lance,
        Lazer,
        Pulse,
        Sabre
    }

    public PelletKind buki;
    public Material DefaultMaterial;
    public Material LightningMaterial;
    public Material LanceMaterial;
    public Material LazerMaterial;
    public Material PulseMaterial;
    public Material SabreMaterial;
    public Material PlainMaterial;
    MeshRenderer mr;
    Rigidbody rid;
    /// <summary>
    /// Launch flag, so the velocity and the expiry timer are set only on the first frame.
    /// </summary>
    int ount;
    int speed = 5;
    public bool heroR;

    void Start () {
        mr = GetComponent<MeshRenderer>();
        rid = GetComponent<Rigidbody>();
        ApplyMaterial();
    }

    void Update () {
        if (ount == 0) {
            // z is drawn from -1 to 1 before normalizing. With z = 0, (1, 1, 0) normalized times 5
            // is about (3.54, 3.54, 0). Larger z values shrink the x and y parts.
            Vector3 dfr = new Vector3 (1.0f, 1f, Random.Range(-1f,1f)).normalized;
            Vector3 dfl = new Vector3 (-1.0f, 1f, Random.Range(-1f, 1f)).normalized;
            // heroR true sends the pellet left.
            if (heroR == true) {
                rid.velocity = dfl * speed;
            } else if (heroR == false) {
                rid.velocity = dfr * speed; 
            }
            StartCoroutine ("Expire");
            ount = 1;
        }
    }

    /// <summary>
    /// Ball, Bazooka and Fireball share DefaultMaterial, and HUTU gets PlainMaterial.
    /// </summary>
    void ApplyMaterial () {
        if (buki == PelletKind.Ball) {
            mr.material = DefaultMaterial;
        } else if (buki == PelletKind.Bazooka) {
            mr.material = DefaultMaterial;
        } else if (buki == PelletKind.Fireball) {
            mr.material = DefaultMaterial;
        } else if (buki == PelletKind.Lightning) {
            mr.material = LightningMaterial;
        } else if (buki == PelletKind.Lance) {
            mr.material = LanceMaterial;
        } else if (buki == PelletKind.Lazer) {
            mr.material = LazerMaterial;
        } else if (buki == PelletKind.Pulse) {
            mr.material = PulseMaterial;
        } else if (buki == PelletKind.Sabre) {
            mr.material = SabreMaterial;
        } else if (buki == PelletKind.HUTU) {
            mr.material = PlainMaterial;
        }
    }

    IEnumerator Expire () {
        yield return new WaitForSeconds (3f);
        Destroy (this.gameObject);
    }
}
