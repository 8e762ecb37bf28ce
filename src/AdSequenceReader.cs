using System.Collections.Generic;

/// <summary>
/// An ad sequence: its variant and how many of its ads were shown; usedTags holds every ad name read.
/// </summary>
public class AdSequenceReader {
	public static List<string> usedTags = new List<string>();

	public string Variant;
	public int ImpressionCounter;
}
