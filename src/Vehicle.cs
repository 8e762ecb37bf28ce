using UnityEngine;

namespace ParkingGame.Gameplay {
	public class Vehicle : MonoBehaviour {
		public float Velocity;
	}
}
