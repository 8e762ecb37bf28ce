/*
 * Drives the overlay's pointer handlers with mouse positions along x and records which target
 * hears each press and release: the button, the touch observer or the panel event. The constructor
 * subscribes a recorder to each target. Other tests cover a disabled or distant button, clearing
 * PlayerPrefs while R is held, the alpha that Reset sets, and ClickTest's log of label texts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class OverlayTests : SceneTest {
	readonly List<string> arrived = new List<string>();

	public OverlayTests() {
		s.button.Niu_ButtonDown += b => arrived.Add("down " + b);
		s.button.Niu_ButtonUp += b => arrived.Add("up " + b);
		s.observer.TouchDown += t => arrived.Add("touch down");
		s.observer.TouchUp += t => arrived.Add("touch up");
		HidPanel.ShowPanelEvent += () => arrived.Add("panel");
	}

	/// <summary>
	/// Each click is one down and one up at the given x.
	/// </summary>
	void Click(float x) {
		Input.mousePosition = new Vector3(x, 0, 0);
		s.overlay.OnPointerDown(new PointerEventData());
		s.overlay.OnPointerUp(new PointerEventData());
	}

	[Fact]
	public void PressAndReleaseReachWhatLiesUnderThePointer() {
		Click(0);
		Click(2);
		Click(4);
		Click(20);
		// Four clicks give five entries, and only one of the last two clicks raises the panel
		// event.
		Assert.Equal(new[] { "down Drive", "up Drive", "touch down", "touch up", "panel" }, arrived);
	}

	[Fact]
	public void ADisabledButtonOrOneBeyondFiftyUnitsGetsNothing() {
		s.button.enabled = false;
		Click(0);
		s.button.enabled = true;
		// At z 45 the enabled button still gets nothing.
		s.button.transform.position = new Vector3(0, 0, 45);
		Click(0);
		Assert.Empty(arrived);
	}

	[Fact]
	public void APressWithRHeldClearsThePrefs() {
		PlayerPrefs.SetInt("key", 1);
		Click(20);
		Assert.Equal(1, PlayerPrefs.GetInt("key", -1));
		// With R held, the press deletes every pref, so the -1 default returns.
		Input.heldKeys.Add(KeyCode.R);
		Click(20);
		Assert.Equal(-1, PlayerPrefs.GetInt("key", -1));
	}

	[Fact]
	public void TheOverlayStaysAliveAndResetMakesItNearlyTransparent() {
		s.overlay.gameObject.SendMessage("Reset");
		Assert.Equal(0.01f, s.overlay.GetComponent<Image>().color.a);
		Assert.True(s.overlay);
	}

	[Fact]
	public void EachLabelTextIsLoggedOnce() {
		// A second label with text "DRIVE" does not add another log entry.
		s.Label("Second Drive Label", "DRIVE", null);
		Assert.Equal(new[] { "DRIVE", "GO!" }, ClickTest.instance.textList);
	}
}
