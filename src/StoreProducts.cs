/*
 * Defines the store catalogue: five virtual goods, each bought through the market under the
 * product id given in its PurchaseWithMarket. InAppPurchaseService overwrites the ItemId of the
 * consumable and non-consumable entries before each purchase. The other three use their market
 * product id as their item id. The interface methods return no currencies, packs or categories and
 * list all five goods.
 */
using UnityEngine;
using Soomla.Store;


public class StoreProducts : IStoreAssets
{
    #region hardcode 
    /// <summary>
    /// A LifetimeVG stays owned once bought, which HaveRestoreFinishedWithID detects as a balance
    /// of 1.
    /// </summary>
    public static VirtualGood NONCONSUMABLE = new LifetimeVG(
        "Non-Consumable", 
        "No Adds",
        "NONCONSUMABLE_ITEMID", 
        new PurchaseWithMarket("com.fenvivan.runner.nonconsumable", 1));

    public static VirtualGood CONSUMABLE= new SingleUseVG(
        "Consumable",        
        "Coin",

        "CONSUMABLE_ITEMID",                               
        new PurchaseWithMarket("com.fenvivan.runner.consumable", 1));

    public static VirtualGood CONSUMABLE_CHECK_POINT = new SingleUseVG(
        "ConsumableCheckpoint",        
        "CheckPoint Continue", 
       
        "com.fenvivan.runner.continue_check_point", 
        new PurchaseWithMarket("com.fenvivan.runner.continue_check_point", 1));

    public static VirtualGood CONSUMABLE_IDLE_STOCK = new SingleUseVG(
        "ConsumableIdle",        
        "Idle Stock",
	
        "com.fenvivan.runner.consumable_idle_stock", 
        new PurchaseWithMarket("com.fenvivan.runner.consumable_idle_stock", 1));

    /// <summary>
    /// This item id is the one RestorePurchased checks to set isNoAds.
    /// </summary>
    public static VirtualGood NONCONSUMABLE_REMOVE_ADS = new LifetimeVG(
        "Non-ConsumableRemoveAds", 
        "Remove Ads",

        "com.fenvivan.runner.remove_ads", 
        new PurchaseWithMarket("com.fenvivan.runner.remove_ads", 1));
    #endregion
    #region IStoreAssets interface

    public int GetVersion() { return 0; }

    public VirtualCurrency[] GetCurrencies() { return new VirtualCurrency[] { }; }

    public VirtualCurrencyPack[] GetCurrencyPacks() { return new VirtualCurrencyPack[] { }; }

    public VirtualCategory[] GetCategories() { return new VirtualCategory[] { }; }

	/// <summary>
	/// GetGoods returns these same static objects, so changing a good's ItemId elsewhere also
	/// changes its entry in this array.
	/// </summary>
	public VirtualGood[] GetGoods() { return new VirtualGood[] { NONCONSUMABLE, CONSUMABLE, CONSUMABLE_CHECK_POINT, CONSUMABLE_IDLE_STOCK, NONCONSUMABLE_REMOVE_ADS}; }

    #endregion
}
