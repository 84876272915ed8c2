/*
 * In Start, deactivates its GameObject when the running platform matches any set flag. The web
 * player flag covers the Windows and OS X players, and the standalone flag covers Windows, OS X
 * and Linux.
 */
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
		
		void Start()
		{
			RuntimePlatform platform = Application.platform;
			// Editor platforms belong to no group, so the object stays active when playing in the
			// editor.
			if ((disableOnAndroid && platform == RuntimePlatform.Android)
				|| (disableOnIOS && platform == RuntimePlatform.IPhonePlayer)
				|| (disableOnWP8 && platform == RuntimePlatform.WP8Player)
				|| (disableOnWebPlayer && (platform == RuntimePlatform.WindowsWebPlayer || platform == RuntimePlatform.OSXWebPlayer))
				|| (disableOnStandalone && (platform == RuntimePlatform.WindowsPlayer || platform == RuntimePlatform.OSXPlayer || platform == RuntimePlatform.LinuxPlayer))) {
				disabled = true;
			}

			gameObject.SetActive(!disabled);
		}
	}
}
