using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
	//Atribbutes 
	public int mins;
	/// <summary>
	/// Level 1 is untimed; levels 2 to 6 set fixed times, e.g. level 2 starts at 5:30.
	/// </summary>
	public int seconds;
	private float lastUpdate;
	//Timer Bg
	public GameObject timeBg;
	//Text
	public Text timerText;
	private bool timeOut;
	public bool timePause;
	// to shcedule method 1 sec
	string tempSec;

	// Use this for initialization
	void Start ()
	{
		if (GameManager.Instance.currentLevel == 1) {
			timerText.text = "";
			timeBg.SetActive(false);
			timePause= true;
		} else {
			timePause = false;
		}
		if (GameManager.Instance.currentLevel == 2) {
			mins = 5;
			seconds = 30;
		}
		if (GameManager.Instance.currentLevel == 3) {
			mins = 5;
			seconds = 59;
		}
		if (GameManager.Instance.currentLevel == 4) {
			mins = 6;
			seconds = 59;
		}
		if (GameManager.Instance.currentLevel == 5) {
			mins = 7;
			seconds = 59;
		}
		if (GameManager.Instance.currentLevel == 6) {
			mins = 9;
			seconds = 59;
		}
		timeOut = false;
	}

	// Update is called once per frame
	void Update ()
	{
		// The clock stands still while the game is paused, as under the pause, info and help dialogs.
		if (!timeOut && !timePause && !GameManager.Instance.isPause) {
			TimeF ();
		}
	}

	/// <summary>
	/// Sets the seconds to 30 and restarts the countdown if it had run out; minutes are left as
	/// they are.
	/// </summary>
	public void AddTime ()
	{
		//set the seconds to 30
		seconds = 30;
		timeOut = false;
	}

	public void TimeF ()
	{
		// Below zero seconds a minute is borrowed, so the tick after 3:00 shows 2:59.
		if (seconds < 0) {
			//when time is below 0 sec refresh the second to 59 and minus 1 from mins
			seconds = 59;
			if (mins > 0) {
				mins--;
			}
			
			if (seconds < 10) {
				tempSec = "0" + seconds;
			} else {
				tempSec = "" + seconds;
			}
			
		} else {
			if (seconds < 10) {
				tempSec = "0" + seconds;
			} else {
				tempSec = "" + seconds;
			}
		}
		
		
		
		//for reducing 1 sec time
		if ((Time.time - lastUpdate) >= 1) {
			lastUpdate = Time.time;
			seconds--;
			// Time runs out on the tick that shows 0:00, which ends the game.
			if (mins == 0 && seconds < 0) {
				seconds = 0;
				timeOut = true;
				//game over
				GameManager.Instance.isGameOver = true;
			}
			
			// The display uses the seconds text from before this tick, and a single leading zero
			// on minutes, so 10 minutes would show as "010".
			timerText.text = "0"+mins+":"+tempSec;
		}
	}
} 
