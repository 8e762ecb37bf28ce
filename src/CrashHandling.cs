using System;
using UnityEngine;

namespace ParkingGame.Gameplay {
	/// <summary>
	/// Tells its listeners whether a crash ends the game.
	/// </summary>
	public class CrashHandling : MonoBehaviour {
		public enum CrashHandlingResult { Continue, EndGame }

		//Singleton
		private static CrashHandling instance;
		public static CrashHandling Instance {
			get {
				if (instance == null)
					instance = FindObjectOfType(typeof(CrashHandling)) as CrashHandling;

				return instance;
			}
		}

		public event Action<CrashHandlingResult> ShouldGameEnd;
		public void OnShouldGameEnd(CrashHandlingResult result)
		{
			if (ShouldGameEnd != null) {
				ShouldGameEnd(result);
			}
		}
	}
}
