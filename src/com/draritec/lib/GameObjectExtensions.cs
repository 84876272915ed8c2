using UnityEngine;

namespace com.draritec.lib {
	public static class GameObjectExtensions {
		/// <summary>
		/// The first descendant with that name, searched depth first; null if there is none.
		/// </summary>
		public static GameObject FindChild(this GameObject parent, string name) {
			foreach (Transform child in parent.transform) {
				if (child.gameObject.name == name) {
					return child.gameObject;
				}
				GameObject found = child.gameObject.FindChild(name);
				if (found != null) {
					return found;
				}
			}
			return null;
		}
	}
}
