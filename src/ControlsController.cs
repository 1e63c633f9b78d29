using UnityEngine;

/// <summary>
/// Static controls help screen; Escape or the back button returns to the menu.
/// </summary>
public class ControlsController : MonoBehaviour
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
            OnBack();
        }

    }

    /// <summary>
    /// Goes through the shared scene manager's muted load rather than SceneManager directly.
    /// </summary>
    public void OnBack()
    {
        UnityManager.GetActiveUnityManager.LoadSceneMute("Menu");
    }
}
