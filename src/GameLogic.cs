using UnityEngine;
using System.Collections;

public class GameLogic : MonoBehaviour
{
	//paused dialog
	public GameObject pauseDialog;
	//level complete dialog
	public GameObject levelCompleteDialog;
	//game over dialog
	public GameObject gameOverDialog;
	//minimap panel
	public GameObject minimap;
	//help dialog
	public GameObject helpDialog;
	//info dialog
	public GameObject infoDialog;
	//help screen on level 1
	public GameObject helpScreen;
	//level 1 object
	public GameObject level1Obj;
	//level 2 object
	public GameObject level2Obj;
	//level 3 object
	public GameObject level3Obj;
	//level 4 object
	public GameObject level4Obj;
	//level 5 object
	public GameObject level5Obj;
	//level 6 object
	public GameObject level6Obj;
	//for playing sound single time
	bool playSound = true;

	// Use this for initialization
	void Start ()
	{
		//setting active and inactive for dialogs
		pauseDialog.SetActive (false);
		// All dialogs start hidden; only the object for the current level is switched on, so a
		// level outside 1 to 6 shows no level objects.
		levelCompleteDialog.SetActive (false);
		gameOverDialog.SetActive (false);
		minimap.SetActive (true);
		//level one objects
		if (GameManager.Instance.currentLevel == 1) {
			level1Obj.SetActive (true);
			helpScreen.SetActive(true);
		}
		//level two objects
		if (GameManager.Instance.currentLevel == 2) {
			level2Obj.SetActive (true);
		}
		//level three objects
		if (GameManager.Instance.currentLevel == 3) {
			level3Obj.SetActive (true);
		}
		//level four objects
		if (GameManager.Instance.currentLevel == 4) {
			level4Obj.SetActive (true);
		}
		//level five objects
		if (GameManager.Instance.currentLevel == 5) {
			level5Obj.SetActive (true);
		}
		//level six objects
		if (GameManager.Instance.currentLevel == 6) {
			level6Obj.SetActive (true);
		}

		// Opening help at start also sets the pause flag and stops the engine sound, so every
		// level begins paused until help is closed.
		HelpBtn ();
		ConsoliAds.Instance.LogScreen("On GamePlay");

		// The banner is hidden during play whenever the banner flag is set.
		if(ConsoliAds.Instance.admobBanner){
			ConsoliAds.Instance.HideBanner();}
	}

	// Update is called once per frame
	void Update ()
	{
		//if game is over and NOT completed
		if(GameManager.Instance.isGameOver==true && GameManager.Instance.isGameCompleted==false){
			//method to display game over dialog
			StartCoroutine(showGameOver());
		}

		//if game is completed and NOT game over
		if(GameManager.Instance.isGameCompleted==true && GameManager.Instance.isGameOver==false){
			//level complete dialog
			levelCompleteDialog.SetActive(true);
			// This block runs every frame while the level is complete; the playSound flag limits
			// the music, the button hiding, the ad and its log to the first frame.
			minimap.SetActive(false);
			GameObject.Find ("gameplay_plane_engineidle").GetComponent<AudioSource> ().Stop ();
			//check for single time first
			if(playSound){
				//level complete music
				GameObject.Find ("gameplay_level_complete").GetComponent<AudioSource> ().Play ();
				playSound = false;
				//if current level is the last one, hide the next level button
				if(GameManager.Instance.currentLevel>=6)
				{
					// Find only returns active objects, so this relies on the next level button
					// still being active on the first completed frame.
					GameObject.Find("NextLevel").SetActive(false);
				}

				//unlock the next level
				Preferences.Instance.LevelUnlock = System.Math.Max (Preferences.Instance.LevelUnlock, GameManager.Instance.currentLevel + 1);

				//show ad on level complete
				ConsoliAds.Instance.ShowAd(4);
				ConsoliAds.Instance.LogScreen("On Level Complete");



				if (ConsoliAds.Instance.admobBanner) {
					ConsoliAds.Instance.HideBanner ();
				}



			}
		}
	}

	public void hideHelpImage(){
		helpScreen.SetActive(false);
	}

