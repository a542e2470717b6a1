/*
 * One spring bone. Its tip (child) keeps its place in the world when the bone moves, then springs
 * back toward the rest direction taken at Start. SpringManager calls UpdateSpring each LateUpdate
 * and sets cod; while cod is on, the tip is pushed out of every SpringCollider sphere. The bone is
 * then turned so that it points at the tip.
 */
using UnityEngine;

public class SpringBone : MonoBehaviour
{
    public Transform child;
    public SpringCollider[] colliders = new SpringCollider[0];
    public bool cod = true;
    public float stiffness = 100f;
    public float drag = 0.1f;
    public Vector3 force = Vector3.zero;
    public float radius = 0.05f;//先端の太さ

    Vector3 localDir;
    Quaternion restLocal;
    Vector3 currTip;
    Vector3 prevTip;

    void Start()
    {
        localDir = child.localPosition;
        restLocal = transform.localRotation;
        currTip = prevTip = child.position;
    }

    public void UpdateSpring()
    {
        float dt = Time.deltaTime;
        float len = localDir.magnitude;
        Quaternion rest = transform.parent != null ? transform.parent.rotation * restLocal : restLocal;
        Vector3 restDir = rest * localDir;
        Vector3 acc = (transform.position + restDir - currTip) * stiffness + force;
        Vector3 next = currTip + (currTip - prevTip) * (1f - drag) + acc * dt * dt;
        next = transform.position + (next - transform.position).normalized * len;
        if (cod)
        {
            for (int i = 0; i < colliders.Length; i++)
            {
                Vector3 d = next - colliders[i].transform.position;
                float r = colliders[i].radius + radius;
                if (d.magnitude < r)
                {
                    next = colliders[i].transform.position + d.normalized * r;
                    next = transform.position + (next - transform.position).normalized * len;
                }
            }
        }
        prevTip = currTip;
        currTip = next;
        transform.rotation = Quaternion.FromToRotation(restDir, next - transform.position) * rest;
    }
}
