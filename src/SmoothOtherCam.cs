using UnityEngine;

public class SmoothOtherCam : MonoBehaviour {
	public Transform target;            //target a seguir
	private Vector3 offset;             //distancia entre target y camara
	public float smoothing = 5f;


	// Use this for initialization
	void Start () {
		offset = transform.position - target.position;
	}

	/// <summary>
	/// Each frame covers smoothing × deltaTime of the remaining distance. At 5 and 60 fps that is
	/// about 8%.
	/// </summary>
	void Update () {
		// Create a postion the camera is aiming for.
		Vector3 targetCamPos = target.position + offset;

		// Smoothly interpolate between the camera's current position
		// and it's target position.
		transform.position = Vector3.Lerp (transform.position, targetCamPos,
			smoothing * Time.deltaTime);

		// Keeps only the y rotation, zeroing pitch and roll.
		Vector3 currentAngle = transform.rotation.eulerAngles;
		currentAngle.x = 0;
		currentAngle.z = 0;
		transform.rotation = Quaternion.Euler (currentAngle);
	}
}
