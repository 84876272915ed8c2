using UnityEngine;

namespace com.draritec.lib {
	public static class PrefabPool {
		/// <summary>
		/// A new copy of the prefab that Resources holds under path, under parent with the prefab's local pose.
		/// </summary>
		public static GameObject Create(string path, GameObject parent) {
			return Object.Instantiate(Resources.Load<GameObject>(path), parent.transform);
		}
	}
}
