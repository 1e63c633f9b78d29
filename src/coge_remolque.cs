/*
 * When a "caballo"-tagged collider enters, plays a sound, deactivates this object so it fires only
 * once, pauses time, vibrates if enabled, and shows panel_cambio_tercio.
 */
using UnityEngine;

public class coge_remolque : MonoBehaviour {


	public AudioSource coge_remol;
	public GameObject panel_cambio_tercio;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider other)  {		
		if (other.CompareTag ("caballo")) {			
			reproduce_sonido (coge_remol);
			this.gameObject.SetActive (false);
			Globale.juego_pausado = true;
			Time.timeScale = 0;
			if (Globale.vibracion) {
				Vibration.Vibrate (100);
			}
			panel_cambio_tercio.SetActive (true);
		}
	}		

	/// <summary>
	/// Stops the clip first so it always replays from the start, and only when sound is enabled.
	/// </summary>
	void reproduce_sonido (AudioSource soni)	{	
		if (Globale.sonido) {
			if (soni.isPlaying)	{		
				soni.Stop ();		
			}	
			soni.Play ();
		}
	}	

	void detiene_sonido (AudioSource soni)	{	
		if (soni.isPlaying)	{		
			soni.Stop ();		
		}	
	}


}
