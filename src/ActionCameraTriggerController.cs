/*
 * Trigger volume that shows the action camera when a vehicle-layer collider enters. An object
 * named "Trials_ActionCamInTrigger" moves the camera to a random saved position and activates it
 * if the vehicle is fast enough. One named "Trials_ActionCamOutTrigger" turns it off. Positions
 * come from child markers and are stored in the level's element parameters as x, y, z float
 * triples plus a count. On Start or load the markers are replaced by spawned "Camera Position"
 * objects that draw a yellow gizmo. The triggered flag stops re-firing until a vehicle collider
 * leaves.
 */
using System;
using UnityEngine;
using ParkingGame.Levels;
using System.Collections.Generic;

public class ActionCameraTriggerController : LevelElement 
{
	//Saving camera positions
	public Vector3[] camPositions;
	/// <summary>
	/// Objects created by ReplaceChildrenWithSavedCamPositions; must not be null, because
	/// ClearSpawnedObjects walks it without a check.
	/// </summary>
	public List<GameObject> spawnedCameraPositionObjects;
	public int camerasAmount;
	public bool triggered;

	/// <summary>
	/// Entry i holds {x, y, z} of camPositions[i]; this jagged float form is what gets saved.
	/// </summary>
	public float[][] disassembledVectors;

	public void Start ()
	{
		// Only the entry trigger rebuilds positions from its children here; the exit trigger keeps
		// its inspector or loaded count.
		if (gameObject.name == "Trials_ActionCamInTrigger") {
			GetPositionsFromChildren ();

			if (disassembledVectors == null) {
				disassembledVectors = new float[camerasAmount][];
			}

			if (camPositions == null) {
				camPositions = new Vector3[camerasAmount];
			}
		}

		// Runs for both trigger names, turning whatever positions are held into spawned marker
		// objects.
		ReplaceChildrenWithSavedCamPositions ();
	}

	public void OnTriggerEnter (Collider collider) {
		if ( collider.gameObject.layer  == LayerMask.NameToLayer("Vehicle") && !triggered) {
            // Set before the speed check, so a slow entry still uses up the trigger until the
            // vehicle leaves.
            triggered = true;

            //Checking for velocity and generating a random position
            if (ActionCameraController.Instance != null) {
				//Check if speed is high enough
				if (gameObject.name == "Trials_ActionCamInTrigger" && GameManager.Instance.Vehicle.Velocity > ActionCameraController.Instance.minSpeedForActionCamTrigger) {
					// With no positions the camera activates from wherever it already is.
					if (camerasAmount > 0) {
						//Pick a random position from list and place action cam(s) to it/them.
						int camIndexToSet = UnityEngine.Random.Range (0, camerasAmount);
						ActionCameraController.Instance.cam.gameObject.transform.position = camPositions[camIndexToSet];
					}
				
					ActionCameraController.Instance.ActivateActionCam ();
				}

				if (gameObject.name == "Trials_ActionCamOutTrigger" && ActionCameraController.Instance.cam.enabled) {
					// False restores normal time scale.
					ActionCameraController.Instance.DisactivateActionCam (false);
				}
			}
		}
	}

	public void OnTriggerExit (Collider collider) {
		if (collider.gameObject.layer == LayerMask.NameToLayer("Vehicle")) {
			// Any vehicle-layer collider leaving re-arms the trigger.
			triggered = false;
		}
	}

	protected override void OnDestroy( )
	{
		base.OnDestroy();

		ClearSpawnedObjects ();
	}

	public void ClearSpawnedObjects( )
	{
		for (int i = 0; i < spawnedCameraPositionObjects.Count; i++) {
			// Removes each object at once instead of at frame end, so a child scan straight after
			// no longer finds it.
			DestroyImmediate (spawnedCameraPositionObjects [i]);

		}
		spawnedCameraPositionObjects.Clear ();

	}

	#region Level structure

