/*
 * Singleton camera that takes over from the car or cab camera for a few seconds, keeps aiming at
 * the level's vehicle and slows time to 0.8 while active. ActivateActionCam records which camera
 * was on, and DisactivateActionCam turns that camera back on. Deactivation restores normal time
 * unless told the game ended. Start subscribes to level load, restart, crash result and recorder
 * rewind events, and OnDestroy removes those handlers.
 */
using System;
using ParkingGame.Cameras;
using ParkingGame.Gameplay;
using UnityEngine;

public class ActionCameraController : MonoBehaviour {
	public Camera cam;
	public Camera deactivatedCam;

	/// <summary>
	/// Vehicle the camera aims at; refreshed from GameManager on Start, level load and restart.
	/// </summary>
	Vehicle car;

	/// <summary>
	/// Time.time at the last activation; Update measures the active window from it.
	/// </summary>
	float activationTime;
	float maxActiveDuration;

	/// <summary>
	/// The minimum speed the car should have before action cam is triggered.
	/// </summary>
	public float minSpeedForActionCamTrigger;

	//Singleton
	private static ActionCameraController instance;
	/// <summary>
	/// Finds the first ActionCameraController in the scene on first use and caches it; returns null
	/// when none exists.
	/// </summary>
	public static ActionCameraController Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType(typeof(ActionCameraController)) as ActionCameraController;

			return instance;
		}
	}

	void Start ()
	{
		cam = gameObject.GetComponent<Camera> ();
		// Preset so that a deactivation before any activation still has a camera to re-enable.
		deactivatedCam = CameraSettingsManager.Instance.CarCamera.camera;

		//Grab car for the camera to look at.
		HandleLevelReload ();

		maxActiveDuration = 5f;
		// Overrides any inspector value, so any vehicle velocity above 0 passes the trigger's
		// strict greater-than check, while a car at exactly 0 does not.
		minSpeedForActionCamTrigger = 0;
		
		if (GameManager.Instance) {
			GameManager.Instance.LevelLoaded += HandleLevelReload;
			GameManager.Instance.GameRestart  += HandleLevelReload;
		}

		if (CrashHandling.Instance) {
			CrashHandling.Instance.ShouldGameEnd += HandleShouldGameEnd;
		}

		// Subscribes only if recording is on at Start; OnDestroy removes the handler either way,
		// which does nothing when it was never added.
		if (GameStateRecorder.Instance != null && GameStateRecorder.Instance.RecordingEnabled) {
			GameStateRecorder.Instance.StateChanged += HandleStateChanged;
		}
	}

	void HandleStateChanged (GameStateRecorder.RecorderState state)
	{	
		// Passing true leaves Time.timeScale unchanged during a rewind.
		if (state == GameStateRecorder.RecorderState.Rewinding && cam.enabled) {
			DisactivateActionCam(true);
		}
	}

	void HandleShouldGameEnd (CrashHandling.CrashHandlingResult result)
	{
		if (cam.enabled) {
			DisactivateActionCam(result == CrashHandling.CrashHandlingResult.EndGame);
		}
	}

	public event Action ActionCamTriggered;
	void OnActionCamTriggered()
	{
		if (ActionCamTriggered != null) {
			ActionCamTriggered();
		}
	}

	public event Action ActionCamDisabled;
	void OnActionCamDisabled()
    {
		if (ActionCamDisabled != null) {
			ActionCamDisabled();
		}
	}

	void Update ()
	{
		if (cam.enabled) {
			if (car)
				//Look at car
				transform.LookAt (car.gameObject.transform.position);

			// Time.time is scaled time, so at timeScale 0.8 the 5 seconds of game time last 6.25
			// real seconds.
			if (Time.time - activationTime > maxActiveDuration) {
				DisactivateActionCam (false);
			}
		}
	}

	public void ActivateActionCam()
	{
		// When both cameras are enabled the cab camera wins because it is checked second; when
		// neither is, the previously stored camera is kept.
		if (CameraSettingsManager.Instance.CarCamera.camera.enabled) {
			deactivatedCam = CameraSettingsManager.Instance.CarCamera.camera;
		}

		if (CameraSettingsManager.Instance.CabCamera.GetComponent<Camera>().enabled) {
			deactivatedCam = CameraSettingsManager.Instance.CabCamera.GetComponent<Camera>();
		}

		deactivatedCam.enabled = false;
		cam.enabled = true;
		// Calling this again while already active restarts the window.
		activationTime = Time.time;

		//short slowmo
		Time.timeScale = 0.8f;

		OnActionCamTriggered ();
	}

	public void DisactivateActionCam(bool gameEnded)
	{
		deactivatedCam.enabled = true;
		cam.enabled = false;

		if (!gameEnded) {
			Time.timeScale = 1f;
		}

		OnActionCamDisabled ();
	}

	/// <summary>
	/// Restores normal speed, which DisactivateActionCam(true) leaves untouched.
	/// </summary>
	public void ResetTimeScale ()
	{
		Time.timeScale = 1f;
	}

	public void HandleLevelReload()
	{
		// Start calls this directly, so GameManager.Instance must exist then, unlike the guarded
		// subscription below.
		car = GameManager.Instance.Vehicle;

		//Forcefully disactivate cam.
		if (cam.enabled) {
			DisactivateActionCam (false);
		}
	}
	void OnDestroy()
	{
		if (GameManager.Instance) {
			GameManager.Instance.LevelLoaded -= HandleLevelReload;
			GameManager.Instance.GameRestart  -= HandleLevelReload;
		}

		if (CrashHandling.Instance) {
			CrashHandling.Instance.ShouldGameEnd -= HandleShouldGameEnd;
		}

		if (GameStateRecorder.Instance != null) {
			GameStateRecorder.Instance.StateChanged -= HandleStateChanged;
		}

	}
}
