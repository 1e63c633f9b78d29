/*
 * Makes this object turn toward a tagged target while keeping only its yaw, and hides its child
 * mesh once it comes within DistanceToHide; getNewTarget shows the mesh again and switches the
 * target.
 */
using UnityEngine;
using System.Collections;


public class Helper : MonoBehaviour
{

	GameObject Target;
	public float DistanceToHide;
	bool Started;

	/// <summary>
	/// Waits 0.02 s before looking up the target, and Update does nothing until Started is set.
	/// </summary>
	IEnumerator Start ()
	{
		yield return new WaitForSeconds (0.02f);
		Started = true;
		Target = GameObject.FindGameObjectWithTag ("Objetivo");
	}

	void Update ()
	{
		if (Started) {
			// Zeroing x and z leaves only the heading, which also flattens the pitch that LookAt
			// set on the previous frame.
			Vector3 rotation = this.transform.rotation.eulerAngles;
			rotation.x = 0;
			rotation.z = 0;
			transform.rotation = Quaternion.Euler (rotation);

			if (Target) {
				if (Vector3.Distance (transform.position, Target.transform.position) <= DistanceToHide) {
					GetComponentInChildren<MeshRenderer> ().enabled = false;
				} else {
					transform.LookAt (Target.transform.position);
				}
			}
		}
	}

	public void getNewTarget() {
		this.GetComponentInChildren<MeshRenderer> ().enabled = true;
		Target = GameObject.FindGameObjectWithTag("criminal");
	}

}
