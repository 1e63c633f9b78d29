/*
 * Marks field zones as worked when the "remolque" enters them and counts them in
 * Globale.num_cosas; when the count reaches 374 during task 1 or 2, it pauses the game, saves that
 * task's best time and adds 100 to the saved money.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class cosa_trigger : MonoBehaviour {


	public Texture texturica_barbecho;
	public Texture texturica_sembrao;
	public Text txt_current;
	public Text txt_best;
	public GameObject panel_success;
	private int moneyActual;
	public AudioSource ganar;




	/// <summary>
	/// Per-task values for tasks 1 and 2, read from PlayerPrefs in Start and updated when a run
	/// ends.
	/// </summary>
	private float mejor1, mejor2;



	// Use this for initialization
	void Start () {
		
		mejor1 = PlayerPrefs.GetFloat ("best1", 0);
		mejor2 = PlayerPrefs.GetFloat ("best2", 0);

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter (Collider other)  {		
		if ((this.gameObject.tag == "zona") && (other.CompareTag ("remolque")))  { 
			// Only tasks 1 and 2 change the texture and count; with any other task the zone is
			// still retagged below.
			switch (Globale.accion_act) {
				case 1:
				//Renders the objects new texture		

				this.gameObject.GetComponent<MeshRenderer> ().material.mainTexture = texturica_barbecho;

				Globale.num_cosas = Globale.num_cosas + 1;
				break;
				case 2:
				//Renders the objects new texture		

				this.gameObject.GetComponent<MeshRenderer> ().material.mainTexture = texturica_sembrao;

				Globale.num_cosas = Globale.num_cosas + 1;
				break;
			}

			if ((Globale.accion_act == 1) || (Globale.accion_act == 2)) {
				// Equality means the win block runs only on the entry that makes the count exactly
				// 374.
				if (Globale.num_cosas == 374)	{				
					this.reproduce_sonido (ganar);

					Globale.juego_pausado = true;
					Time.timeScale = 0;
					if (Globale.vibracion) {
						Vibration.Vibrate (100);
					}				
					panel_success.SetActive (true);
					txt_current.text = "current time " + Globale.tiempo_success;					

					switch (Globale.accion_act) {
					case 1:
						// A new value is stored only when the run's time is greater than the saved
						// one.
						if (Globale.tiempo_success_float <= mejor1) {

						} else {
							mejor1 = Globale.tiempo_success_float;
							PlayerPrefs.SetFloat ("best1", mejor1);
						}
						break;
					case 2:
						if (Globale.tiempo_success_float <= mejor2) {

						} else {
							mejor2 = Globale.tiempo_success_float;
							PlayerPrefs.SetFloat ("best2", mejor2);
						}
						break;
					}


					switch (Globale.accion_act) {
					case 1:
						txt_best.text = "best time " + ReadBestTime(1);
						break;
					case 2:
						txt_best.text = "best time " + ReadBestTime(2);
						break;
					}



					moneyActual = PlayerPrefs.GetInt("dineroFull", 0);
					moneyActual += 100;
					PlayerPrefs.SetInt("dineroFull", moneyActual);
				}
			}
			// Retagging stops this zone from passing the "zona" check again, so each zone counts
			// once.
			this.gameObject.tag = "desactivado";

		}
	}

	/// <summary>
	/// Formats a task's saved time as minutes.seconds, showing dashes when the stored value is
	/// 9999; unknown task numbers read 0 and give "BEST: 00.00".
	/// </summary>
	public string ReadBestTime(int task)	{	

		float best = 0;

		switch (task) {
			case 1:
			best = PlayerPrefs.GetFloat ("best1", 0);
			break;
			case 2:
			best = PlayerPrefs.GetFloat ("best2", 0);
			break;
		}

		if (best == 9999) {
			return "BEST: --.--";
		}

		float minutes = Mathf.Floor (best / 60);
		// For example, 125 s gives minutes 2 and seconds 5, so the text is "BEST: 02.05".
		float seconds = Mathf.Floor (best % 60);



		return "BEST: " + string.Format ("{0:00}.{1:00}", minutes, seconds);
	}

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
