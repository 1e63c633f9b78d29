/*
 * Hub for farming mode. On start it reads the best stored time for each of the three tasks from
 * the PlayerPrefs keys best1, best2 and best3 and shows each as minutes.seconds. Picking a task
 * stores its number in Globale.accion_act and opens a popup whose sprite matches that task; OK
 * then loads the Seleccion scene. Escape closes the popup if one is open and otherwise goes back
 * to Modo.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FarmingController : MonoBehaviour
{

    public Text plowText, plantText, harvestText;

    public float mejor1, mejor2, mejor3;
    public GameObject emergento;

    public Image ventana;
    public Sprite ventana1, ventana2, ventana3;
    /// <summary>
    /// Records whether the popup is open, so that Escape closes the popup instead of leaving the
    /// scene.
    /// </summary>
    private bool tiene_emergente;

    // Start is called before the first frame update
    void Start()
    {

        tiene_emergente = false;
        readRecords();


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
            if (tiene_emergente)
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
        UnityManager.GetActiveUnityManager.LoadSceneMute("Modo");
    }


    /// <summary>
    /// n is expected to be 1, 2 or 3. Any other value is still stored in accion_act and still opens
    /// the popup, which keeps whatever sprite it last had.
    /// </summary>
    public void pulsa_accion(int n)
    {

        tiene_emergente = true;

        Globale.accion_act = n;

        switch (n)
        {
            case 1:
                ventana.sprite = ventana1;
                break;
            case 2:
                ventana.sprite = ventana2;
                break;
            case 3:
                ventana.sprite = ventana3;
                break;

        }


        emergento.SetActive(true);
    }

    public void pulsa_ok()
    {
        SceneManager.LoadScene("Seleccion");
    }

    void readRecords()
    {
        plowText.text = ReadBestTime(1);
        plantText.text = ReadBestTime(2);
        harvestText.text = ReadBestTime(3);
    }

    public string ReadBestTime(int task)
    {

        // Stays 0 when the task number is outside 1 to 3, so that case shows the empty
        // placeholder.
        float savedTime = 0f;
        if (task == 1)
        {
            mejor1 = PlayerPrefs.GetFloat("best1", 0f);
            savedTime = mejor1;

        }
        else if (task == 2)
        {
            mejor2 = PlayerPrefs.GetFloat("best2", 0f);
            savedTime = mejor2;
        }
        else if (task == 3)
        {
            mejor3 = PlayerPrefs.GetFloat("best3", 0f);
            savedTime = mejor3;
        }

        //display
        if (savedTime == 0)
        {
            // A stored 0 means no record yet; a missing key also reads as 0 because of the default
            // passed to GetFloat.
            return "--.--";
        }


        // Example: 125.7 stored seconds gives minutes 2 and seconds 5, shown as "02.05". The
        // fractional part of the seconds is dropped.
        float minutes = Mathf.Floor(savedTime / 60);
        float seconds = Mathf.Floor(savedTime % 60);

        return string.Format("{0:00}.{1:00}", minutes, seconds);
    }
}
