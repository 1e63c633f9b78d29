/*
 * Splash scene that spins rota at 720 degrees per second of scaled time and loads Inicio after 10
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashController : MonoBehaviour
{

    public GameObject rota;

    void Start()
    {
        StartCoroutine(splash());
    }

    IEnumerator splash()
    {
        yield return new WaitForSeconds(10f);
        
            SceneManager.LoadSceneAsync("Inicio");
       
    }

    void FixedUpdate()
    {
        Time.timeScale = 1f;
    }

    void Update()
    {

        // timeScale is forced to 1 every frame, so the 10-second wait and the spin run even if an
        // earlier scene left time stopped.
        Time.timeScale = 1f;

        if (Input.GetKeyUp(KeyCode.Escape))
        {
        }

        rotacion();
       
    }

    void rotacion()
    {
        rota.transform.Rotate(Vector3.back, 720f * Time.deltaTime);
    }
}
