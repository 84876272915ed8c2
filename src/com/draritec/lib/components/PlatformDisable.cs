using UnityEngine;

namespace com.draritec.lib.components
{
	public class PlatformDisable : MonoBehaviour
	{
		public bool disableOnAndroid;
		public bool disableOnIOS;
		public bool disableOnWP8;
		public bool disableOnWebPlayer;
		public bool disableOnStandalone;

		bool disabled;
		
		/// <summary>
		/// Decided once at startup; the object is hidden when disabled is set.
		/// </summary>
		void Start()
		{
			if (disableOnStandalone) {
				disabled = true;
			}

			gameObject.SetActive(!disabled);
		}
	}
}
