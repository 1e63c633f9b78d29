/*
 * Draws a sphere of radius 1 in the editor at this object and at every child transform.
 */
using UnityEngine;

public class DrawWaypointGizmos_Script : MonoBehaviour
{

	void OnDrawGizmos ()
	{
		Transform[] transforms = gameObject.GetComponentsInChildren<Transform> ();		
		foreach (Transform objeto in transforms) {
			Gizmos.DrawSphere (objeto.position, 1f);
		}
	}

}
