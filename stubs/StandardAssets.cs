// Stand-ins for the parts of Unity's Standard Assets that the scripts use and the project doesn't
// hold: CrossPlatformInputManager (named virtual axes), CarController (own simple kinematics: no
// wheels, no physics engine) and CameraSwitch.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		private static readonly Dictionary<string, float> ejes = new Dictionary<string, float>();
		public static void SetAxis(string name, float value) { ejes[name] = value; }
		public static float GetAxis(string name) { return ejes.TryGetValue(name, out float v) ? v : 0f; }
	}
}

namespace UnityStandardAssets.Vehicles.Car
{
	public class CarController : MonoBehaviour
	{
		public float maxSpeed = 10f;   // units a second at full throttle
		public float turnSpeed = 60f;  // degrees a second at full lock and full throttle

		// accel drives forward, a negative footbrake backwards, a handbrake stops; steering turns
		// the way the team is moving.
		public void Move(float steering, float accel, float footbrake, float handbrake)
		{
			float empuje = handbrake > 0f ? 0f : Mathf.Clamp01(accel) - Mathf.Clamp01(-footbrake);
			transform.Rotate(Vector3.up, Math.Clamp(steering, -1f, 1f) * empuje * turnSpeed * Time.deltaTime);
			double yaw = transform.eulerAngles.y * Math.PI / 180;
			transform.position = transform.position + new Vector3((float)Math.Sin(yaw), 0f, (float)Math.Cos(yaw)) * (empuje * maxSpeed * Time.deltaTime);
		}
	}
}

public class CameraSwitch : MonoBehaviour
{
	public GameObject[] cameras;
	private int actual;

	public void NextCamera()
	{
		actual = (actual + 1) % cameras.Length;
		for (int i = 0; i < cameras.Length; i++) cameras[i].SetActive(i == actual);
	}
}
