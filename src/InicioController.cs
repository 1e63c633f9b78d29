/*
 * Title scene. On start it copies the sound and vibration preferences from PlayerPrefs into
 * Globale, treating a missing key as on, and inicia moves on to the Menu scene.
 */
using UnityEngine;

public class InicioController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {


        Time.timeScale = 1f;

        // This uses the value of Globale.sonido from before the stored preference is read below.
        if (Globale.sonido)
        {
            AudioListener.volume = 1f;
        }

        if (PlayerPrefs.GetInt("sonido", 1) == 1)
        {
            Globale.sonido = true;
        }
        else
        {
            Globale.sonido = false;
        }

        if (PlayerPrefs.GetInt("vibracion", 1) == 1)
        {
            Globale.vibracion = true;
        }
        else
        {
            Globale.vibracion = false;
        }



    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void inicia()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
    }
}
