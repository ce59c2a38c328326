/*
 * Runs the track selection screen: it unlocks buttons up to the stored track counter, shows an ad
 * and pulses the background between normal and 105% scale. Picking a track stores its number as
 * the current level and loads scene 2.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SelectionScript : MonoBehaviour
{

	public List <Button> selectionButtons = new List<Button> ();
	// Use this for initialization
	void Start ()
	{ 
		// With a track counter of 2, buttons 0 and 1 are enabled with their lock hidden; the rest
		// stay disabled.
		for (int i = 0; i < selectionButtons.Count; i++) {
			if (i < PlayerPrefs.GetInt ("trackcounter", 0)) {
				selectionButtons [i].enabled = true;
				selectionButtons [i].gameObject.transform.FindChild ("Lock").gameObject.SetActive (false);
			} else {
				selectionButtons [i].enabled = false;
			} 
		}
		ConsoliAds.Instance.ShowAd(1);
		//Animating Background
		titleAnim1 ();
	}
	

	void titleAnim1()
	{
		// titleAnim1 and titleAnim2 start each other on completion, so the pulse repeats while
		// this object exists.
		iTween.ScaleTo(GameObject.Find("Background"), iTween.Hash("x", 1.05, "y", 1.05, "time", 0.6f, "oncomplete", "titleAnim2", "oncompletetarget", transform.gameObject));
	}

	void titleAnim2()
	{
		iTween.ScaleTo(GameObject.Find("Background"), iTween.Hash("x", 1, "y", 1, "time", 0.6f, "oncomplete", "titleAnim1", "oncompletetarget", transform.gameObject));
	}
	// Update is called once per frame
	void Update ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				Application.LoadLevel (0);
			}
		}
	}
	//Track Selection
	public void TrackBtnUp (int trackNum)
	{
		Debug.Log ("Track Number " + trackNum);
		GameManager.Instance.currentLevel = trackNum;
		Application.LoadLevel (2);
	}

	public void BackButton ()
	{
		Application.LoadLevel (0);
	}
}
