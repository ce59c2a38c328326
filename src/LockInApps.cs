/*
 * On the first run only, sets the isFirstTime flag and saves default values, including a track
 * counter of 1 for track selection.
 */
using UnityEngine;

public class LockInApps : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		if (!PlayerPrefsX.GetBool("isFirstTime", false))
		{
			PlayerPrefsX.SetBool("isFirstTime", true);
			PlayerPrefsX.SetBool("sms_unlock_remove_ads", false);
			PlayerPrefsX.SetBool("Donate_to_us", false);
			PlayerPrefsX.SetBool("Rate_us", false);
			PlayerPrefs.SetInt("rating_dialog",0);
			PlayerPrefs.SetInt("trackcounter",1);
		}
	}

}
