/*
 * Main menu. Its buttons load Modo, Opciones or Controls directly, while Escape passes Inicio to
 * UnityManager's LoadSceneMute. Start restores normal time and, when sound is on, full volume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuPrincipalController : MonoBehaviour
{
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
            UnityManager.GetActiveUnityManager.LoadSceneMute("Inicio");
        }
    }

    public void OnNewGame()
    {
        SceneManager.LoadScene("Modo");
    }

    public void OnSettings()
    {
        SceneManager.LoadScene("Opciones");
    }

    public void OnControls()
    {
        SceneManager.LoadScene("Controls");
    }





}
