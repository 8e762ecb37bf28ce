/*
 * Checks how an Ad parses a packed name string into its fields, falls back on missing or
 * out-of-range parameters, counts showings against a limit that is forgotten once PlayerPrefs is
 * cleared, and adjusts priority. All tests share one AdSequenceReader whose Variant is "B", and
 * SceneTest's Dispose clears PlayerPrefs and the used-tag set between tests.
 */
using UnityEngine;
using Xunit;

public class AdTests : SceneTest {
	readonly AdSequenceReader reader = new AdSequenceReader { Variant = "B" };

	[Fact]
	public void ANameSplitsIntoItsFields() {
		// From the asserted tuple: "@top" sets Location, "*3" gives a count so Forever is false,
		// "#0" sets Priority 0, "%25" becomes 0.25, "&alt1&alt2" fills Alternative, "$" sets
		// AlwaysMoreGames, and Variant comes from the reader.
		Ad ad = new Ad("banner@top*3#0%25&alt1&alt2$", reader);
		// A second "banner" built without a reader must not add a second "banner" entry to
		// usedTags.
		new Ad("banner");
		Assert.Equal(("banner", "top", false, 0, 0.25f, true, "B"), (ad.Name, ad.Location, ad.Forever, ad.Priority, ad.Percentage, ad.AlwaysMoreGames, ad.Variant));
		Assert.Equal(new[] { "alt1", "alt2" }, ad.Alternative);
		Assert.Single(AdSequenceReader.usedTags, "banner");
	}

	[Fact]
	public void MissingOrBadParametersFallBack() {
		Ad plain = new Ad("plain", reader);
		Assert.Equal(("plain", "", -1, false, 0f), (plain.Name, plain.Location, plain.Priority, plain.Forever, plain.Percentage));
		// A bare "#" gives priority 0 rather than the -1 of a name without "#", and "%150" falls
		// back to 0.
		Assert.Equal(0, new Ad("a#").Priority);
		Assert.Equal(0f, new Ad("b%150").Percentage);
		// A "*" with no count makes the ad Forever, so a showing never reaches the limit.
		Ad forever = new Ad("c*");
		forever.AdShowed();
		Assert.True(forever.Forever);
		Assert.False(forever.LimitReached());
	}

	[Fact]
	public void EmptyInAnyCasingHasNoSequence() {
		// "empty" is matched in any casing, and showing it adds nothing to the reader's impression
		// count.
		Ad empty = new Ad("eMpTy", reader);
		empty.AdShowed();
		Assert.Equal("unrecognized", empty.Variant);
		Assert.Equal(0, reader.ImpressionCounter);
	}

	[Fact]
	public void ShowingsReachTheDayLimitOnTheDayTheyAreKept() {
		Ad ad = new Ad("banner*3", reader);
		for (int i = 0; i < 3; i++) {
			Assert.False(ad.LimitReached());
			ad.AdShowed();
		}
		Assert.True(ad.LimitReached());
		Assert.Equal(3, reader.ImpressionCounter);
		PlayerPrefs.DeleteAll();
		Assert.False(ad.LimitReached());
	}

	[Fact]
	public void OnlyADefaultPriorityChangesAndClearEndsTheAd() {
		Ad shown = new Ad("banner#", reader);
		Ad other = new Ad("video#", reader);
		shown.AdShowed();
		// Assigning -1 to the shown ad yields -2, while 5 on the unshown one keeps its parsed 0.
		shown.Priority = -1;
		other.Priority = 5;
		Assert.Equal((-2, 0), (shown.Priority, other.Priority));
		other.Priority = -1;
		Assert.Equal(-1, other.Priority);
		other.Clear();
		Assert.False(other.IsActive);
	}
}
