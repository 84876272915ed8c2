using System;
using System.Collections.Generic;

namespace com.draritec.lib {
	/// <summary>
	/// Named events without arguments.
	/// </summary>
	public static class Events {
		class Listener {
			public Action action;
			public bool once;
		}

		static readonly Dictionary<string, List<Listener>> listeners = new Dictionary<string, List<Listener>>();

		/// <summary>
		/// With once, the listener is dropped after its first call.
		/// </summary>
		public static void Listen(string name, Action action, bool once = true) {
			if (!listeners.ContainsKey(name)) {
				listeners[name] = new List<Listener>();
			}
			listeners[name].Add(new Listener { action = action, once = once });
		}

		public static void Forget(string name, Action action) {
			if (listeners.ContainsKey(name)) {
				listeners[name].RemoveAll(listener => listener.action == action);
			}
		}

		public static void Send(string name) {
			if (!listeners.ContainsKey(name)) {
				return;
			}
			// A copy, so a handler may listen or forget while the event is sent.
			foreach (Listener listener in listeners[name].ToArray()) {
				if (listener.once) {
					listeners[name].Remove(listener);
				}
				listener.action();
			}
		}
	}
}
