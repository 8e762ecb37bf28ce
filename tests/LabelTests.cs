/*
 * Exercises Niu_HanHua on exSpriteFont labels. On Start, a label with a known translation gets a
 * child TextMesh cloned from the template, holding the Chinese text, and the label itself is
 * disabled. The static HanHuaEvent repeats this for labels made later until the hanHua object is
 * destroyed. A translator TextMesh mirrors its parent label's text.
 */
using UnityEngine;
using Xunit;

public class LabelTests : SceneTest {
	/// <summary>
	/// Uses the text as the label's name too and parents the label under the hanHua object.
	/// </summary>
	exSpriteFont Label(string text) => s.Label(text, text, s.hanHua.transform);

	[Fact]
	public void ATranslatableLabelGetsAChineseCloneOfTheTemplate() {
		s.Send("Start");
		Transform clone = s.driveLabel.transform.GetChild(0);
		Assert.Equal("New Text", clone.name);
		Assert.Equal("驾驶", clone.GetComponent<TextMesh>().text);
		Assert.False(s.driveLabel.enabled);
		// The template keeps its own text, so only the clone carries the translation.
		Assert.Equal("TEMPLATE", s.template.text);
	}

	[Fact]
	public void OtherLabelsAreLeftAlone() {
		exSpriteFont[] labels = { Label("GO AHEAD"), Label("PARK"), Label("DRIVE"), Label("DRIVE"), Label("DRIVE") };
		// The skipped cases are untranslated text, an existing child with the marker name, an
		// inactive object and a disabled component.
		s.Make("未汉化", labels[2].transform);
		labels[3].gameObject.SetActive(false);
		labels[4].enabled = false;
		s.Send("Start");
		Assert.All(labels, label => Assert.Empty(label.GetComponentsInChildren<TextMesh>(true)));
	}

	[Fact]
	public void HanHuaEventTranslatesLaterLabelsUntilDestroyed() {
		s.Send("Start");
		exSpriteFont later = Label("DRIVE");
		Niu_HanHua.HanHuaEvent();
		Assert.False(later.enabled);
		Object.Destroy(s.hanHua.gameObject);
		// Destroying the hanHua object leaves the static event null.
		Assert.Null(Niu_HanHua.HanHuaEvent);
	}

	[Fact]
	public void TheTranslatorShowsTheParentLabelInChinese() {
		s.Send("Start");
		s.Send("Update");
		Assert.Equal("出发!", s.translator.text);
		Assert.False(s.goLabel.enabled);
		// Text with no translation is shown unchanged.
		s.goLabel.text = "PARK HERE";
		s.Send("Update");
		Assert.Equal("PARK HERE", s.translator.text);
	}
}
