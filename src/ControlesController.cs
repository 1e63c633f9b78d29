using UnityEngine;
using UnityEngine.SceneManagement;

public class ControlesController : MonoBehaviour
{ 

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		  // Escape, which the Android back key also sends, leads back to Menu.
		  if (Input.GetKeyUp(KeyCode.Escape))
		    {
			SceneManager.LoadScene("Menu");	
			}
	}

   	  public void OnOk()
    {
      SceneManager.LoadScene("Menu");
    }
}
