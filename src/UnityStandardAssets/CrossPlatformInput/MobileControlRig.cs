/*
 * At start, adds a GameObject with an EventSystem and a StandaloneInputModule if the scene has
 * none, so UI input can work. Because of ExecuteInEditMode, these callbacks also run in the
 * editor.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput {

	// this class should be used on a parent object of your mobile controls.
	[ExecuteInEditMode]
	public class MobileControlRig : MonoBehaviour {

		private void OnEnable()
		{
			CheckEnableControlRig();
		}


		private void Start() {
			EventSystem system = FindObjectOfType<EventSystem>();
			if (system == null) {
				GameObject go = new GameObject ("EventSystem");
				go.AddComponent<EventSystem> ();
				go.AddComponent<StandaloneInputModule> ();
			}
		}



		private void CheckEnableControlRig()
		{
			EnableControlRig (true);
		}


		private void EnableControlRig(bool enabled)
		{
			foreach (Transform t in transform)
			{
			}
		}
	}
}
