using System.Linq;
using System.Reflection;

namespace com.draritec.lib {
	/// <summary>
	/// The running build's version, and when and by whom it was built, as the build file stamps them.
	/// </summary>
	public static class Build {
		public static string version = typeof(Build).Assembly.GetName().Version.ToString();
		public static string datetime = Stamp("BuildTime");
		public static string developerID = Stamp("Developer");

		static string Stamp(string key) {
			return typeof(Build).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == key).Value;
		}
	}
}
