namespace com.draritec.lib {
	public static class Performance {
		static int level;

		/// <summary>
		/// The quality level; setting it sends "PerformanceChanged".
		/// </summary>
		public static int quality {
			get { return level; }
			set {
				level = value;
				Events.Send("PerformanceChanged");
			}
		}
	}
}
