using UnityEngine;

namespace com.draritec.lib {
	public static class DevPanel {
		public static void Log(string text) {
			Debug.Log(text);
		}
	}
}
