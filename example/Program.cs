// The console host: builds the scene, plays every job of the game's scripts in it as the engine
// would, and prints what the game's code did.
using System;
using System.Collections.Generic;
using System.Linq;
using ParkingGame.Gameplay;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

Scene s = new Scene();
ActionCameraController action = s.actionCamera;
action.ActionCamTriggered += () => Console.WriteLine("[1] ActionCamTriggered");
action.ActionCamDisabled += () => Console.WriteLine("[2] ActionCamDisabled");
void Cameras(string job) => Console.WriteLine($"[{job}] action camera {action.cam.enabled}, car camera {s.carCamera.enabled}, cab camera {s.cabCamera.enabled}, time scale {Time.timeScale}; at {action.transform.position} facing {action.transform.forward}");
string Markers(ActionCameraTriggerController trigger) => string.Join(" ", trigger.GetComponentsInChildren<DrawBounds>().Select(m => $"{m.name} {m.transform.position} size {m.bounds.size}"));

s.Send("Start");

// 1. Action shot on entry.
s.Enter(s.inTrigger);
Cameras("1 entry");
// 2. The shot follows the car and ends.
Time.time = 3;
s.Send("Update");
Cameras("2 at 3 s");
Time.time = 5.5f;
s.Send("Update");
Cameras("2 at 5.5 s");
s.EnterAgain();
s.Enter(s.outTrigger);
Cameras("2 out-trigger");

// 3. Game events.
s.EnterAgain();
Vehicle newVehicle = s.Make("New Vehicle", null, new Vector3(50, 100, 0)).AddComponent<Vehicle>();
newVehicle.Velocity = 10;
s.game.Vehicle = newVehicle;
s.game.OnLevelLoaded();
Cameras("3 LevelLoaded");
s.EnterAgain();
s.Send("Update");
Cameras("3 looks at the new vehicle");
s.game.OnGameRestart();
Cameras("3 GameRestart");
s.EnterAgain();
s.crash.OnShouldGameEnd(CrashHandling.CrashHandlingResult.EndGame);
Cameras("3 ShouldGameEnd EndGame");
action.ResetTimeScale();
Cameras("3 ResetTimeScale");
s.EnterAgain();
s.crash.OnShouldGameEnd(CrashHandling.CrashHandlingResult.Continue);
Cameras("3 ShouldGameEnd Continue");
s.EnterAgain();
s.recorder.OnStateChanged(GameStateRecorder.RecorderState.Rewinding);
Cameras("3 Rewinding");

// 4. Trigger markers and level structure.
Console.WriteLine($"[4] in-trigger markers: {Markers(s.inTrigger)}; colour {s.inTrigger.GetComponentInChildren<DrawBounds>().gizmoColorBase.g}");
Dictionary<object, object> parameters = s.inTrigger.SaveParameters();
Console.WriteLine($"[4] saved cameraAmount {parameters["cameraAmount"]}, vectorFloats {string.Join(" ", ((float[][])parameters["vectorFloats"]).Select(v => "{" + string.Join(", ", v) + "}"))}");
ActionCameraTriggerController loaded = s.Make("Loaded Trigger").AddComponent<ActionCameraTriggerController>();
loaded.LoadParameters(parameters);
Console.WriteLine($"[4] loaded trigger positions {string.Join(" ", loaded.camPositions)}, markers: {Markers(loaded)}");
List<GameObject> markers = loaded.spawnedCameraPositionObjects.ToList();
UnityEngine.Object.Destroy(loaded.gameObject);
Console.WriteLine($"[4] markers alive after destroying the loaded trigger: {markers.Count(m => m)}");

