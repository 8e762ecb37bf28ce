// The engine's part: one scene built in code as a scene file would hold it (no art), and the
// messages that the engine sends to its objects.
using System.Collections.Generic;
using ParkingGame.Cameras;
using ParkingGame.Gameplay;
using UnityEngine;
using UnityEngine.UI;

public class Scene {
	public readonly List<GameObject> roots = new List<GameObject>();
	public readonly Vehicle vehicle;
	public readonly GameManager game;
	public readonly Camera carCamera, cabCamera;
	public readonly ActionCameraController actionCamera;
	public readonly ActionCameraTriggerController inTrigger, outTrigger;
	public readonly CrashHandling crash;
	public readonly GameStateRecorder recorder;
	public readonly ClickTest overlay;
	public readonly ButtonCommand button;
	public readonly ObserverCollider observer;
	public readonly Niu_HanHua hanHua;
	public readonly exSpriteFont driveLabel, goLabel;
	public readonly TextMesh template, translator;
	public readonly activateTrails trails;

	public Scene() {
		vehicle = Make("Vehicle", null, new Vector3(0, 100, 0)).AddComponent<Vehicle>();
		vehicle.gameObject.layer = LayerMask.NameToLayer("Vehicle");
		vehicle.gameObject.AddComponent<BoxCollider>();
		vehicle.Velocity = 10;
		game = Make("GameManager").AddComponent<GameManager>();
		game.Vehicle = vehicle;

		CameraSettingsManager cameras = Make("CameraSettingsManager").AddComponent<CameraSettingsManager>();
		cameras.CarCamera = carCamera = Make("Car Camera").AddComponent<Camera>();
		cameras.CabCamera = cabCamera = Make("Cab Camera").AddComponent<Camera>();
		cabCamera.enabled = false;
		GameObject action = Make("Action Camera");
		action.AddComponent<Camera>().enabled = false;
		actionCamera = action.AddComponent<ActionCameraController>();
		inTrigger = Make("Trials_ActionCamInTrigger").AddComponent<ActionCameraTriggerController>();
		Make("Position 1", inTrigger.transform, new Vector3(10, 102, 0));
		Make("Position 2", inTrigger.transform, new Vector3(-10, 102, 5));
		Make("Position 3", inTrigger.transform, new Vector3(0, 110, -10));
		outTrigger = Make("Trials_ActionCamOutTrigger").AddComponent<ActionCameraTriggerController>();
		crash = Make("CrashHandling").AddComponent<CrashHandling>();
		recorder = Make("GameStateRecorder").AddComponent<GameStateRecorder>();
		recorder.RecordingEnabled = true;

		// The main camera looks along +z at three buttons; the overlay lies over them.
		GameObject mainCamera = Make("Main Camera", null, new Vector3(0, 0, -10));
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		GameObject overlayObject = Make("ClickTest", Make("Canvas").transform);
		overlayObject.AddComponent<Image>();
		overlay = overlayObject.AddComponent<ClickTest>();
		button = Make("Drive Button", null, new Vector3(0, 0, 0)).AddComponent<ButtonCommand>();
		button.gameObject.AddComponent<BoxCollider>();
		button.button = "Drive";
		observer = Make("Pedal", null, new Vector3(2, 0, 0)).AddComponent<ObserverCollider>();
		observer.gameObject.AddComponent<BoxCollider>();
		Make("BackButton", null, new Vector3(4, 0, 0)).AddComponent<BoxCollider>();
		Make("PMTesterGUI").AddComponent<PMTesterGUI>();

		hanHua = Make("HUD").AddComponent<Niu_HanHua>();
		template = Make("Text Template").AddComponent<TextMesh>();
		template.text = "TEMPLATE";
		hanHua.Niu_TextMesh.Add(template.gameObject);
		driveLabel = Label("Drive Label", "DRIVE", hanHua.transform);
		goLabel = Label("Go Label", "GO!", null);
		translator = Make("Translator", goLabel.transform).AddComponent<TextMesh>();
		translator.gameObject.AddComponent<HanHuaTextMeshTranslator>();

		trails = Make("Wings").AddComponent<activateTrails>();
		Make("Left Trail", trails.transform).AddComponent<ParticleEmitter>();
		Make("Right Trail", trails.transform).AddComponent<ParticleEmitter>().gameObject.SetActive(false);
	}

	public GameObject Make(string name, Transform parent = null, Vector3 position = default) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		if (parent)
			go.transform.parent = parent;
		else
			roots.Add(go);
		return go;
	}

	public exSpriteFont Label(string name, string text, Transform parent) {
		exSpriteFont label = Make(name, parent).AddComponent<exSpriteFont>();
		label.text = text;
		label.gameObject.AddComponent<TextWork>();
		return label;
	}

	// Sends a message to every active object of the scene, as the engine sends Start and Update.
	public void Send(string message) {
		foreach (GameObject root in roots.ToArray())
			foreach (Transform t in root.GetComponentsInChildren<Transform>())
				t.gameObject.SendMessage(message);
	}

	public void Enter(ActionCameraTriggerController trigger) {
		trigger.gameObject.SendMessage("OnTriggerEnter", vehicle.GetComponent<BoxCollider>());
	}

	public void Exit(ActionCameraTriggerController trigger) {
		trigger.gameObject.SendMessage("OnTriggerExit", vehicle.GetComponent<BoxCollider>());
	}

	// The vehicle leaves the in-trigger and enters it again, so that it may fire once more.
	public void EnterAgain() {
		Exit(inTrigger);
		Enter(inTrigger);
	}
}
