/*
 * Runs a single farming task scene. Start reads shared Globale state (task accion_act, animal
 * animal_act, esFarming, tiene_info) to texture the animals, set the title and hint, show or hide
 * the crops, load the countdown and pick the end button's sprite. It then either pauses behind the
 * info dialog or starts play. Play has two phases kept in Globale.esParte2: first a horse, then,
 * after pos_terreno moves the player, an ox team chosen by the task. UI buttons call the
 * animation, pause, restart and continue methods, which share timeScale, AudioListener volume and
 * Globale.juego_pausado as the pause state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class JuegoController : MonoBehaviour
{

    public Text dinerito;
    /// <summary>
    /// Coins loaded from the "dineroFull" key; this class only displays them.
    /// </summary>
    int moneyActual;

    public ParticleSystem humo;

    public GameObject panel_pausa;
    public GameObject panel_cambio_tercio;

    /// <summary>
    /// Body textures that inicia_cuerpo chooses from according to Globale.animal_act.
    /// </summary>
    public Texture t_ama, t_ver, t_nar, t_rojo;
    public MeshRenderer modelo;
    public Rigidbody animalete;

    public GameObject dialogo_info;

    public GameObject plantasp;
    public GameObject cultivop;

    public Texture texturica_barbecho, texturica_normal;

    public Image bt_final;
    public Sprite next;
    public Sprite exit_only;

    public GameObject animaluco_player;

    public Text txt_info;
    public Text txt_titulo;

    public AudioSource musica, caballo, vaca;

    public Animator animacionCaballo, animacionBuey1, animacionBuey2, animacionBuey3;

    /// <summary>
    /// Each animal has a moving object and a standing object, and the animation methods below
    /// switch between them.
    /// </summary>
    public GameObject caballo_play, caballo_stop;
    public GameObject buey1_play, buey1_stop, buey2_play, buey2_stop, buey3_play, buey3_stop;
    public GameObject segadora_giro;

    /// <summary>
    /// Every ox mesh gets the same texture in inicia_textura_bueyes. Each slot must hold a
    /// renderer, because the material of each entry is written.
    /// </summary>
    public SkinnedMeshRenderer[] bueyes = new SkinnedMeshRenderer[12];

    /// <summary>
    /// textu1 to textu5 correspond to Globale.animal_act values 1 to 5.
    /// </summary>
    public Texture textu1, textu2, textu3, textu4, textu5;

    private void Awake()
    {
       


    }


    
    // Start is called before the first frame update
    void Start()
    {
        // Hides every animal variant first and then shows only the standing horse, so the scene
        // opens in phase one with the horse idle.
        desactiva_todos_animales();
        caballo_stop.SetActive(true);
        inicia_textura_bueyes();
        inicia_sonido_animal();
        // Must be reset before para_animal runs, because para_animal reads this flag to decide
        // which animal to stop.
        Globale.esParte2 = false;
        para_animal();
        Time.timeScale = 1f;
        // Defaults to 0 when no money has been saved yet.
        moneyActual = PlayerPrefs.GetInt("dineroFull", 0);
        dinerito.text = moneyActual.ToString();

        Time.timeScale = 1f;

        if (Globale.sonido)
        {
            AudioListener.volume = 1f;
        }


        // This matches continua. In farming mode a task always leads back to the Farming scene, so
        // only the exit sprite is shown. Otherwise tasks 1 and 2 go on to the next task and task 3
        // ends the chain.
        if (Globale.esFarming)
        {

            bt_final.sprite = exit_only;

        }
        else
        {
            if (Globale.accion_act < 3)
            {
                bt_final.sprite = next;
            }
            else
            {
                bt_final.sprite = exit_only;
            }
        }
        //inicia textos
        if (Globale.accion_act == 1)
        {

            // Each task starts with num_cosas reset to 0.
            Globale.num_cosas = 0;

            txt_titulo.text = "PLOW";
            txt_info.text = "plow all the ground\nbefore time runs out!";
        }
        else if (Globale.accion_act == 2)
        {
            Globale.num_cosas = 0;

            txt_titulo.text = "PLANT";
            txt_info.text = "plant all the ground\nbefore time runs out!";

        }
        else if (Globale.accion_act == 3)
        {
        Globale.num_cosas = 0;

        txt_titulo.text = "HARVEST";
            txt_info.text = "harvest the cereal\nbefore time runs out!";

            // For harvest, cultivop is hidden while inicia_terreno shows plantasp.
            cultivop.SetActive(false);

        }

        //inicia animal

        inicia_cuerpo();

        inicia_terreno();

        // The countdown starts at 420, 400 or 380 seconds for tasks 1, 2 or 3, and Update lowers
        // it every frame.
        Globale.tiempo_juego = establece_tiempos();

        Globale.juego_pausado = false;
        Globale.juego_completado = false;

        // With the info dialog shown, time and sound stop and the game counts as paused until OnOk
        // runs. Otherwise the volume follows the sound flag, so it is set to 0 when sound is off.
        if (Globale.tiene_info)
        {
            Time.timeScale = 0f;
            AudioListener.volume = 0f;
            Globale.juego_pausado = true;
        }
        else
        {
            Time.timeScale = 1f;
            AudioListener.volume = Globale.sonido ? 1f : 0f;
            Globale.juego_pausado = false;


        }




    }

    private void inicia_sonido_animal()
    {
        StartCoroutine(lanza_sonido_animal());
    }
    /// <summary>
    /// Plays an animal sound every 15 seconds of scaled time, so a timeScale of 0 also holds it
    /// back. Each run starts a new copy of itself, so the loop continues for as long as this
    /// component runs coroutines. The horse clip plays in phase one and the cow clip plays once
    /// pos_terreno sets esParte2.
    /// </summary>
    IEnumerator lanza_sonido_animal()
    {
        yield return new WaitForSeconds(15f);
        if (!Globale.esParte2)
        {
            reproduce_sonido(caballo);
          
            StartCoroutine(lanza_sonido_animal());
        }
        else
        {
            reproduce_sonido(vaca);

            StartCoroutine(lanza_sonido_animal());
        }

    }

    /// <summary>
    /// Gives all ox meshes the texture chosen by Globale.animal_act; a value outside 1 to 5 leaves
    /// their textures as they are.
    /// </summary>
    private void inicia_textura_bueyes()
    {

        switch (Globale.animal_act)
        {
            case 1:
                for (int i = 0; i < bueyes.Length; i++)
                {
                    bueyes[i].material.mainTexture = textu1;
                }
                break;
            case 2:
                for (int i = 0; i < bueyes.Length; i++)
                {
                    bueyes[i].material.mainTexture = textu2;
                }
                break;
            case 3:
                for (int i = 0; i < bueyes.Length; i++)
                {
                    bueyes[i].material.mainTexture = textu3;
                }
                break;
            case 4:
                for (int i = 0; i < bueyes.Length; i++)
                {
                    bueyes[i].material.mainTexture = textu4;
                }
                break;
            case 5:
                for (int i = 0; i < bueyes.Length; i++)
                {
                    bueyes[i].material.mainTexture = textu5;
                }
                break;

        }
    }
        public void NextCamera()
    {
        // Searches the scene for a CameraSwitch on every call; a NullReferenceException follows if
        // none exists.
        FindObjectOfType<CameraSwitch>().NextCamera();
    }

    /// <summary>
    /// If the clip is already playing it restarts from the beginning. Nothing plays when sound is
    /// off.
    /// </summary>
    private void reproduce_sonido(AudioSource soni)
    {
        if (Globale.sonido)
        {
            if (soni.isPlaying)
            {
                soni.Stop();
            }

            soni.Play();

        }

    }

    /// <summary>
    /// Unlike reproduce_sonido, this stops the clip whatever the sound setting is.
    /// </summary>
    private void detiene_sonido(AudioSource soni)
    {
     
            if (soni.isPlaying)
            {
                soni.Stop();
            }
        

    }

    /// <summary>
    /// Task 1 gets 420 seconds (7:00), task 2 gets 400 (6:40) and task 3 gets 380 (6:20). Any other
    /// task number keeps the starting value of 420.
    /// </summary>
    private int establece_tiempos()
    {

        int tim = 420;

        switch (Globale.accion_act)
        {

            case 1:
                tim = 420;

                break;
            case 2:
                tim = 400;

                break;
            case 3:
                tim = 380;

                break;

        }

        return tim;

    }

    /// <summary>
    /// Animal values 1 to 4 get t_rojo, t_ver, t_ama and t_nar. Any other value, including 5, which
    /// inicia_textura_bueyes accepts, falls back to t_rojo.
    /// </summary>
    private void inicia_cuerpo()
    {
        switch (Globale.animal_act)
        {
            case 1:
                modelo.material.mainTexture = t_rojo;
                break;
            case 2:
                modelo.material.mainTexture = t_ver;
                break;
            case 3:
                modelo.material.mainTexture = t_ama;
                break;
            case 4:
                modelo.material.mainTexture = t_nar;
                break;
            default:
                modelo.material.mainTexture = t_rojo;
                break;

        }

    }

    /// <summary>
    /// plantasp is visible only for harvest; an unknown task number leaves it as it was placed in
    /// the scene.
    /// </summary>
    private void inicia_terreno()
    {

        switch (Globale.accion_act)
        {

            case 1:
                plantasp.SetActive(false);
       
                break;
            case 2:
                plantasp.SetActive(false);
            
                break;
            case 3:
                plantasp.SetActive(true);
      
                break;

        }

    }

    /// <summary>
    /// Turns off every horse and ox object and segadora_giro, so each caller can then switch on
    /// just the one variant it needs.
    /// </summary>
    private void desactiva_todos_animales()
    {
        caballo_play.SetActive(false);
        caballo_stop.SetActive(false);
        segadora_giro.SetActive(false);

        buey1_play.SetActive(false);
        buey1_stop.SetActive(false);

        buey2_play.SetActive(false);
        buey2_stop.SetActive(false);

        buey3_play.SetActive(false);
        buey3_stop.SetActive(false);


    }

    /// <summary>
    /// In phase one, swaps the horse to its moving object and plays Walk. In phase two, shows the
    /// moving ox object for the current task, plus segadora_giro for harvest, and plays its forward
    /// clip.
    /// </summary>
    public void anima_animal_adelante()
    {

        if (!Globale.esParte2)
        {

            caballo_play.SetActive(true);
            caballo_stop.SetActive(false);
            animacionCaballo.Play("Walk");

        }
        else
        {

            desactiva_todos_animales();

            if (Globale.accion_act == 1)
            {
                buey1_play.SetActive(true);
                animacionBuey1.Play("Default Take");
            }
            else if (Globale.accion_act == 2)
            {
                buey2_play.SetActive(true);
                animacionBuey2.Play("Default Take");
            }
            else if (Globale.accion_act == 3)
            {
                buey3_play.SetActive(true);
                segadora_giro.SetActive(true);
                animacionBuey3.Play("Default Take");
            }

        }
    }

    /// <summary>
    /// Mirrors anima_animal_adelante, using the reverse clips Walk Inv and Default Take Inverse.
    /// </summary>
    public void anima_animal_atras()
    {

        if (!Globale.esParte2)
        {

            caballo_play.SetActive(true);
            caballo_stop.SetActive(false);
            animacionCaballo.Play("Walk Inv");
        }
        else
        {
            desactiva_todos_animales();
            if (Globale.accion_act == 1)
            {
                buey1_play.SetActive(true);
                animacionBuey1.Play("Default Take Inverse");
            }
            else if (Globale.accion_act == 2)
            {
                buey2_play.SetActive(true);
                animacionBuey2.Play("Default Take Inverse");
            }
            else if (Globale.accion_act == 3)
            {
                buey3_play.SetActive(true);
                segadora_giro.SetActive(true);
                animacionBuey3.Play("Default Take Inverse");
            }

        }
    }

    /// <summary>
    /// Shows the standing variant for the current phase; for harvest, segadora_giro stays visible
    /// while the team is stopped.
    /// </summary>
    public void para_animal()
    {
        if (!Globale.esParte2)
        {

            caballo_play.SetActive(false);
            caballo_stop.SetActive(true);

        }
        else
        {
            desactiva_todos_animales();
            if (Globale.accion_act == 1)
            {
                buey1_stop.SetActive(true);
            }
            else if (Globale.accion_act == 2)
            {
                buey2_stop.SetActive(true);
            }
            else if (Globale.accion_act == 3)
            {
                buey3_stop.SetActive(true);
                segadora_giro.SetActive(true);
            }
        }

        // Whenever the animal stops, in either phase, this locks every position and rotation axis
        // of animalete.
        animalete.constraints = RigidbodyConstraints.FreezeAll;

    }

    // Update is called once per frame
    void Update()
    {

        // The task clock counts down in scaled time, so the info dialog, the pause and the success
        // panels stop it; the time left is the task's time, and more left is better.
        Globale.tiempo_juego = Mathf.Max(0f, Globale.tiempo_juego - Time.deltaTime);
        // The time left is copied for the success screen, and the line above clamps it at 0, so
        // the text never goes negative. For example, 125.7 seconds gives "02:05".
        Globale.tiempo_success_float = Globale.tiempo_juego;
        Globale.tiempo_success = string.Format("{0:00}:{1:00}", Mathf.Floor(Globale.tiempo_juego / 60), Mathf.Floor(Globale.tiempo_juego % 60));

        if (Input.GetKeyUp(KeyCode.Escape))
        {

            // Escape toggles between pause and resume; a pause that another panel holds stays.
            if (!Globale.juego_pausado)
            {
                pausa_juego();
            }
            else if (panel_pausa.activeInHierarchy)
            {
                restaura_juego();
            }

        }

    }


    /// <summary>
    /// Closes the info dialog opened at Start, resumes time, starts the music (only if sound is on)
    /// and sets the volume from the sound flag.
    /// </summary>
    public void OnOk()
    {
        dialogo_info.SetActive(false);
        Globale.juego_pausado = false;
        Time.timeScale = 1f;

        reproduce_sonido(musica);

        if (Globale.sonido)
        {
            AudioListener.volume = 1f;
        }
        else
        {
            AudioListener.volume = 0f;
        }

    }

    /// <summary>
    /// Sets the pause flag that Update checks and a timeScale of 0, which also stops the timer and
    /// the sound coroutine. It mutes only when sound is on, vibrates if vibration is on, and shows
    /// the panel that Escape looks for before resuming.
    /// </summary>
    public void pausa_juego()
    {
        Globale.juego_pausado = true;
        Time.timeScale = 0f;

        if (Globale.sonido)
        {
           AudioListener.volume = 0f;
        }

        if (Globale.vibracion)
        {
            Vibration.Vibrate(100);
        }

        panel_pausa.SetActive(true);
    }

    /// <summary>
    /// Reverses pausa_juego. Dialogs other than panel_pausa are left as they are.
    /// </summary>
    public void restaura_juego()
    {
        Globale.juego_pausado = false;
        Time.timeScale = 1f;

        if (Globale.sonido)
        {
            AudioListener.volume = 1f;
        }

        panel_pausa.SetActive(false);
    }

    /// <summary>
    /// Reloads the current scene, so Start runs again and the timer, phase and texts are rebuilt
    /// from Globale.
    /// </summary>
    public void reinicia_juego()
    {
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
    }

    public void exit()
    {

        SceneManager.LoadSceneAsync("Inicio");
    }



    /// <summary>
    /// Outside farming mode, tasks chain 1 → 2 → 3 by raising Globale.accion_act and reloading
    /// Game, and after task 3 it returns to Inicio. In farming mode it always goes back to the
    /// Farming scene.
    /// </summary>
    public void continua()
    {
        if (Globale.esFarming)
        {
            SceneManager.LoadSceneAsync("Farming");
            
        }
        else
        {
            if (Globale.accion_act < 3)
            {
                Globale.accion_act++;
                SceneManager.LoadSceneAsync("Game");
            }
            else
            {
                SceneManager.LoadSceneAsync("Inicio");
            }
        }
    }

    /// <summary>
    /// Switches play to phase two. It closes panel_cambio_tercio, resumes time and places the
    /// player at a fixed starting point with no velocity.
    /// </summary>
    public void pos_terreno()
    {
        panel_cambio_tercio.SetActive(false);
        Globale.juego_pausado = false;
        Time.timeScale = 1f;

        if (Globale.sonido)
        {
            AudioListener.volume = 1f;
        }

        // Fixed world position and rotation where phase two begins.
        animaluco_player.transform.position = new Vector3(215.5f, 332.6f, 309.85f);
        animaluco_player.transform.eulerAngles = new Vector3(-0.01f, -1.39f, -0.31f);
        animaluco_player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        animaluco_player.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        animaluco_player.GetComponent<Rigidbody>().mass = 99999f;
        animaluco_player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
        // Must be set before para_animal, so that call stops the ox variant rather than the horse;
        // para_animal then applies FreezeAll to animalete.
        Globale.esParte2 = true;
        para_animal();


    }






}
