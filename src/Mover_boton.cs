/*
 * Runs a loop forever: it waits tiempo_empezar seconds, activates initGameObject, and slides it
 * toward this object at speed units per second until they are 1 unit apart, then snaps it into
 * place.
 */
using UnityEngine;
using System.Collections;

public class Mover_boton : MonoBehaviour {
	public GameObject initGameObject;

	public float tiempo_empezar;


	public float speed;

	// Use this for initialization
	void Start () {
		StartCoroutine (move (tiempo_empezar));
	}

	IEnumerator move(float time) {
		while (true) {
		yield return new WaitForSeconds(time);
		initGameObject.SetActive (true);
			while (Vector3.Distance(initGameObject.transform.position, this.gameObject.transform.position) > 1.0f)
				{
				initGameObject.transform.position = Vector3.MoveTowards (initGameObject.transform.position, this.gameObject.transform.position, Time.deltaTime * speed);

			
			// A short fixed wait between steps; the step size still scales with Time.deltaTime.
			yield return new WaitForSeconds(0.01f);
		}
			initGameObject.transform.position = this.gameObject.transform.position;
	
		}
}
}
