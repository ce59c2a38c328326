/*
 * Builds the catalogue handed to the store library: the constructor turns each purchase ID into a
 * good, and the interface methods report version 0, no currencies, packs or categories, and the
 * goods array.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;
namespace Soomla
{
	public class SoomlaTest : IStoreAssets 
	{
		/// <summary>
		/// Static, so constructing another instance replaces the array that every instance returns.
		/// </summary>
		public static VirtualGood[] goods;
		public SoomlaTest(string[] purchases)
		{
			//initializing variables
			goods=new VirtualGood[purchases.Length];
			for(int i=0;i<purchases.Length;i++)
			{

				// IDs containing remove_ads become lifetime goods and any other ID a single-use
				// good; both are priced at 0.99 on the market.
				if(purchases[i].Contains("remove_ads"))
					goods[i]=new LifetimeVG("No Ads", "Test purchase of MANAGED item.", purchases[i], new PurchaseWithMarket(new MarketItem(purchases[i], MarketItem.Consumable.CONSUMABLE, 0.99)));
				else
					goods[i]=new SingleUseVG("No Ads", "Test purchase of MANAGED item.", purchases[i], new PurchaseWithMarket(new MarketItem(purchases[i], MarketItem.Consumable.CONSUMABLE, 0.99)));
				Debug.Log("purchaseID:"+purchases[i]);
			}

			Debug.Log("Constructor Ends ..!");
			Debug.Log("Soomla Test Num of Purchase items in Goods Array- "+goods.Length);

		}

		public int GetVersion()
		{
			return 0;
		}
		
		public VirtualCurrency[] GetCurrencies()
		{
			return new VirtualCurrency[]{};
		}
		
		public VirtualCurrencyPack[] GetCurrencyPacks()
		{
			return new VirtualCurrencyPack[]{};
		}
		
		public VirtualCategory[] GetCategories(){
			return new VirtualCategory[]{};
		}
		
		public VirtualGood[] GetGoods()
		{
			Debug.Log("Get Goods call !");
			return goods;
		}
	}
}
