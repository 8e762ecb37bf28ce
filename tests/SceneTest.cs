using System;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene for each test and leaves the stand-in's static state as it found it.
/// </summary>
public abstract class SceneTest : IDisposable {
	protected readonly Scene s = new Scene();

	public void Dispose() {
		foreach (GameObject root in s.roots)
			UnityEngine.Object.Destroy(root);
		Time.time = 0;
		Time.timeScale = 1;
		Input.mousePosition = Vector3.zero;
		Input.heldKeys.Clear();
		PlayerPrefs.DeleteAll();
		HidPanel.ShowPanelEvent = null;
		FlyScript.wingTrails = false;
		AdSequenceReader.usedTags.Clear();
	}
}
