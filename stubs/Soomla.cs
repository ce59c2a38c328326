// Stand-in for the Soomla store SDK (Soomla.Store): the store takes the game's assets and reads
// their goods; it answers unpaid, so no purchase event is ever raised here. The events are public
// static delegates, as in the SDK, so only a test's own call raises one.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion ();
		VirtualCurrency[] GetCurrencies ();
		VirtualGood[] GetGoods ();
		VirtualCurrencyPack[] GetCurrencyPacks ();
		VirtualCategory[] GetCategories ();
	}

	public class VirtualCurrency
	{
	}

	public class VirtualCurrencyPack
	{
	}

	public class VirtualCategory
	{
	}

	public class MarketItem
	{
		public enum Consumable { CONSUMABLE }

		public MarketItem (string productId, Consumable consumable, double price)
		{
		}
	}

	public class PurchaseWithMarket
	{
		public PurchaseWithMarket (MarketItem marketItem)
		{
		}
	}

	public class PurchasableVirtualItem
	{
		public string ItemId;

		public PurchasableVirtualItem (string name, string description, string itemId, PurchaseWithMarket purchaseType)
		{
			ItemId = itemId;
		}
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood (string name, string description, string itemId, PurchaseWithMarket purchaseType) : base (name, description, itemId, purchaseType)
		{
		}
	}

	//owned once, for ever
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG (string name, string description, string itemId, PurchaseWithMarket purchaseType) : base (name, description, itemId, purchaseType)
		{
		}
	}

	//used up when given
	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG (string name, string description, string itemId, PurchaseWithMarket purchaseType) : base (name, description, itemId, purchaseType)
		{
		}
	}

	public class SoomlaStore
	{
		public static void Initialize (IStoreAssets storeAssets)
		{
			foreach (var good in storeAssets.GetGoods ())
				Debug.Log ("Store: " + good.GetType ().Name + " " + good.ItemId);
		}
	}

	public class StoreEvents
	{
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate {};
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate {};
		public static Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate {};
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate {};
		public static Action<string> OnUnexpectedErrorInStore = delegate {};
	}
}
