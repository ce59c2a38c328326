// Stand-in for the ConsoliAds ad SDK: prints the ads the player would see. Its settings are set by
// the host at start, as the SDK's settings object would hold them.
using UnityEngine;

public enum Platform { Google, Amazon }

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ConsoliAds ();
	public Platform platform;
	public bool admobBanner;
	public string bundleIdentifier, supportEmail, productName, bundleVersion, gpMoreAppsURL;
	//the last screen named for analytics
	public string screenName;

	public void ShowAd (int sceneIndex)
	{
		Debug.Log ("Ad: shown for scene " + sceneIndex);
	}

	public void HideBanner ()
	{
		Debug.Log ("Ad: banner hidden");
	}

	public void LogScreen (string name)
	{
		screenName = name;
	}
}
