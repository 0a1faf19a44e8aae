/*
 * The game's store listener: registers the products of the purchase list with Unity IAP, hands
 * each item its Product, buys them, and routes processed purchases and owned receipts to
 * GameManager's handlers.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using ObleDor.Core.Data;

public class PurchaseController : Singleton<PurchaseController>, IStoreListener
{
    /// <summary>
    /// Null until OnInitialized; BuyProduct refuses every purchase while it is.
    /// </summary>
    IStoreController storeController;
    Func<PurchaseData, PurchaseProcessingResult> purchaseHandler;
    Action<PurchaseData> hasReceiptHandler;

    /// <summary>
    /// Purchasing starts only here: Singleton's Setup runs the argument-free Init, not this one, so
    /// a caller must pass both handlers before any product exists in the store.
    /// </summary>
    public void Init(Func<PurchaseData, PurchaseProcessingResult> purchaseHandler, Action<PurchaseData> hasReceiptHandler)
    {
        this.purchaseHandler = purchaseHandler;
        this.hasReceiptHandler = hasReceiptHandler;

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (PurchaseData item in Library<PurchaseList>.Instance.Items)
        {
            builder.AddProduct(item.ProductId, item.ProductType);
        }

        // The store answers later on this listener, through OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProduct(PurchaseData purchaseData)
    {
        // A refused purchase only logs; the caller gets no result.
        if (null == storeController || !purchaseData.Available)
        {
            Debug.Log("Cannot buy " + purchaseData.ProductId + ": the store is not ready.");
            return;
        }

        // The outcome arrives later through ProcessPurchase or OnPurchaseFailed.
        storeController.InitiatePurchase(purchaseData.ProductData);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;

        foreach (PurchaseData item in Library<PurchaseList>.Instance.Items)
        {
            Product product = controller.products.WithID(item.ProductId);
            // Each item gets its Product, null when the store does not list that id.
            item.Setup(product);

            if (null != product && product.hasReceipt && null != hasReceiptHandler)
            {
                hasReceiptHandler(item);
            }
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Purchasing failed to initialise: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        PurchaseData purchaseData;
        // Ids outside the purchase list are answered Complete, so the store does not deliver them
        // again.
        if (Library<PurchaseList>.Instance.GetPurchaseData(e.purchasedProduct.definition.id, out purchaseData))
        {
            // The handler's Complete or Pending goes straight back to Unity IAP.
            return purchaseHandler(purchaseData);
        }

        Debug.Log("Unknown product purchased: " + e.purchasedProduct.definition.id);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
    }
}
