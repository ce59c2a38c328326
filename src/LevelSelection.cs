using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelSelection : MonoBehaviour 
{
	public GameObject mainMenu;
	public Sprite lockSprite;
	private AudioSource thisaudio;
	public List<Button> selectionButtons = new List<Button>();

	// Use this for initialization
	void Start () 
	{
		thisaudio = this.gameObject.GetComponent<AudioSource>();
		// unlock a lock pictures
		for (int i =0; i<selectionButtons.Count; i++) {
			if (i < Preferences.Instance.LevelUnlock) {
				selectionButtons[i].enabled=true;
				selectionButtons[i].gameObject.transform.FindChild("Lock").GetComponent<Image>().color = new Color(1,1,1,0);
			} else {
				selectionButtons[i].enabled=false;
				selectionButtons[i].gameObject.transform.FindChild("Lock").GetComponent<Image>().sprite  = lockSprite;
				selectionButtons[i].gameObject.transform.FindChild("Lock").GetComponent<Image>().enabled  = true;
			}
		}
	}

	void LateUpdate () 
	{
	}
	// common method for levels
	private void LevelsCommon (int LevelNumber)// Level Current LVL = Selected LVL
	{
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
		Preferences.Instance.Level = LevelNumber;
		GameManager.Instance.currentLevel = LevelNumber;
		LevelSelection.StartDialog();
		Application.LoadLevel ("GamePlay");
	}
	//selection of levels
	public void Level1(){
		GameManager.Instance.selectedMode = 1;
		LevelsCommon (1);
	}
	public void Level2(){
		GameManager.Instance.selectedMode = 2;
		LevelsCommon (2);

	}
	public void Level3(){
		GameManager.Instance.selectedMode = 2;
		LevelsCommon (3);

	}

	public void Level4(){
		GameManager.Instance.selectedMode = 2;
		LevelsCommon (4);
		
	}

	public void Level5(){
		GameManager.Instance.selectedMode = 2;
		LevelsCommon (5);
		
	}

	public void Level6(){
		GameManager.Instance.selectedMode = 2;
		LevelsCommon (6);
		
	}

	public void Level7(){
		GameManager.Instance.selectedMode = 2;
		LevelsCommon (7);
		
	}

	public void Level8(){
		LevelsCommon (8);
	}

	public void Level9(){
		LevelsCommon (9);
	}

	public void Level10(){
		LevelsCommon (10);
	}

	//back btn
	public void backButtn(){
		GameObject.Find ("mainmenu_play_button").GetComponent<AudioSource>().Play ();
		mainMenu.SetActive (true);
		this.gameObject.SetActive (false);
	}

	public static void StartDialog ()
	{
		#if UNITY_ANDROID
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.InversedLarge);
		Handheld.StartActivityIndicator ();
		#endif
	}	
}
