/*
 * xUnit tests that drive the game through a Host with text commands (click, key, wait, load,
 * touch, send), then check scene objects, singleton state, PlayerPrefs and what was printed to the
 * console. The constructor sends Console output into one StringWriter and builds a new Host. Run
 * returns only the text its own commands added, so each check sees just that slice. Parallel runs
 * are turned off because Console.SetOut and the static Instance singletons are shared by the whole
 * process.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

//each test plays a fresh run in the host's scenes, by its commands
public class GameTests
{
	/// <summary>
	/// collects everything printed since construction, including what the Host printed while
	/// starting up.
	/// </summary>
	StringWriter output = new StringWriter ();
	Host host;

	/// <summary>
	/// SetOut has to run before new Host, or the start-up ad line checked in the first test would
	/// go to the real console.
	/// </summary>
	public GameTests ()
	{
		System.Console.SetOut (output);
		host = new Host ();
	}

	//runs the commands and returns what they printed
	string Run (params string[] commands)
	{
		// the length before the commands marks where their output starts; commands that print
		// nothing make Run return "".
		int start = output.GetStringBuilder ().Length;
		foreach (var command in commands)
			host.Run (command);
		return output.ToString ().Substring (start);
	}

	static bool Shown (string name)
	{
		// true when Find returns an object with that name; the tests read hidden or removed
		// objects as not shown.
		return GameObject.Find (name) != null;
	}

	/// <summary>
	/// Split on part gives one more piece than there are matches, so "a X b X" split on "X" gives
	/// three pieces and a count of 2.
	/// </summary>
	static int Count (string text, string part)
	{
		return text.Split (part).Length - 1;
	}

	//a level, with levels up to it unlocked as a player who got there would have them
	string StartLevel (int level)
	{
		// setting LevelUnlock before Play enables the button, so StartLevel(3) sets 3 and then
		// clicks Level3.
		Preferences.Instance.LevelUnlock = level;
		return Run ("click Play", "click Level" + level);
	}

	[Fact]
	public void MenuOpensAndShowsTheRateDialogFromTheSecondStart ()
	{
		// this ad line is printed while the Host starts, before any Run, so the whole output is
		// searched.
		Assert.Contains ("Ad: shown for scene 0", output.ToString ());
		Assert.False (Shown ("LevelSelection") || Shown ("ExitDialog") || Shown ("HelpScreen") || Shown ("RatingDialog"));
		// neither the first menu start nor the first 0.125 s of a reload shows the rating dialog;
		// the reload shows it after that delay.
		Run ("wait 1");
		Assert.False (Shown ("RatingDialog"));
		Run ("load 0");
		Assert.False (Shown ("RatingDialog"));
		Run ("wait 0.125");
		Assert.True (Shown ("RatingDialog"));
	}

	[Fact]
	public void FirstLaunchSeedsDefaultsOnce ()
	{
		// the first launch seeds trackcounter to 1, and a reload keeps the 3 written here.
		Assert.Equal (1, PlayerPrefs.GetInt ("trackcounter"));
		PlayerPrefs.SetInt ("trackcounter", 3);
		Run ("load 0");
		Assert.Equal (3, PlayerPrefs.GetInt ("trackcounter"));
	}

	[Fact]
	public void PlayOpensTheLevelPanelUnlessADialogIsOpen ()
	{
		// while help is open, Play opens nothing and Escape brings up no exit dialog.
		Run ("click Help", "click Play", "key Escape");
		Assert.False (Shown ("LevelSelection") || Shown ("ExitDialog"));
		var printed = Run ("click Help", "click Play");
		Assert.True (Shown ("LevelSelection"));
		Assert.False (Shown ("MainMenu"));
		// the level panel reports its ad as scene 1.
		Assert.Contains ("Ad: shown for scene 1", printed);
	}

	[Fact]
	public void ExitDialogPunchesClosesAndQuits ()
	{
		Run ("key Escape");
		// the iTween component shows the exit dialog is animated when it opens.
		Assert.NotNull (GameObject.Find ("ExitDialog").GetComponent<iTween> ());
		Run ("click ExitNo");
		Assert.False (Shown ("ExitDialog"));
		Assert.Contains ("Application.Quit", Run ("key Escape", "click ExitYes"));
		// ExitYes both prints the quit call and sets Engine.quit.
		Assert.True (Engine.quit);
	}

	[Fact]
	public void RateDialogOpensTheStoreOrTheFeedbackMail ()
	{
		Assert.Contains ("OpenURL: https://play.google.com/store/apps/details?id=com.example.planerings", Run ("click RateUs"));
		// each reload plus 0.125 s brings the rating dialog back, so every button can be tried on
		// a fresh copy.
		Run ("load 0", "wait 0.125");
		Run ("click Later");
		Assert.False (Shown ("RatingDialog"));
		Run ("load 0", "wait 0.125");
		// No opens a mail link whose subject is URL-escaped.
		Assert.Contains ("OpenURL: mailto:support@games.example?subject=Feedback%3a%20Plane%20Rings%20%7c1.0%20%7cAndroid&body=", Run ("click No"));
		Assert.False (Shown ("RatingDialog"));
		// with the other platform, Rate prints an empty OpenURL; \r is stripped so the check holds
		// on either line ending.
		ConsoliAds.Instance.platform = Platform.Amazon;
		Run ("load 0", "wait 0.125");
		Assert.Contains ("OpenURL: \n", Run ("click Rate").Replace ("\r", ""));
		Assert.False (Shown ("RatingDialog"));
	}

	[Fact]
	public void MoreGamesRemoveAdsAndRestore ()
	{
		Assert.Contains ("OpenURL: https://play.google.com/store/apps/developer?id=Example+Games", Run ("click MoreGames"));
		Assert.Contains ("Re Store button pressed", Run ("click Restore"));
		// the platform value picks which page MoreGames opens.
		ConsoliAds.Instance.platform = Platform.Amazon;
		Assert.Contains ("OpenURL: http://www.amazon.com/", Run ("click MoreGames"));
		// RemoveAds loads its own scene rather than opening a URL.
		Assert.Contains ("Scene loaded: RemoveAds", Run ("click RemoveAds"));
	}

	[Fact]
	public void LevelSelectionOpensOnlyUnlockedLevels ()
	{
		Run ("click Play");
		// an unlocked level has a fully transparent lock, and a locked one has a disabled button
		// showing the lock sprite.
		Assert.Equal (0, GameObject.Find ("Level1").transform.FindChild ("Lock").GetComponent<Image> ().color.a);
		Assert.False (GameObject.Find ("Level2").GetComponent<Button> ().enabled);
		Assert.Equal ("lock", GameObject.Find ("Level2").transform.FindChild ("Lock").GetComponent<Image> ().sprite.name);
		// clicking the disabled Level2 loads nothing, so Back still returns to MainMenu.
		Run ("click Level2");
		Run ("click Back");
		Assert.True (Shown ("MainMenu"));
		var printed = Run ("click Play", "click Level1");
		Assert.Contains ("Scene loaded: GamePlay", printed);
		// picking a level copies its number into Preferences and GameManager; level 1 gives mode
		// 1, and level 3 further down gives mode 2.
		Assert.Equal (1, Preferences.Instance.Level);
		Assert.Equal (1, GameManager.Instance.currentLevel);
		Assert.Equal (1, GameManager.Instance.selectedMode);
	}

	[Fact]
	public void LevelStartsPausedWithOnlyItsObjects ()
	{
		// a level opens paused behind its help dialog, with only its own level object active and
		// the banner hidden.
		var printed = StartLevel (3);
		Assert.True (Shown ("Level3") && Shown ("HelpDialog"));
		Assert.False (Shown ("Level1") || Shown ("HelpScreen") || Shown ("Minimap"));
		Assert.True (GameManager.Instance.isPause);
		Assert.Contains ("Ad: banner hidden", printed);
		Assert.Equal (2, GameManager.Instance.selectedMode);
		Run ("click CancelHelp", "wait 1");
		Assert.Equal ("On GamePlay", ConsoliAds.Instance.screenName);
		// coming back to level 1 shows the help screen, and clicking it closes it.
		Run ("load 0", "click Play", "click Level1");
		Assert.True (Shown ("HelpScreen"));
		Run ("click HelpScreen");
		Assert.False (Shown ("HelpScreen"));
	}

	[Fact]
	public void PauseInfoAndHelpInPlay ()
	{
		StartLevel (1);
		Run ("click CancelHelp");
		// the engine sound and minimap run only while the game runs; Pause stops both and shows
		// the scene 2 ad.
		Assert.True (GameObject.Find ("gameplay_plane_engineidle").GetComponent<AudioSource> ().isPlaying && Shown ("Minimap"));
		Assert.False (GameManager.Instance.isPause);
		Assert.Contains ("Ad: shown for scene 2", Run ("click Pause"));
		Assert.True (Shown ("PauseDialog") && GameManager.Instance.isPause);
		Assert.False (GameObject.Find ("gameplay_plane_engineidle").GetComponent<AudioSource> ().isPlaying || Shown ("Minimap"));
		// Info replaces the pause dialog and keeps the game paused.
		Run ("click Resume", "click Info");
		Assert.True (Shown ("InfoDialog") && !Shown ("PauseDialog") && GameManager.Instance.isPause);
		Run ("click CancelInfo", "click Help");
		Assert.True (Shown ("HelpDialog") && !Shown ("InfoDialog"));
	}

	[Fact]
	public void RingCountsOnceAndGoes ()
	{
		StartLevel (1);
		Run ("touch Ring1");
		// a touched ring keeps no marker under it.
		Assert.False (Shown ("RingMarker") && GameObject.Find ("RingMarker").transform.parent.name == "Ring1");
		// a second touch does not count again; the ring is still there 0.375 s after the touches
		// and is gone by 0.4375 s.
		Run ("touch Ring1", "wait 0.375");
		Assert.True (Shown ("Ring1"));
		Assert.Equal (1, GameManager.Instance.ringsCount);
		Run ("wait 0.0625");
		Assert.False (Shown ("Ring1"));
	}

	[Fact]
	public void MenuHelpOpensAndCloses ()
	{
		Run ("click Help");
		Assert.True (Shown ("HelpScreen"));
		Run ("click CloseHelp", "click Play");
		Assert.False (Shown ("HelpScreen"));
		Assert.True (Shown ("LevelSelection"));
	}

	[Fact]
	public void TimerCountsDownOnlyWhileTheGameRuns ()
	{
		StartLevel (2);
		// the timer text stays empty while the help dialog pauses the level.
		Run ("wait 2");
		var text = GameObject.Find ("TimerText").GetComponent<Text> ();
		Assert.Equal ("", text.text);
		Run ("click CancelHelp");
		// level 2 starts at 05:30, that is 330 seconds.
		Assert.Equal ("05:30", text.text);
		// one running second gives 05:29, and three paused seconds leave it there.
		Run ("wait 1", "click Pause", "wait 3");
		Assert.Equal ("05:29", text.text);
		// after two more running seconds, AddTime brings the display back to 05:30.
		Run ("click Resume", "wait 1", "send Timer AddTime", "wait 1");
		Assert.Equal ("05:30", text.text);
		Run ("load 0");
		StartLevel (1);
		Run ("click CancelHelp");
		// level 1 has no timer, so its background is hidden.
		Assert.False (Shown ("TimeBg"));
	}

	[Fact]
	public void GameOverShowsOnceThreeSecondsAfterTimeRunsOut ()
	{
		StartLevel (2);
		// 330 s empties the level 2 timer, but the game over dialog only appears within the next
		// 3.5 s, with one scene 3 ad and the fail sound.
		Run ("click CancelHelp", "wait 330");
		Assert.True (GameManager.Instance.isGameOver);
		Assert.False (Shown ("GameOverDialog"));
		var printed = Run ("wait 3.5");
		Assert.True (Shown ("GameOverDialog") && !Shown ("Minimap"));
		Assert.True (GameObject.Find ("gameplay_level_fail").GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (1, Count (printed, "Ad: shown for scene 3"));
	}

	[Fact]
	public void LandingCompletesTheLevelAndUnlocksTheNext ()
	{
		StartLevel (2);
		// touching Road lands the plane; completing level 2 sets LevelUnlock to 3.
		Run ("click CancelHelp", "touch Ring1");
		var printed = Run ("touch Road", "wait 1");
		Assert.True (GameManager.Instance.isGameCompleted);
		Assert.True (Shown ("LevelCompleteDialog") && Shown ("NextLevel") && !Shown ("Minimap"));
		Assert.True (GameObject.Find ("gameplay_level_complete").GetComponent<AudioSource> ().isPlaying);
		Assert.False (GameObject.Find ("gameplay_plane_engineidle").GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (1, Count (printed, "Ad: shown for scene 4"));
		Assert.Equal ("On Level Complete", ConsoliAds.Instance.screenName);
		Assert.Equal (3, Preferences.Instance.LevelUnlock);
		// NextLevel reloads GamePlay at level 3 with the completed flag and ring count reset.
		Assert.Contains ("Scene loaded: GamePlay", Run ("click NextLevel"));
		Assert.Equal (3, GameManager.Instance.currentLevel);
		Assert.True (Shown ("Level3") && !GameManager.Instance.isGameCompleted && GameManager.Instance.ringsCount == 0);
		// the unlock persists, so the level panel now enables Level3.
		Run ("click Pause", "click MainMenu", "click Play");
		Assert.True (GameObject.Find ("Level3").GetComponent<Button> ().enabled);
	}

	[Fact]
	public void LastLevelHidesNextLevel ()
	{
		// completing level 6 still raises LevelUnlock to 7 but hides NextLevel.
		StartLevel (6);
		Run ("click CancelHelp", "touch Road");
		Assert.True (Shown ("LevelCompleteDialog"));
		Assert.False (Shown ("NextLevel"));
		Assert.Equal (7, Preferences.Instance.LevelUnlock);
	}

	[Fact]
	public void RestartAndMainMenuResetTheRound ()
	{
		StartLevel (2);
		Run ("click CancelHelp", "touch Ring1", "click Pause");
		// both Restart and MainMenu from pause load a scene and zero the ring count.
		Assert.Contains ("Scene loaded: GamePlay", Run ("click Restart"));
		Assert.Equal (0, GameManager.Instance.ringsCount);
		Assert.True (Shown ("Level2"));
		Run ("click CancelHelp", "touch Ring1", "click Pause");
		Assert.Contains ("Scene loaded: MainMenu", Run ("click MainMenu"));
		Assert.Equal (0, GameManager.Instance.ringsCount);
	}

	[Fact]
	public void TutorialShowsOneHintAtATime ()
	{
		StartLevel (1);
		// all hint triggers start disabled; after 2 s only the first is enabled, and its popup
		// sits under it at x -80.
		Assert.All (new[] { 1, 2, 3 }, i => Assert.False (GameObject.Find ("HintButton" + i).GetComponent<EventTrigger> ().enabled));
		Run ("wait 2");
		Assert.True (GameObject.Find ("HintButton1").GetComponent<EventTrigger> ().enabled);
		var popup = GameObject.Find ("HintPopup1").transform;
		Assert.Equal ("HintButton1", popup.parent.name);
		Assert.Equal (-80, popup.localPosition.x);
		Run ("click HintButton1");
		Assert.False (Shown ("HintPopup1"));
		Run ("wait 2");
		Assert.True (Shown ("HintPopup2") && GameObject.Find ("HintButton2").GetComponent<EventTrigger> ().enabled);
		// once the second hint is active, clicking the first button leaves the second popup open.
		Run ("click HintButton1");
		Assert.True (Shown ("HintPopup2"));
	}

	[Fact]
	public void TrackSelectionUnlocksTracksAndLoadsThem ()
	{
		// the track scene reports its ad as scene 1; only Track1 is unlocked, and its lock child
		// is inactive.
		var printed = Run ("load 1", "wait 0.3");
		Assert.Contains ("Ad: shown for scene 1", printed);
		Assert.True (GameObject.Find ("Track1").GetComponent<Button> ().enabled);
		Assert.False (GameObject.Find ("Track1").transform.FindChild ("Lock").gameObject.activeSelf);
		Assert.False (GameObject.Find ("Track2").GetComponent<Button> ().enabled);
		// the background starts scaled above 1 and shrinks below 1.05 within about 0.9 s.
		Assert.True (GameObject.Find ("Background").transform.localScale.x > 1);
		Run ("wait 0.6");
		Assert.True (GameObject.Find ("Background").transform.localScale.x < 1.05f);
		Assert.Contains ("Scene loaded: MainMenu", Run ("key Escape"));
		Assert.Contains ("Scene loaded: MainMenu", Run ("load 1", "click Back"));
		// choosing Track1 sets currentLevel back to 1 even when another level was current.
		GameManager.Instance.currentLevel = 3;
		Assert.Contains ("Scene loaded: GamePlay", Run ("load 1", "click Track1"));
		Assert.Equal (1, GameManager.Instance.currentLevel);
	}

	[Fact]
	public void StoreReadsTheGoodsAndAPurchaseOfTheFirstRemovesAdsOnce ()
	{
		//19: remove_ads ids become lifetime goods, any other a single-use good
		var printed = Run ("load 6");
		// loading the store prints each good with its type.
		Assert.Contains ("Store: LifetimeVG com.example.planerings.remove_ads", printed);
		Assert.Contains ("Store: SingleUseVG com.example.planerings.donate", printed);
		var noAds = new LifetimeVG ("No Ads", "", "com.example.planerings.remove_ads", null);
		// buying the donate good leaves the ad flag unset; buying remove_ads twice sets it but
		// hides the banner only once across the whole output.
		StoreEvents.OnMarketPurchase (new SingleUseVG ("Donate", "", "com.example.planerings.donate", null), "", new Dictionary<string, string> ());
		Assert.False (PlayerPrefsX.GetBool ("sms_unlock_remove_ads"));
		StoreEvents.OnMarketPurchase (noAds, "", new Dictionary<string, string> ());
		StoreEvents.OnMarketPurchase (noAds, "", new Dictionary<string, string> ());
		Assert.True (PlayerPrefsX.GetBool ("sms_unlock_remove_ads"));
		Assert.Equal (1, Count (output.ToString (), "Ad: banner hidden"));
	}

	[Fact]
	public void RatingDialogPulsesRatesAndGoes ()
	{
		// 0.1 s after the dialog appears, the Rate button's scale is no longer 1, so it is
		// pulsing.
		Run ("load 0", "wait 0.125", "wait 0.1");
		Assert.NotEqual (1, GameObject.Find ("Rate").transform.localScale.x);
		// rateUs opens the store page, moves the dialog to x -6 within 0.5 s and saves the rated
		// flag and a date.
		Assert.Contains ("OpenURL: https://play.google.com/store/apps/details?id=com.example.app", Run ("send RatingDialog rateUs", "wait 0.5"));
		Assert.Equal (-6, GameObject.Find ("RatingDialog").transform.position.x);
		Assert.True (PlayerPrefsX.GetBool ("RatingDialogs"));
		Assert.NotEqual ("", PlayerPrefs.GetString ("RatingDate"));
		Assert.Contains ("OpenURL: mailto:feedback@games.example?subject=Feeback%3a%20", Run ("send RatingDialog SendEmail"));
		Run ("send RatingDialog destroyDialog");
		Assert.False (Shown ("RatingDialog"));
	}

	[Fact]
	public void DecorationsSpinAndPulseForEver ()
	{
		Run ("wait 0.1");
		// 0.1 s into the menu, the Play button has grown to between 1.01 and 1.1.
		Assert.InRange (GameObject.Find ("Play").transform.localScale.x, 1.01f, 1.1f);
		StartLevel (1);
		Run ("wait 1");
		// the ring's yaw reads 180 at both 1 s and 5 s into the level.
		Assert.Equal (180, GameObject.Find ("Ring1").transform.localEulerAngles.y);
		Run ("wait 4");
		Assert.Equal (180, GameObject.Find ("Ring1").transform.localEulerAngles.y);
	}
}
