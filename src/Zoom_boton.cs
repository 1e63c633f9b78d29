/*
 * Pop-in animation. After waiting tiempo_empezar seconds, the object grows from scale 0.01 in
 * steps of 0.01 to about 1.1, shrinks to about 0.9 and then settles near 1. The do-while(false)
 * makes the sequence run once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Zoom_boton : MonoBehaviour {

    public float tiempo_empezar;
    /// <summary>
    /// The starting scale. The coroutine changes this field step by step and never resets it.
    /// </summary>
    private float scale = 0.01f;

    void Start() {
        StartCoroutine(zoom(tiempo_empezar));
    
    }

    IEnumerator zoom(float time) {

        do
        {
            yield return new WaitForSeconds(time);

            while (scale < 1.1f)
            {
                gameObject.transform.localScale = new Vector3(scale, scale, scale);
                scale = scale + 0.01f;
                // Each step waits 0.01 s, but a wait always lasts at least one frame, so the
                // actual speed depends on the frame rate.
                yield return new WaitForSeconds(0.01f);
            }

            while (scale > 0.9f)
            {
                gameObject.transform.localScale = new Vector3(scale, scale, scale);
                scale = scale - 0.01f;
                yield return new WaitForSeconds(0.01f);
            }

            while (scale < 1f)
            {
                gameObject.transform.localScale = new Vector3(scale, scale, scale);
                scale = scale + 0.01f;
                yield return new WaitForSeconds(0.01f);
            }

        } while (false);
       

    }

	
}
