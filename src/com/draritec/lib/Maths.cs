using UnityEngine;

namespace com.draritec.lib {
	public static class Maths {
		public static Vector3 RandomFloats3(float min, float max) {
			return new Vector3(RandomFloat(min, max), RandomFloat(min, max), RandomFloat(min, max));
		}

		/// <summary>
		/// max is excluded.
		/// </summary>
		public static int RandomInt(int min, int max) {
			return Random.Range(min, max);
		}

		public static float RandomFloat(float min, float max) {
			return Random.Range(min, max);
		}
	}
}
