/*
 * When the player enters this trigger, pauses the game, vibrates if enabled, shows the success
 * panel with the current time, and adds 100 to the saved money.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class check_trigger_final : MonoBehaviour {

	public Text txt_current;
	public Text txt_best;
	public GameObject panel_success;
	private int moneyActual;


	void Start () {
		
	}
	
	void Update () {
		
	}

	void OnTriggerEnter (Collider other)  {
		if (other.CompareTag ("Player")) {			
			Globale.juego_pausado = true;
			// With timeScale 0, physics and scaled-time waits stop until something restores it.
			Time.timeScale = 0;
			if (Globale.sonido) {
				AudioListener.volume = 0;
			}
			if (Globale.vibracion) {
				Vibration.Vibrate (100);
			}				
			panel_success.SetActive (true);
			txt_current.text = "current time " + Globale.tiempo_success;
			txt_best.text = "best time 00:ii";
			// Reads the money total, adds to it and writes it back, so each entry adds another
			// 100.
			moneyActual = PlayerPrefs.GetInt("dineroFull", 0);
			moneyActual += 100;
			PlayerPrefs.SetInt("dineroFull", moneyActual);
		}
	}

	/// <summary>
	/// Restarts the clip from the beginning when sound is enabled.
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
