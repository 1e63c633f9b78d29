/*
 * Settings screen. Start restores normal time and, when sound is on, full volume, then shows each
 * toggle button's sprite from the shared Globale.sonido and Globale.vibracion flags. Each toggle
 * handler flips its flag, swaps the sprite and writes 1 or 0 under the "sonido" or "vibracion"
 * PlayerPrefs key, which are the same keys InicioController reads at launch. Escape or OnSave
 * returns to the Menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class AjustesController : MonoBehaviour
{

    public Image bt_sonido;
    public Image bt_vibracion;

    public Sprite sonido_on;
    public Sprite sonido_off;
    public Sprite vibra_on;
    public Sprite vibra_off;

    // Start is called before the first frame update
    void Start()
    {


        // Puts time back to normal, since the game scene pauses by setting timeScale to 0 and can
        // leave it there when it loads another scene.
        Time.timeScale = 1f;

        // This only raises the volume; with sound off, the listener volume stays at whatever the
        // previous scene set.
        if (Globale.sonido)
        {
            AudioListener.volume = 1f;
        }


        if (Globale.sonido)
        {
            bt_sonido.sprite = sonido_on;
        }
        else
        {
            bt_sonido.sprite = sonido_off;
        }

        if (Globale.vibracion)
        {
            bt_vibracion.sprite = vibra_on;
        }
        else
        {
            bt_vibracion.sprite = vibra_off;
        }

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            OnSave();
        }

    }

    /// <summary>
    /// Each toggle already saves its own change, so this method only leaves the scene.
    /// </summary>
    public void OnSave()
    {
        UnityManager.GetActiveUnityManager.LoadSceneMute("Menu");
    }




    public void pulsa_sonido()
    {

        int aux;

        if (Globale.sonido)
        {
            Globale.sonido = false;
            bt_sonido.sprite = sonido_off;
            aux = 0;
        }
        else
        {
            Globale.sonido = true;
            bt_sonido.sprite = sonido_on;
            aux = 1;
        }

        // Stored as 1 for on and 0 for off, which matches the default of 1 that InicioController
        // uses when the key is missing.
        PlayerPrefs.SetInt("sonido", aux);
        PlayerPrefs.Save();

    }


    public void pulsa_vibracion()
    {

        int aux;

        if (Globale.vibracion)
        {
            Globale.vibracion = false;
            bt_vibracion.sprite = vibra_off;
            aux = 0;
        }
        else
        {
            Globale.vibracion = true;
            bt_vibracion.sprite = vibra_on;
            aux = 1;
        }

        PlayerPrefs.SetInt("vibracion", aux);
        PlayerPrefs.Save();

        // Only switching vibration on triggers a vibration, through Vibration.Vibrate with
        // argument 100; switching it off gives no vibration.
        if (Globale.vibracion)
        {
            Vibration.Vibrate(100);
        }


    }
}