	//show game over dialog with delay
	IEnumerator showGameOver()
	{	//delay
		// Update starts a new copy of this coroutine every frame while the game is over, so many
		// run at once; playSound keeps the fail music and ad to the first one to finish its wait.
		yield return new WaitForSeconds(3f);
		//plane engine off
		GameObject.Find ("gameplay_plane_engineidle").GetComponent<AudioSource> ().Stop ();
		//level fail music
		if(playSound){
		GameObject.Find ("gameplay_level_fail").GetComponent<AudioSource> ().Play ();
		playSound = false;
		
		
		
		//show ad on level fail
		ConsoliAds.Instance.ShowAd(3);
		ConsoliAds.Instance.LogScreen("On Level Failed");
		}
		//hide minimap
		minimap.SetActive (false);
		//game over dialog
		gameOverDialog.SetActive(true);

	}


	//pause btn clicked
	public void PauseBtn(){
		//GamePaused
		GameManager.Instance.isPause = true;
		//show pause dialog
		pauseDialog.SetActive (true);
		//hide minimap
		minimap.SetActive (false);
		//pause button sound
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
		//plane engine off
		GameObject.Find ("gameplay_plane_engineidle").GetComponent<AudioSource> ().Stop ();

		// The number passed to ShowAd picks the ad placement; the pause screen uses 2, level fail
		// 3 and level complete 4.
		ConsoliAds.Instance.ShowAd(2);
	}

	//info btn clicked
	public void InfoBtn(){
		//GamePaused
		GameManager.Instance.isPause = true;
		//show info dialog
		infoDialog.SetActive (true);
		//hide minimap
		minimap.SetActive (false);
		//pause button sound
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
		//plane engine off
		GameObject.Find ("gameplay_plane_engineidle").GetComponent<AudioSource> ().Stop ();
	}
	//cancel button of info dialog
	public void CancelInfoBtn(){
		//GameResume
		GameManager.Instance.isPause = false;
		//hide info dialog
		infoDialog.SetActive (false);
		//show minimap
		minimap.SetActive (true);
		//pause button sound
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
		//plane engine on
		GameObject.Find ("gameplay_plane_engineidle").GetComponent<AudioSource> ().Play ();
	}



	//Help btn clicked
	public void HelpBtn(){
		//GamePaused
		GameManager.Instance.isPause = true;
		//show help dialog
		helpDialog.SetActive (true);
		//hide minimap
		minimap.SetActive (false);
		//plane engine off
		GameObject.Find ("gameplay_plane_engineidle").GetComponent<AudioSource> ().Stop ();
	}
	public void CancelHelpBtn(){
		//GameResume
		GameManager.Instance.isPause = false;
		//hide help dialog
		helpDialog.SetActive (false);
		//show minimap
		minimap.SetActive (true);
		//pause button sound
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
		//plane engine on
		GameObject.Find ("gameplay_plane_engineidle").GetComponent<AudioSource> ().Play ();
	}


	//resume btn clicked
	public void ResumeBtn(){
		//GameResume
		GameManager.Instance.isPause = false;
		//hide pause dialog
		pauseDialog.SetActive (false);
		//show minimap
		minimap.SetActive (true);
		//pause button sound
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
		//plane engine on
		GameObject.Find ("gameplay_plane_engineidle").GetComponent<AudioSource> ().Play ();
	}

	//mainmenu btn clicked
	public void MainMenuBtn(){
		//reset values
		GameManager.Instance.resetValues ();
		//play sound
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
		//go to mainmenu
		Application.LoadLevel ("MainMenu");
	}
	
	//next level btn pressed
	public void NextLevelBtn(){
		//reset values
		GameManager.Instance.resetValues ();
		// The level only advances while it does not exceed the unlocked count, then the same scene
		// reloads and reads currentLevel again.
		if (GameManager.Instance.currentLevel <= Preferences.Instance.LevelUnlock ) {
			GameManager.Instance.currentLevel++;
		}
		//sound play
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
		//next level launched
		Application.LoadLevel(Application.loadedLevel);
	}

	//Restart btn clicked
	public void RestartBtn(){
		// The minimap is reshown here although the reload below rebuilds the scene anyway.
		minimap.SetActive (true);
		//reset values
		GameManager.Instance.resetValues ();
		//sound play
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
		//reload the level
		Application.LoadLevel (Application.loadedLevel);
	}
}
