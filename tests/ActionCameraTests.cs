using System.Collections.Generic;
using System.Linq;
using ParkingGame.Gameplay;
using UnityEngine;
using Xunit;

public class ActionCameraTests : SceneTest {
	readonly List<string> events = new List<string>();

	public ActionCameraTests() {
		s.actionCamera.ActionCamTriggered += () => events.Add("triggered");
		s.actionCamera.ActionCamDisabled += () => events.Add("disabled");
	}

	bool Shooting => s.actionCamera.cam.enabled;

	Vector3[] ChildPositions(ActionCameraTriggerController trigger) =>
		trigger.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.position).ToArray();

	[Fact]
	public void AFastVehicleEnteringStartsAShotFromASavedPosition() {
		Vector3[] saved = ChildPositions(s.inTrigger);
		s.Send("Start");
		s.Enter(s.inTrigger);
		Assert.True(Shooting);
		Assert.False(s.carCamera.enabled);
		Assert.Equal(0.8f, Time.timeScale);
		Assert.Contains(s.actionCamera.transform.position, saved);
		Assert.Equal(new[] { "triggered" }, events);
	}

	[Fact]
	public void ASlowVehicleOrAnotherLayerStartsNoShot() {
		s.Send("Start");
		s.vehicle.Velocity = 0;
		s.EnterAgain();
		s.Exit(s.inTrigger);
		s.vehicle.Velocity = 10;
		s.vehicle.gameObject.layer = 0;
		s.Enter(s.inTrigger);
		Assert.False(Shooting);
		Assert.Empty(events);
	}

	[Fact]
	public void TheTriggerFiresAgainOnlyAfterTheVehicleLeaves() {
		s.Send("Start");
		s.Enter(s.inTrigger);
		s.actionCamera.DisactivateActionCam(false);
		s.Enter(s.inTrigger);
		Assert.False(Shooting);
		s.EnterAgain();
		Assert.True(Shooting);
	}

	[Fact]
	public void TheCabCameraWinsAndTheOutTriggerHandsItBack() {
		s.cabCamera.enabled = true;
		s.carCamera.enabled = false;
		s.Send("Start");
		s.Enter(s.outTrigger);
		Assert.False(s.carCamera.enabled);
		s.Exit(s.outTrigger);
		s.carCamera.enabled = true;
		s.Enter(s.inTrigger);
		Assert.False(s.cabCamera.enabled);
		s.Enter(s.outTrigger);
		Assert.False(Shooting);
		Assert.True(s.cabCamera.enabled);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new[] { "triggered", "disabled" }, events);
	}

	[Fact]
	public void ATriggerWithNoPositionsStartsTheShotWhereTheCameraStands() {
		while (s.inTrigger.transform.childCount > 0)
			Object.Destroy(s.inTrigger.transform.GetChild(0).gameObject);
		s.actionCamera.transform.position = new Vector3(7, 7, 7);
		s.Send("Start");
		s.Enter(s.inTrigger);
		Assert.True(Shooting);
		Assert.Equal(new Vector3(7, 7, 7), s.actionCamera.transform.position);
	}

	[Fact]
	public void TheShotLooksAtTheCarAndEndsPastFiveSecondsOfGameTime() {
		s.Send("Start");
		s.Enter(s.inTrigger);
		Time.time = 5;
		s.Send("Update");
		Assert.True(Shooting);
		Assert.Equal((s.vehicle.transform.position - s.actionCamera.transform.position).normalized, s.actionCamera.transform.forward);
		Time.time = 5.01f;
		s.Send("Update");
		Assert.False(Shooting);
		Assert.True(s.carCamera.enabled);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new[] { "triggered", "disabled" }, events);
	}

	[Fact]
	public void LevelLoadedAndGameRestartTakeTheNewVehicleAndEndTheShot() {
		s.Send("Start");
		Vehicle newVehicle = s.Make("New Vehicle", null, new Vector3(50, 0, 0)).AddComponent<Vehicle>();
		newVehicle.Velocity = 10;
		s.game.Vehicle = newVehicle;
		s.Enter(s.inTrigger);
		s.game.OnLevelLoaded();
		Assert.False(Shooting);
		s.EnterAgain();
		s.game.OnGameRestart();
		Assert.False(Shooting);
		s.EnterAgain();
		s.Send("Update");
		Assert.Equal((newVehicle.transform.position - s.actionCamera.transform.position).normalized, s.actionCamera.transform.forward);
	}

	[Fact]
	public void ShouldGameEndKeepsTheSlowMotionOnlyForEndGame() {
		s.Send("Start");
		s.Enter(s.inTrigger);
		s.crash.OnShouldGameEnd(CrashHandling.CrashHandlingResult.EndGame);
		Assert.False(Shooting);
		Assert.Equal(0.8f, Time.timeScale);
		s.actionCamera.ResetTimeScale();
		Assert.Equal(1f, Time.timeScale);
		s.EnterAgain();
		s.crash.OnShouldGameEnd(CrashHandling.CrashHandlingResult.Continue);
		Assert.False(Shooting);
		Assert.Equal(1f, Time.timeScale);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void RewindingEndsTheShotOnlyWhenRecordingWasEnabledAtStart(bool recording) {
		s.recorder.RecordingEnabled = recording;
		s.Send("Start");
		s.recorder.RecordingEnabled = true;
		s.Enter(s.inTrigger);
		s.recorder.OnStateChanged(GameStateRecorder.RecorderState.Rewinding);
		Assert.Equal(!recording, Shooting);
	}

	[Fact]
	public void SavedPositionsLoadIntoAnotherTriggerAsMarkersThatGoWithIt() {
		Vector3[] positions = ChildPositions(s.inTrigger);
		s.Send("Start");
		Assert.All(s.inTrigger.GetComponentsInChildren<Transform>().Skip(1), t => Assert.Equal("Camera Position", t.name));
		Dictionary<object, object> saved = s.inTrigger.SaveParameters();
		Assert.Equal(3, saved["cameraAmount"]);
		Assert.Equal(positions.Select(p => new[] { p.x, p.y, p.z }), (float[][])saved["vectorFloats"]);
		ActionCameraTriggerController loaded = s.Make("Trials_ActionCamInTrigger").AddComponent<ActionCameraTriggerController>();
		s.Make("Marker", loaded.transform);
		loaded.Start();
		loaded.LoadParameters(saved);
		DrawBounds[] markers = loaded.GetComponentsInChildren<DrawBounds>();
		Assert.Equal(positions, markers.Select(m => m.transform.position));
		Assert.All(markers, m => Assert.Equal(("Camera Position", Vector3.one, Color.yellow), (m.name, m.bounds.size, m.gizmoColorBase)));
		Object.Destroy(loaded.gameObject);
		Assert.All(markers, m => Assert.True(m == null));
	}
}
