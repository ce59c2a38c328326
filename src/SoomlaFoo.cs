/*
 * Sets up in-app purchases: on start it initializes the store with a catalogue built from
 * purchaseIDs and subscribes its handlers to store events. Most handlers only log and append to
 * eventLog; a market purchase of the first ID removes ads.
 */
using UnityEngine;

#region Soomla
using Soomla;
using Soomla.Store;
using System.Collections.Generic;
#endregion


public class SoomlaFoo : MonoBehaviour {
	
	
	/// <summary>
	/// Filled in the editor; the first entry is taken as the ad removal item in OnMarketPurchase,
	/// so the array needs at least one entry.
	/// </summary>
	public string[] purchaseIDs;//array of purchase ids
	string eventLog = "<nothing>";
	
	
	
	//---------------for soomla purchases-------------
	void Start() {
		Debug.Log ("Initialize Soomla Foo Purchase Items No-"+purchaseIDs.Length);
		//initializing soomlastore for purchase
		SoomlaStore.Initialize(new Soomla.SoomlaTest(purchaseIDs));

		StoreEvents.OnMarketPurchaseStarted += OnMarketPurchaseStarted;
		StoreEvents.OnMarketPurchase += OnMarketPurchase;
		StoreEvents.OnItemPurchaseStarted += OnItemPurchaseStarted;
		StoreEvents.OnItemPurchased += OnItemPurchased;
		StoreEvents.OnUnexpectedErrorInStore += OnUnexpectedErrorInStore;
	}
	
	
	
	public void OnMarketPurchaseStarted(PurchasableVirtualItem pvi) {
		Debug.Log("OnMarketPurchaseStarted: " + pvi.ItemId);
		eventLog += "OnMarketPurchaseStarted: " + pvi.ItemId;
	}
	
	public void OnItemPurchaseStarted(PurchasableVirtualItem pvi) {
		Debug.Log("OnItemPurchaseStarted: " + pvi.ItemId);
		eventLog += "OnItemPurchaseStarted: " + pvi.ItemId;
	}
	
	public void OnMarketPurchase(PurchasableVirtualItem pvi, string item, Dictionary<string, string> parameters) {
		Debug.Log("OnMarketPurchase: " + pvi.ItemId);
		// Any other purchased ID is only logged and recorded, with no effect on the game.
		if (pvi.ItemId == purchaseIDs[0])
		{
			remove_ads();				
			//purchaseIDs[0] refers to adremove which has $0.99

			Debug.Log ("Test Purchased Successfully !");								
		}
		
		// eventLog only gathers event text and is never read here.
		eventLog += "OnMarketPurchase: " + pvi.ItemId;
	}
	
	
	public void OnItemPurchased(PurchasableVirtualItem pvi, string item) {
		Debug.Log("OnItemPurchased: " + pvi.ItemId);
		
		eventLog += "OnItemPurchased: " + pvi.ItemId;
	}
	
	public void OnStoreControllerInitialized() {
		Debug.Log("OnStoreControllerInitialized");
		eventLog += "OnStoreControllerInitialized";
	}
	
	public void OnUnexpectedErrorInStore( string err ) {
		Debug.Log("OnUnexpectedErrorInStore" + err);
		eventLog += "OnUnexpectedErrorInStore" + err;
	}
	
	
	
	/// <summary>
	/// Works once: if the saved flag is already set nothing happens; otherwise the banner is hidden
	/// and the flag saved so it stays set on later runs.
	/// </summary>
	public void remove_ads()
	{
		if (!PlayerPrefsX.GetBool ("sms_unlock_remove_ads")) {
			ConsoliAds.Instance.HideBanner ();
			PlayerPrefsX.SetBool ("sms_unlock_remove_ads", true);
		}
	}
}
