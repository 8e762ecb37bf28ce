using System;
using ParkingGame.Gameplay;
using UnityEngine;

/// <summary>
/// Holds the current vehicle and raises the level's load and restart events.
/// </summary>
public class GameManager : MonoBehaviour {
	public Vehicle Vehicle;

	//Singleton
	private static GameManager instance;
	public static GameManager Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType(typeof(GameManager)) as GameManager;

			return instance;
		}
	}

	public event Action LevelLoaded;
	public void OnLevelLoaded()
	{
		if (LevelLoaded != null) {
			LevelLoaded();
		}
	}

	public event Action GameRestart;
	public void OnGameRestart()
	{
		if (GameRestart != null) {
			GameRestart();
		}
	}
}
