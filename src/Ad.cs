/*
 * Parses an ad tag into a name and optional settings and tracks per-day display limits in
 * PlayerPrefs. The name runs up to the first separator character, and everything from that
 * character on is kept as the parameter string. Each Get helper looks for its own symbol in that
 * string and reads up to the next separator or the end. Each instance gets a sequential id that
 * keys its stored date, and every name is added to AdSequenceReader.usedTags.
 */
using System;
using PM.Utils;


public class Ad
{
	/// <summary>
	/// Taken from the static NextId in construction order; PlayerPrefs keys use it, so stored dates
	/// match up across runs only if the same ad gets the same id.
	/// </summary>
	private int id;
	private AdSequenceReader sequence;
	private string adName;
	private string adLocation;
	private string[] adAlternative;
	private string adParams;
	private bool alwaysMoreGames;
	private float percentage;
	private bool forever;
	private int dayLimit;
	private int counter;
	private int priority;

	//-1 -> no priority
	// 0 -> default
	// 1 -> as priority 
	//-2 -> displayed as priority
    public Ad(string name, AdSequenceReader sequence): this(name)
	{
		// Any casing of "empty" leaves sequence null, so Variant reports "unrecognized" and
		// showings add no impressions.
		if (name.ToUpper() != "EMPTY")
			this.sequence = sequence;
	}

	public Ad( string name )
	{
		id = NextId++;
		counter = 0;
		// For example, "banner@top#1" splits at index 6 into name "banner" and params "@top#1",
		// giving location "top" and priority 1.
		int indexOfName = name.IndexOfAny( separators );

		if( indexOfName == -1 ) {
			adName = name;
			adParams = string.Empty;
			adAlternative = null;
			adLocation = string.Empty;
			alwaysMoreGames = false;
			percentage = 0f;
			forever = false;
			dayLimit = -1;
			priority = -1;
		} else {
			adName = name.Substring( 0, indexOfName );
			adParams = name.Substring( indexOfName );
			adLocation = string.Empty;
			adAlternative = null;
			alwaysMoreGames = false;
			percentage = 0f;
			forever = false;
			dayLimit = -1;
			priority = -1;

			alwaysMoreGames = GetAlwaysMoreGames();
		    adLocation = GetLocation();
			adAlternative = GetAlternatives();
			forever = GetForeverSymbol( out dayLimit );
			percentage = GetPercentage();
			priority = GetPriority();
		}
		if (!AdSequenceReader.usedTags.Contains(adName))
		{
			if (PMLogger.DEBUG)
				PMLogger.Log("USED TAG == "+ adName);
			AdSequenceReader.usedTags.Add(adName);
		}
	}

	public string Name {
		get { return adName; }
	}

	public string Location {
		get { return adLocation; }
	}

	public string Params {
		get { return adParams; }
	}

	public string[] Alternative {
		get { return adAlternative; }
	}

	public bool AlwaysMoreGames 
	{
		get { return alwaysMoreGames; }
	}

	public float Percentage 
	{
		get { return percentage ; }
	}

	public bool Forever 
	{
		get { return forever; }
	}

	public string Variant
	{
		get { return sequence != null ? sequence.Variant : "unrecognized";}
	}

	public int Priority 
	{
		set
		{
			// Only 0 may change to -1; every other change is refused and, when debugging, logged.
			if (priority == 0 && value == -1)
				priority = value;
			else if (PMLogger.DEBUG)
				PMLogger.Log("PM Ad class: impossible to change priority from " + priority + " to " + value);
		}
		get { return priority; }
	}

	public bool LimitReached ()
	{
		// A negative limit means no daily cap.
		if (dayLimit < 0) 
			return false;

		// With dayLimit 2 and counter 2 on the same day the limit is reached; on a new day the
		// counter restarts at 0.
		if( IsSameDay() )
			return dayLimit <= counter;

		counter = 0;
		return false;
	}

	public void AdShowed()
	{
		// After the first showing a priority-0 ad becomes -2, which the setter then never changes.
		if (priority == 0) 
			priority = -2;

		if( dayLimit >= 0 ) {
			if( IsSameDay() )
				counter ++;
            else
				counter = 1;
		}
		if (sequence != null)
			sequence.ImpressionCounter ++;
	}

	private bool IsSameDay()
	{	
		// The -1 default never equals a real year, so an id with no stored date fails the check
		// and falls through to SaveDay.
		if (UnityEngine.PlayerPrefs.GetInt("PM_SEQ_" + id + "_Y", -1) == DateTime.Today.Year)
		{
			if (UnityEngine.PlayerPrefs.GetInt("PM_SEQ_" + id + "_M", -1) == DateTime.Today.Month)
			{
				if (UnityEngine.PlayerPrefs.GetInt("PM_SEQ_" + id + "_D", -1) == DateTime.Today.Day)
				{
					UnityEngine.Debug.Log(DateTime.Today.Year + "." + DateTime.Today.Month + "." + DateTime.Today.Day);
					return true;
				}
			}
		}

		// Storing today on a mismatch means the next call on the same day returns true.
		SaveDay();

		return false;

	}

