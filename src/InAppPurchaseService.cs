/*
 * Wraps store purchases and restores. Start subscribes to store events and initializes the store
 * with the goods from StoreProducts. A purchase call stores success and failure callbacks, shows
 * the activity indicator and asks the store to buy. The store's success, cancel or failure event
 * then runs the matching callback once, clears it and hides the indicator. Restore works the same
 * way through onRestoreSuccess. Only one transaction's callbacks are held at a time.
 */
using UnityEngine;
using Soomla.Store;
using System;
public class InAppPurchaseService : MonoBehaviour
{
    /// <summary>
    /// Pending callbacks. Each is nulled after it runs, and a new purchase overwrites the callbacks
    /// of any unfinished earlier one.
    /// </summary>
    System.Action onTransSuccess, onTransFail, onRestoreSuccess;

    // Use this for initialization
    void Start()
    {
        StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreIntitialized;
        SoomlaStore.Initialize(new StoreProducts());
        StoreEvents.OnItemPurchased += onItemPurchased;
        StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
        StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionFinished;
        StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;

        // OnItemPurchased has two handlers: onItemPurchased only logs, while DidPurchaseSuccess
        // runs the success callback.
        StoreEvents.OnItemPurchased += DidPurchaseSuccess;
        StoreEvents.OnMarketPurchaseCancelled += DidPurchaseCancelled;
        // A failed market item refresh is treated as a failed transaction, so onTransFail also
        // runs then.
        StoreEvents.OnMarketItemsRefreshFailed += DidTransactionFail;
    }

    void OnDisable()
    {
        StoreEvents.OnSoomlaStoreInitialized -= onSoomlaStoreIntitialized;

        StoreEvents.OnItemPurchased -= onItemPurchased;

        StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChanged;
        StoreEvents.OnItemPurchased -= DidPurchaseSuccess;
        StoreEvents.OnMarketPurchaseCancelled -= DidPurchaseCancelled;
        StoreEvents.OnMarketItemsRefreshFailed -= DidTransactionFail;
    }

    #region cancel and error handler

    void DidPurchaseSuccess(PurchasableVirtualItem pvi, string payload)
    {
        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Purchase_success_with + " " + pvi.ItemId);
        if (onTransSuccess != null)
        {
            onTransSuccess();
            onTransSuccess = null;
        }
        ShowHandle(false);
    }

    void DidPurchaseCancelled(PurchasableVirtualItem purchasableVirtualItem)
    {
        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Purchase_cancel_with + " " + purchasableVirtualItem.ItemId);
        // Cancellation and failure both run onTransFail, so the caller gets the same callback for
        // either.
        if (onTransFail != null)
        {
            onTransFail();
            onTransFail = null;
        }
        ShowHandle(false);
    }

    void DidTransactionFail(string msg)
    {
        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Purchase_fail_with + " " + msg);
        if (onTransFail != null)
        {
            onTransFail();
            onTransFail = null;
        }
        ShowHandle(false);
    }

    #endregion

    void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
    {
        Debug.Log(good.ItemId + "\t" + balance + "\t" + amountAdded);
    }

    void onItemPurchased(PurchasableVirtualItem pvi, string payload)
    {
        Debug.Log("PVI:\t" + pvi.Name + "\n PayLoad:\t" + payload);
    }
    void onRestoreTransactionFinished(bool succeed)
    {
        Debug.Log("Restore finished \t" + succeed);
        // The result is acted on only when RestorePurchased has set onRestoreSuccess. A restore
        // started any other way is just logged and leaves the indicator as it is.
        if (onRestoreSuccess != null)
        {
            if (succeed)
            {
                // On success, the callback reads the restored balances before the controller is
                // notified.
                onRestoreSuccess();
                ELVOVEXServiceController.getInstance.OnRestoreSuccess();
            }
            else
            {
                ELVOVEXServiceController.getInstance.OnRestoreFail();
            }
            onRestoreSuccess = null;
            ShowHandle(false);
        }
    }

    void onRestoreTransactionsStarted()
    {
        Debug.Log("Restore Started");
    }

    void onSoomlaStoreIntitialized()
    {
        Debug.Log("Store Initialized");

    }


    #region Transaction Function used for the Transaction

    private void PurchaseConsumableItem()
    {
        ShowHandle(true);
        try
        {
            Debug.Log("attempt to purchase Consumable");
            // Any exception from BuyItem is routed through DidTransactionFail, so the failure
            // callback runs and the indicator is hidden.
            StoreInventory.BuyItem(StoreProducts.CONSUMABLE.ItemId);
        }
        catch (Exception e)
        {
            Debug.Log("SOOMLA/UNITY CON" + e.Message);
            DidTransactionFail("SOOMLA/UNITY CON" + e.Message);
        }
    }


    public void PurchaseConsumableItem(string id, System.Action onSuccess, System.Action onFaile)
    {
        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Purchase_with + " " + id);
        // The shared CONSUMABLE good's item id is set to the requested id before buying, so this
        // one good object is reused for every consumable product.
        StoreProducts.CONSUMABLE.ItemId = id;
        onTransSuccess = onSuccess;
        onTransFail = onFaile;
        PurchaseConsumableItem();
    }
    private void PurchaseNONConsumableItem()
    {
        ShowHandle(true);
        try
        {
            Debug.Log("attempt to purchase NON consumable");
            StoreInventory.BuyItem(StoreProducts.NONCONSUMABLE.ItemId);
        }
        catch (Exception e)
        {
            Debug.Log("SOOMLA/UNITY NON" + e.Message);
            DidTransactionFail("SOOMLA/UNITY CON" + e.Message);
        }
    }

    public void PurchaseNONConsumableItem(string id, System.Action onSuccess, System.Action onFaile)
    {
        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Purchase_with +" "+id);
        // An item already owned (balance exactly 1) gets onSuccess at once, without contacting the
        // store or showing the indicator; onFaile is not stored in that case.
        if (HaveRestoreFinishedWithID(id))
        {
            onSuccess();
        }
        else
        {
            StoreProducts.NONCONSUMABLE.ItemId = id;
            onTransSuccess = onSuccess;
            onTransFail = onFaile;
            PurchaseNONConsumableItem();
        }
    }

    public void RestorePurchased()
    {
        ShowHandle(true);
        try
        {
            // After transactions are restored, the callback sets isNoAds from the remove-ads
            // item's balance.
            onRestoreSuccess = () =>
            {
                GameDataController.getInstance._playerSetting.isNoAds = ELVOVEXServiceController.getInstance.inAppPurchaseService.HaveRestoreFinishedWithID("com.fenvivan.runner.remove_ads");
            };
            Soomla.Store.SoomlaStore.RestoreTransactions();
        }
        catch (Exception e)
        {
            Debug.Log("SOOMLA/UNITY Res" + e.Message);
        }
    }

    public bool HaveRestoreFinishedWithID(string itemID)
    {
        // Only a balance of exactly 1 counts as owned: 0 gives false, and so would 2.
        return StoreInventory.GetItemBalance(itemID) == 1;
    }

    void ShowHandle(bool isShow)
    {
        if (isShow)
        {
            // The style is set before the indicator starts, so it uses the large inversed Android
            // look.
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedLarge);
            Handheld.StartActivityIndicator();
        }
        else
        {
            Handheld.StopActivityIndicator();
        }
    }
    #endregion
}
