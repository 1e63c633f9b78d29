using UnityEngine;

public class ChocaVibra : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision col)
    {
        // Only hits on "trafico" objects vibrate, and only while vibration is on.
        if (col.gameObject.tag == "trafico")
        {
            if (Globale.vibracion == true)
            {
                Vibration.Vibrate(100);
            }
        }
    }
}