	private void SaveDay()
	{
		UnityEngine.PlayerPrefs.SetInt("PM_SEQ_" + id + "_Y", DateTime.Today.Year);
		UnityEngine.PlayerPrefs.SetInt("PM_SEQ_" + id + "_M", DateTime.Today.Month);
		UnityEngine.PlayerPrefs.SetInt("PM_SEQ_" + id + "_D", DateTime.Today.Day);
	
	}

	private int GetPriority()
	{
		int indexOfPriority = adParams.IndexOf( '#' );
		int priority;

		if( indexOfPriority == -1 ) {
			priority = -1;
		} else {
			int indexOfSeparator = adParams.IndexOfAny( separators, indexOfPriority+1 );
			if( indexOfSeparator == -1 )
				indexOfSeparator = adParams.Length;

			// A non-numeric or empty value after '#' gives priority 0, while no '#' at all gives
			// -1.
			if( !int.TryParse( adParams.Substring( indexOfPriority + 1, indexOfSeparator - indexOfPriority - 1 ), out priority ) )
				priority = 0;
		}

		return priority ;
	}

	private bool GetForeverSymbol( out int dayLimit )
	{
		dayLimit = -1;
		int indexOfForever = adParams.IndexOf( '*' );

		if( indexOfForever == -1 ) {
			return false;
		} else {
			int indexOfSeparator = adParams.IndexOfAny( separators, indexOfForever + 1 );
			if( indexOfSeparator == -1 )
				indexOfSeparator = adParams.Length;

			// "*3" sets a limit of 3 and returns false; a bare "*" or a non-number returns true
			// with no limit.
			if( !int.TryParse( adParams.Substring( indexOfForever + 1, indexOfSeparator - indexOfForever - 1 ), out dayLimit ) ) {
				dayLimit = -1;
				return true;
			}
			return false;
		}

	}

	bool GetAlwaysMoreGames()
	{
		int indexOfAlwaysMoreGames = adParams.IndexOf('$');

		return !(indexOfAlwaysMoreGames == -1);
	}

	private string GetLocation ()
	{
		int indexOfLocation = adParams.IndexOf( '@' );
		string location ;

		if( indexOfLocation == -1 ) {
			location = string.Empty;
		} else {
			int indexOfSeparator = adParams.IndexOfAny( separators, indexOfLocation+1 );
			if( indexOfSeparator == -1 )
				indexOfSeparator = adParams.Length;

			location = adParams.Substring( indexOfLocation + 1, indexOfSeparator - indexOfLocation - 1 );
		}

		return location ;
	}

	private float GetPercentage()
	{
		// percentage
		int indexOfPercentage = adParams.IndexOf( '%' );
		float percentage;

		if( indexOfPercentage == -1 ) {
			percentage = 0f;
		} else {
			int indexOfSeparator = adParams.IndexOfAny( separators, indexOfPercentage+1 );
			if( indexOfSeparator == -1 )
				indexOfSeparator = adParams.Length;
			
			if( !float.TryParse( adParams.Substring( indexOfPercentage + 1, indexOfSeparator - indexOfPercentage - 1 ), out percentage ) )
				percentage = 0f;
		}

		// Values outside 0 to 100 become 0, then the result is scaled to a fraction, so "%25"
		// gives 0.25.
		if( percentage < 0f || percentage > 100f )
			percentage = 0f;

		percentage /= 100f;

		return percentage;
	}

	private string[] GetAlternatives()
	{
		int count = 0;
		int indexOfAlternativeSymbol= adParams.IndexOf( '&' );
		while( indexOfAlternativeSymbol != -1 ) {
			count++;
			indexOfAlternativeSymbol= adParams.IndexOf( '&', indexOfAlternativeSymbol + 1 );
		}

		// One entry per '&', each running to the next separator, so "&a&b" gives {"a", "b"} and
		// "&&" gives an empty first entry.
		string[] alternatives = new string[ count ];
		int fromIndex = 0;
		for( int i = 0; i != alternatives.Length; i++ ) {
			int indexOfAlternativeSymbol2 = adParams.IndexOf( '&', fromIndex );
			if( indexOfAlternativeSymbol2 == -1 ) {
				alternatives[ i ] = string.Empty;
			} else {
				int indexOfSeparator = adParams.IndexOfAny( separators, indexOfAlternativeSymbol2 + 1 );
				if( indexOfSeparator == -1 )
					indexOfSeparator = adParams.Length;

				alternatives[ i ] = adParams.Substring( indexOfAlternativeSymbol2 + 1, indexOfSeparator - indexOfAlternativeSymbol2 - 1 );
			}
			fromIndex = indexOfAlternativeSymbol2 + 1;
		}

		return alternatives;
	}

	public void Clear()
	{		
			// With the name null, IsActive reports false.
			adName = null;
			adLocation = null;
			adParams = null;
			adAlternative = null;
	}

	public bool IsActive
	{
	    get { return !string.IsNullOrEmpty(Name); }
	}

	/// <summary>
	/// Any of these characters ends a value, so values cannot contain them.
	/// </summary>
	private static readonly char[] separators = 
		new char[] { '!', '@', '#', '$', '%', '^', '&', '*', '|', '?', '+', '=' };

	private static int NextId = 0;
}
