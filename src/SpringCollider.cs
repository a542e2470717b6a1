/*
 * Draws a green wire sphere of the set radius at this object's position while it is selected in
 * the editor.
 */
using UnityEngine;

public class SpringCollider : MonoBehaviour
{
	public float radius = 0.5f;

	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere( this.transform.position, radius );
	}
}
