using UnityEngine;

public class rota : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		rotacion ();
	}

	private void rotacion(){
		// Spins about the local z axis at 220 degrees per second, independent of frame rate.
		transform.Rotate (Vector3.forward, 220f * Time.deltaTime);
	}
}
