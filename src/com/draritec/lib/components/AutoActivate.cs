/*
 * Applies editor-assigned lists once in Awake, skipping null entries: first deactivation, then
 * activation, then destruction. An object in both the disable and activate lists ends up active.
 */
using UnityEngine;

namespace com.draritec.lib.components {

	class AutoActivate : MonoBehaviour
	{
		public GameObject[] autoActivate = new GameObject[0];
		public GameObject[] autoDisable = new GameObject[0];
		public GameObject[] autoDestroy = new GameObject[0];

		void Awake()
		{
			foreach (GameObject gameObject in autoDisable) {
				if (gameObject != null) {
					gameObject.SetActive(false);
				}
			}
			
			foreach (GameObject gameObject in autoActivate) {
				if (gameObject != null) {
					gameObject.SetActive(true);
				}
			}
			
			foreach (GameObject gameObject in autoDestroy) {
				if (gameObject != null) {
					Destroy(gameObject);
				}
			}
		}
	}
}