// 5. Ad entry parsing.
AdSequenceReader reader = new AdSequenceReader { Variant = "B" };
Ad banner = new Ad("banner@top*3#0%25&alt1&alt2$", reader);
Console.WriteLine($"[5] {banner.Name}: location {banner.Location}, alternatives {string.Join("/", banner.Alternative)}, forever {banner.Forever}, priority {banner.Priority}, percentage {banner.Percentage}, more games {banner.AlwaysMoreGames}, variant {banner.Variant}");
Ad empty = new Ad("Empty", reader);
Ad video = new Ad("video*", reader);
new Ad("banner", reader);
Console.WriteLine($"[5] Empty variant {empty.Variant}; video forever {video.Forever}; used tags {string.Join(", ", AdSequenceReader.usedTags)}");

// 6. Ad showings.
int shown = 0;
while (!banner.LimitReached()) {
	banner.AdShowed();
	shown++;
}
empty.AdShowed();
Console.WriteLine($"[6] banner LimitReached after {shown} showings; impressions {reader.ImpressionCounter}; priority {banner.Priority}; day {PlayerPrefs.GetInt("PM_SEQ_0_Y", -1)}-{PlayerPrefs.GetInt("PM_SEQ_0_M", -1)}-{PlayerPrefs.GetInt("PM_SEQ_0_D", -1)}");
Ad interstitial = new Ad("interstitial#", reader);
interstitial.Priority = 5;
Console.WriteLine($"[6] interstitial priority after setting 5: {interstitial.Priority}");
interstitial.Priority = -1;
banner.Clear();
Console.WriteLine($"[6] interstitial priority after setting -1: {interstitial.Priority}; banner active after Clear {banner.IsActive}");

// 7. Click-through overlay.
s.button.Niu_ButtonDown += b => Console.WriteLine("[7] Niu_ButtonDown " + b);
s.button.Niu_ButtonUp += b => Console.WriteLine("[7] Niu_ButtonUp " + b);
s.observer.TouchDown += t => Console.WriteLine("[7] OnTouchDown finger " + t.fingerId);
s.observer.TouchUp += t => Console.WriteLine("[7] OnTouchUp finger " + t.fingerId);
HidPanel.ShowPanelEvent += () => Console.WriteLine("[7] ShowPanelEvent");
foreach (float x in new[] { 0f, 2f, 4f, 20f }) {
	Input.mousePosition = new Vector3(x, 0, 0);
	s.overlay.OnPointerDown(new PointerEventData());
	s.overlay.OnPointerUp(new PointerEventData());
}
Input.heldKeys.Add(KeyCode.R);
s.overlay.OnPointerDown(new PointerEventData());
Input.heldKeys.Clear();
Console.WriteLine($"[7] pressed with R held: banner day key {PlayerPrefs.GetInt("PM_SEQ_0_Y", -1)}");
s.overlay.gameObject.SendMessage("Reset");
Console.WriteLine($"[7] after Reset the image alpha is {s.overlay.GetComponent<Image>().color.a}; overlay alive {(bool)s.overlay}");

// 8. Label text log.
Console.WriteLine("[8] textList: " + string.Join(", ", ClickTest.instance.textList));

// 9. Dynamic localisation.
void Localised(exSpriteFont label) => Console.WriteLine($"[9] {label.name} enabled {label.enabled}; child {label.transform.GetChild(0).name} shows {label.transform.GetChild(0).GetComponent<TextMesh>().text}; template shows {s.template.text}");
Localised(s.driveLabel);
exSpriteFont later = s.Label("Later Label", "DRIVE", s.hanHua.transform);
Niu_HanHua.HanHuaEvent();
Localised(later);

// 10. Label translator.
s.Send("Update");
Console.WriteLine($"[10] {s.goLabel.text} shows {s.translator.text}; label enabled {s.goLabel.enabled}");
s.goLabel.text = "TURN AROUND!";
s.Send("Update");
Console.WriteLine($"[10] {s.goLabel.text} shows {s.translator.text}");

// 11. Wing trails.
foreach (bool wingTrails in new[] { true, false }) {
	FlyScript.wingTrails = wingTrails;
	s.Send("Update");
	Console.WriteLine($"[11] wingTrails {wingTrails}: " + string.Join(", ", s.trails.emitters.Select(e => $"{e.name} {((ParticleEmitter)e).enabled}")));
}
