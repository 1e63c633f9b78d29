/*
 * Counts harvested pieces during task 3; each piece deactivates itself after it is hit, and the
 * 60th one pauses the game, updates the "best3" time, shows it and adds 100 to the saved money.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class cosecha_trigger : MonoBehaviour {
	
	public Text txt_current;
	public Text txt_best;
	public GameObject panel_success;
	private int moneyActual;
	public AudioSource ganar;
	private float mejor3;

	// Use this for initialization
	void Start () {
		mejor3 = PlayerPrefs.GetFloat ("best3", 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider other)  {		
		// Entries during any task other than 3 are ignored, and the piece stays active.
		if (other.CompareTag ("remolque") && Globale.accion_act == 3)  { 
		
			// Deactivating the piece right away stops a second entry from counting it again.
			this.gameObject.SetActive(false);
		

			Globale.num_cosas = Globale.num_cosas + 1;
			// Only the entry that brings the shared counter to exactly 60 triggers the win.
			if (Globale.num_cosas == 60)	{				
				this.reproduce_sonido (ganar);

				Globale.juego_pausado = true;
				Time.timeScale = 0;
				if (Globale.vibracion) {
					Vibration.Vibrate (100);
				}				
				panel_success.SetActive (true);
				txt_current.text = "current time " + Globale.tiempo_success;

				// As in the field-zone script, the value is replaced only by a larger time.
				if (Globale.tiempo_success_float <= mejor3) {

				} else {
					mejor3 = Globale.tiempo_success_float;
					PlayerPrefs.SetFloat ("best3", mejor3);
				}


				txt_best.text = "best time " + ReadBestTime();
				moneyActual = PlayerPrefs.GetInt("dineroFull", 0);
				moneyActual += 100;
				PlayerPrefs.SetInt("dineroFull", moneyActual);
			}
		}
	}

	public string ReadBestTime()	{	

		float best = 0;


		best = PlayerPrefs.GetFloat ("best3", 0);

		// 9999 is shown as dashes; any other value is floored to whole minutes and seconds, so
		// 59.7 gives "BEST: 00.59".
		if (best == 9999) {
			return "BEST: --.--";
		}

		float minutes = Mathf.Floor (best / 60);
		float seconds = Mathf.Floor (best % 60);



		return "BEST: " + string.Format ("{0:00}.{1:00}", minutes, seconds);
	}

	/// <summary>
	/// Plays from the start only when sound is enabled; detiene_sonido stops playback regardless of
	/// that setting.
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
