using UnityEngine;

/// <summary>
/// The player's saved values, kept in PlayerPrefs.
/// </summary>
public class Preferences
{
	public static readonly Preferences Instance = new Preferences ();

	//the chosen level
	public int Level {
		get { return PlayerPrefs.GetInt ("Level", 1); }
		set { PlayerPrefs.SetInt ("Level", value); }
	}

	// Count of unlocked levels, kept under the track counter that LockInApps seeds, so the level
	// selection and the track selection read one count.
	public int LevelUnlock {
		get { return PlayerPrefs.GetInt ("trackcounter", 1); }
		set { PlayerPrefs.SetInt ("trackcounter", value); }
	}
}
