using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.draritec.lib {
	/// <summary>
	/// Calls actions once after a delay in game time, from a hidden object that lives across scenes.
	/// </summary>
	public class Delays : MonoBehaviour {
		class Call {
			public Action action;
			public float at;
		}

		static Delays inst;
		readonly List<Call> calls = new List<Call>();

		/// <summary>
		/// With unique, a pending call of the same action is replaced rather than joined.
		/// </summary>
		public static void Invoke(Action action, float delay, bool unique = false) {
			if (inst == null) {
				GameObject go = new GameObject("[Delays]");
				DontDestroyOnLoad(go);
				inst = go.AddComponent<Delays>();
			}
			if (unique) {
				Forget(action);
			}
			inst.calls.Add(new Call { action = action, at = Time.time + delay });
		}

		/// <summary>
		/// Drops every pending call of that delegate: the same method on the same object.
		/// </summary>
		public static void Forget(Action action) {
			if (inst != null) {
				inst.calls.RemoveAll(call => call.action == action);
			}
		}

		void Update() {
			foreach (Call call in calls.ToArray()) {
				// A call that an earlier one forgot is no longer in the list.
				if (call.at <= Time.time && calls.Remove(call)) {
					call.action();
				}
			}
		}
	}
}
