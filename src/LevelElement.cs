using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame.Levels {
	/// <summary>
	/// A part of the level whose parameters are saved and loaded with the level.
	/// </summary>
	public class LevelElement : MonoBehaviour {
		protected Dictionary<object, object> elementParameters;

		public Dictionary<object, object> SaveParameters()
		{
			ElementParametersSaving ();
			return elementParameters;
		}

		public void LoadParameters(Dictionary<object, object> parameters)
		{
			elementParameters = parameters;
			ElementParametersLoaded ();
		}

		protected virtual void OnDestroy() {}

		protected virtual void ElementParametersSaving() {}

		protected virtual void ElementParametersLoaded() {}
	}
}
