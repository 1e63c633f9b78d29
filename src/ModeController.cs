/*
 * Mode picker. Each mode button sets Globale.esFarming and shows a popup with that mode's sprite,
 * and OK loads Farming or Seleccion depending on that flag. Escape closes an open popup first and
 * otherwise returns to Menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ModeController : MonoBehaviour
{

    public GameObject emergento;

    public Image ventana;
    public Sprite ventana_A,ventana_B;
    /// <summary>
    /// True while the popup is open, so Escape closes it instead of leaving the scene.
    /// </summary>
    private bool tiene_emergente;

    // Start is called before the first frame update
    void Start()
    {

       
        Time.timeScale = 1f;

        if (Globale.sonido)
        {
            AudioListener.volume = 1f;
        }



    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if(tiene_emergente)
            {
                tiene_emergente = false;
                emergento.SetActive(false);

            }
            else
            {
                OnBack();
            }

        }

    }

    public void OnBack()
    {
        UnityManager.GetActiveUnityManager.LoadSceneMute("Menu");
    }

    public void pulsa_free()
    {
        tiene_emergente = true;
        Globale.esFarming = false;
        // Free mode always starts at task 1, and JuegoController.continua then moves it through
        // tasks 2 and 3.
        Globale.accion_act = 1;
        ventana.sprite = ventana_A;
        emergento.SetActive(true);
    }

    /// <summary>
    /// Farming mode leaves accion_act alone, because FarmingController's task buttons set it.
    /// </summary>
    public void pulsa_farming()
    {
        tiene_emergente = true;
        Globale.esFarming = true;
        ventana.sprite = ventana_B;
        emergento.SetActive(true);
    }

    public void pulsa_ok()
    {
        if (Globale.esFarming)
        {
            SceneManager.LoadScene("Farming");
        }
        else
        {
            SceneManager.LoadScene("Seleccion");
        }
    }
}
