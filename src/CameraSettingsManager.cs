using UnityEngine;

namespace ParkingGame.Cameras {
	/// <summary>
	/// Holds the car and cab cameras that the action camera swaps out.
	/// </summary>
	public class CameraSettingsManager : MonoBehaviour {
		public Camera CarCamera;
		public Camera CabCamera;

		//Singleton
		private static CameraSettingsManager instance;
		public static CameraSettingsManager Instance {
			get {
				if (instance == null)
					instance = FindObjectOfType(typeof(CameraSettingsManager)) as CameraSettingsManager;

				return instance;
			}
		}
	}
}
