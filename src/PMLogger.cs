using UnityEngine;

namespace PM.Utils {
	public static class PMLogger {
		public static bool DEBUG = true;

		public static void Log(string message)
		{
			Debug.Log(message);
		}
	}
}
