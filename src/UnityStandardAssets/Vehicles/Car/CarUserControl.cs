/*
 * Drives the CarController each physics step with the joystick axes plus the values set by the
 * on-screen buttons through Steer, Throttle, Brake and their release methods.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Vehicles.Car
{
    [RequireComponent(typeof (CarController))]
    public class CarUserControl : MonoBehaviour
    {
        private CarController m_Car; // the car controller we want to use
        private float v, h;
        private void Awake()
        {
            // get the car controller
            m_Car = GetComponent<CarController>();
        }


        private void FixedUpdate()
        {
            // The on-screen buttons' values (the fields h and v) add to the axes.
            float h = CrossPlatformInputManager.GetAxis("Horizontal") + this.h;
            float v = CrossPlatformInputManager.GetAxis("Vertical") + this.v;
            // v goes to both the accelerator and the footbrake inputs, and the handbrake is always
            // 0.
            m_Car.Move(h, v, v, 0f);
        }

        /// <summary>
        /// Each call moves h part of the way toward +1 (true) or -1 (false); Lerp clamps t to 1, so
        /// with deltaTime 0.02, t is 0.68 and h goes from 0 to 0.68 in one call.
        /// </summary>
        public void Steer(bool state)
        {
            if (state == true)
            {
                h = Mathf.Lerp(h, 1f, Time.deltaTime * 34);
            }
            else
            {
                h = Mathf.Lerp(h, -1f, Time.deltaTime * 34);
            }
        }
        public void SteerRelease()
        {
            h = 0f;
        }
        public void Throttle()
        {
            v = 1f;
        }
        public void ThrottleRelease()
        {
            v = 0f;
        }
        /// <summary>
        /// Braking uses a negative vertical value; releasing throttle or brake sets v back to 0.
        /// </summary>
        public void Brake()
        {
            v = -1f;
        }
        public void BrakeRelease()
        {
            v = 0f;
        }

    }
}
