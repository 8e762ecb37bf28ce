using System;
using UnityEngine;

/// <summary>
/// Tells its listeners when the game switches between recording and rewinding.
/// </summary>
public class GameStateRecorder : MonoBehaviour {
	public enum RecorderState { Recording, Rewinding }

	public bool RecordingEnabled;

	//Singleton
	private static GameStateRecorder instance;
	public static GameStateRecorder Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType(typeof(GameStateRecorder)) as GameStateRecorder;

			return instance;
		}
	}

	public event Action<RecorderState> StateChanged;
	public void OnStateChanged(RecorderState state)
	{
		if (StateChanged != null) {
			StateChanged(state);
		}
	}
}
