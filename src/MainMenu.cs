/*
 * Drives the main menu: on start it hides the level selection, exit, help and rate panels, logs
 * the screen, shows an ad and starts the rate dialog check. The isDialogShown flag, shared by
 * every handler here, marks that a panel is open; play and rate clicks do nothing while it is set,
 * and each close handler clears it. Escape opens the exit dialog only when no panel is marked
 * open.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {
	//GameObject for exit dialog
	public GameObject exitDialog;
	//GameObject for ratingScreen
	public GameObject rateDialog;
	//GameObject for levelSelection
	public GameObject levelSelection;
	//GameObject for help screen
	public GameObject helpScreen;
	//bool to show one dialog at a time
	bool isDialogShown = false;
	// Use this for initialization
	void Start ()
	{
		levelSelection.SetActive (false);
		ConsoliAds.Instance.LogScreen("On main menu");
		ConsoliAds.Instance.ShowAd(0);
		//set exit dialog inactive
		exitDialog.SetActive (false);
		//set help dialog inactive
		helpScreen.SetActive (false);
		//set rate dialog inactive
		rateDialog.SetActive(false);

		//rate dialog coroutine
		StartCoroutine (ShowRateUsDialog ());
	}
	//check is application is launched for first time
	//show rating dialog after a short delay
	public IEnumerator ShowRateUsDialog()
	{
		// The flag is set only after this check, so the first menu start never shows the rate
		// dialog and each later start does.
		if (PlayerPrefsX.GetBool("isRatingFirstTime")) 
		{
			yield return new WaitForSeconds (0.1f);
			isDialogShown = true;
			//show rate dialog
			rateDialog.SetActive (true);
		}
		PlayerPrefsX.SetBool("isRatingFirstTime", true);
	}

	public void rateUs()
	{
		if (!isDialogShown) 
		{
			GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
			// On the Google platform this opens the store page for this app's bundle identifier.
			if(ConsoliAds.Instance.platform == Platform.Google)
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id="+ConsoliAds.Instance.bundleIdentifier);
			}
			else
				{
				Application.OpenURL(string.Empty);
			}
		}
	}

	/// <summary>
	/// Closes the rate dialog and clears isDialogShown first, then opens the same store page as
	/// rateUs.
	/// </summary>
	public void rateYes()
	{
				GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
				isDialogShown = false;
				rateDialog.SetActive (false);
				if(ConsoliAds.Instance.platform == Platform.Google)
				{
					Application.OpenURL("https://play.google.com/store/apps/details?id="+ConsoliAds.Instance.bundleIdentifier);
				}
				else
					{
					Application.OpenURL(string.Empty);
				}				
	}
	/// <summary>
	/// EscapeURL turns spaces into '+', which a mail client would show as is, so they become %20:
	/// 'a b' gives 'a+b' and then 'a%20b'.
	/// </summary>
	string MyEscapeURL (string url)
		
	{
		
		return WWW.EscapeURL(url).Replace("+","%20");
		
	}
	
	/// <summary>
	/// Offers feedback by mail instead of a rating, with an empty body and a subject naming
	/// product, version and market, then closes the rate dialog.
	/// </summary>
	public void rateNo()
	{
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
		string Market;
		if(ConsoliAds.Instance.platform == Platform.Google)
		{
			Market = "Android";
		}
		else
		{
			Market = "Amazon";
		}

		string email = ConsoliAds.Instance.supportEmail;
		// With product P and version 1.2 on the Google platform, the text before escaping is
		// 'Feedback: P |1.2 |Android'.
		string subject = MyEscapeURL("Feedback: " + ConsoliAds.Instance.productName + " |" + ConsoliAds.Instance.bundleVersion + " |" + Market);
		string body = MyEscapeURL("");
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
				isDialogShown = false;
				rateDialog.SetActive (false);

	}
	
	/// <summary>
	/// Only closes the dialog; the rating flag stays set, so the dialog shows again at the next
	/// menu start.
	/// </summary>
	public void rateLater()
	{
				GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
				isDialogShown = false;
				rateDialog.SetActive (false);

	}

	public void playBtn()
	{
		if (!isDialogShown) 
		{
			GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
			levelSelection.SetActive (true);
			this.gameObject.SetActive (false);
			ConsoliAds.Instance.LogScreen("play button");
			ConsoliAds.Instance.ShowAd(1);
		}
	}
	public void helpButton()
	{

		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
		if (!isDialogShown) 
		{
			// The same button toggles the help screen open and closed; it does nothing while the
			// exit or rate dialog is open.
			isDialogShown = true;
			helpScreen.SetActive (true);
		} else if (helpScreen.activeSelf) {
			isDialogShown = false;
			helpScreen.SetActive (false);				
		}
	}

	public void cancelHelp()
	{
		isDialogShown = false;
		helpScreen.SetActive (false);
	}
	void Update () 
	{	
		// The isDialogShown check keeps Escape from reopening the exit dialog or opening it over
		// help or rating.
		if(Input.GetKeyDown(KeyCode.Escape) && !isDialogShown)
		{			
			isDialogShown = true;
			//show exit dialog
			exitDialog.SetActive (true);
			GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
			iTween.PunchScale(exitDialog, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.4f));
		}
	}

	public void exitNo()
	{
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
		isDialogShown = false;
		//hide exit dialog
		exitDialog.SetActive (false);
	}

	/// <summary>
	/// Only plays the click sound and logs; no purchase is started here.
	/// </summary>
	private void removeAdsBtn()
	{
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
		ConsoliAds.Instance.LogScreen("removeAds Button Clicked");
		Debug.Log("remove ads button pressed");
	}

	public void exitYes()
	{
		Application.Quit();
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
				ConsoliAds.Instance.LogScreen("Exit Clicked");
	}
	public void restoreButtonPressed()
	{
		Debug.Log ("Re Store button pressed");
	}

	public void removeAdsButtonPressed()
	{
		ConsoliAds.Instance.LogScreen("Remove Ads Button Clicked");

		Debug.Log ("Remove Ads button pressed");
		// Loads by build index, so the target changes if scenes are reordered in the build
		// settings.
		Application.LoadLevel(6);
		GameObject.Find ("btnSound").GetComponent<AudioSource>().Play ();
	}
	public void moreGamesButtonPressed()
	{
		ConsoliAds.Instance.LogScreen("More Fun Button Clicked");
		// On the other market a fixed store search page opens; otherwise the more-apps address
		// from the ad manager is used.
		if(ConsoliAds.Instance.platform == Platform.Amazon)
		{
			Application.OpenURL("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Example%20Games&node=2350149011");
		}
		else
		{
			Application.OpenURL(ConsoliAds.Instance.gpMoreAppsURL);
		}
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
	}
}
