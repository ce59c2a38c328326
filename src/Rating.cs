/*
 * Runs a rating dialog found by the name RatingDialog: on start the Rate object pulses in width in
 * a loop, and each button slides this object to x = -6 over half a second while opening either a
 * feedback mail or the store page.
 */
using UnityEngine;

public class Rating : MonoBehaviour
{
	private GameObject rateUsDialog;
	// Use this for initialization
	void Start ()
	{
		rateUsDialog = GameObject.Find("RatingDialog");
		iTween.ScaleTo(GameObject.Find("Rate"), iTween.Hash("x", 0.98, "loopType", iTween.LoopType.pingPong, "speed", 0.1f, "easeType", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SendEmail()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(-6, gameObject.transform.position.y, 0), "easeType", iTween.EaseType.linear, "time", 0.5f, "oncompletetarget", transform.gameObject));
		string email = "feedback@games.example";
		string subject = MyEscapeURL("Feeback: Crazy Knee Surgery | v1.0.9 | Android");
		string body = MyEscapeURL("");
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}
	
	
	string MyEscapeURL (string url)
		
	{
		
		return WWW.EscapeURL(url).Replace("+","%20");
		
	}

	public void rateUs()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(-6, gameObject.transform.position.y, 0), "easeType", iTween.EaseType.linear, "time", 0.5f, "oncompletetarget", transform.gameObject));
		// Saves that a rating was given and when, as the local time in text form, before leaving
		// for the store.
		PlayerPrefsX.SetBool("RatingDialogs", true);  
		PlayerPrefs.SetString("RatingDate", System.DateTime.Now.ToString());
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.app");
		
	}
	
	public void destroyDialog()
	{
		Destroy(GameObject.Find("RatingDialog"));
	}
}