	protected override void ElementParametersSaving()
	{
		base.ElementParametersSaving ();
		if( elementParameters == null )
			elementParameters = new Dictionary<object, object>();

		// Reads from the current children, which after Start are the spawned objects, so moving
		// them in the scene changes what gets saved.
		GetPositionsFromChildren ();
		TurnVectorsIntoFloats ();

		// These keys must match the ones read in ElementParametersLoaded.
		elementParameters[ "vectorFloats" ] = disassembledVectors;
		elementParameters["cameraAmount"] = camerasAmount;

	}

	protected override void ElementParametersLoaded()
	{
		base.ElementParametersLoaded();

		//Check that the parameters have been saved	
		if( elementParameters == null )
			return;

		// Both keys must be present, holding a float[][] and an int.
		disassembledVectors = (float[][])elementParameters["vectorFloats"];
		camerasAmount = (int)elementParameters["cameraAmount"];

        //Load serialized vector values to camPositions array of type vector3.
        TurnFloatsIntoVectors();

		ReplaceChildrenWithSavedCamPositions ();
	}
	#endregion

	void GetPositionsFromChildren ()
	{
		// The result includes this object's own transform at index 0 and every active descendant,
		// so 3 children give 4 transforms and 3 positions.
		Transform[] markers = gameObject.GetComponentsInChildren<Transform>();
		camPositions = new Vector3[ markers.Length-1 ];
		camerasAmount = markers.Length - 1;
		//Loop through children of the parent gameobject.
		for (int i = 1; i < markers.Length; i++) {
			camPositions[i-1] = markers[i].position;
			Debug.Log ("Added to save: " + camPositions [i-1]);
		}
	}

	void TurnVectorsIntoFloats ()
	{
		// The float array is reallocated whenever its length differs from the count; a zero-length
		// camPositions becomes camerasAmount zero vectors.
		if (disassembledVectors == null || disassembledVectors.Length != camerasAmount) {
			disassembledVectors = new float[camerasAmount][];
		}

		if (camPositions == null || camPositions.Length == 0) {
			camPositions = new Vector3[camerasAmount];
		}

		//Finally, get the vectors
		for (int i = 0; i < camerasAmount; i++) {
			// For example, a position of (1, 2, 3) is stored as {1, 2, 3}.
			disassembledVectors[i] = new float[] {camPositions[i].x, camPositions[i].y, camPositions[i].z};
		}
	}

	void TurnFloatsIntoVectors ()
	{
		if (disassembledVectors == null || disassembledVectors.Length == 0) {
			disassembledVectors = new float[camerasAmount][];
		}

		if (camPositions == null || camPositions.Length != camerasAmount) {
			camPositions = new Vector3[camerasAmount];
		}

        for (int i = 0; i < camerasAmount; i++)
        {
            // Each inner array needs at least three values.
            camPositions[i] = new Vector3(disassembledVectors[i][0], disassembledVectors[i][1], disassembledVectors[i][2]);
        }

    }

	void ReplaceChildrenWithSavedCamPositions ()
	{
		//First, clear all spawned objects.
		ClearSpawnedObjects();

		//Find the markers. This is going to destroy the markers every time if this ends up
		//getting into the update function
		Transform[] markers = gameObject.GetComponentsInChildren<Transform>();
		//Loop through children of the parent gameobject.
		for (int i = 1; i < markers.Length; i++) {
			DestroyImmediate (markers [i].gameObject);
		}


		for (int i = 0; i < camerasAmount; i++) {
			GameObject obj = new GameObject ();
			// The world position is set first; assigning the parent afterwards keeps that world
			// position.
			obj.transform.position = camPositions [i];
			spawnedCameraPositionObjects.Add (obj);
			obj.AddComponent <DrawBounds> ();
			// Draws a 1-unit cube at each position.
			obj.GetComponent <DrawBounds> ().bounds.size = Vector3.one;
			obj.GetComponent <DrawBounds> ().gizmoColorBase = Color.yellow;
			obj.transform.parent = transform;
			obj.name = "Camera Position";
		}
	}
}
