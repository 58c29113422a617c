/*
 * Wraps Unity IAP for the add-on store: it registers five non-consumable products, starts
 * initialization in Start and keeps the controller and extension provider that arrive in
 * OnInitialized. Each result, whether initialization, purchase or failure, is forwarded to the
 * AddOnDialog on the addOnDialog object, so that object must be assigned before any store callback
 * runs. Purchases are asynchronous: BuyProductID only starts one, and the outcome arrives later
 * through ProcessPurchase or OnPurchaseFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These ids are used both as store product ids and, in Expansion5Panel, as PlayerPrefs keys;
    /// ProcessPurchase compares against them ordinally.
    /// </summary>
    public static string expansion1 = "bball2045_expansion1_4";
    public static string expansion2 = "bball2045_expansion2_3";
    public static string expansion3 = "bball2045_expansion3_1";
    public static string expansion4 = "bball2045_expansion4_1";
    public static string expansion5 = "bball2045_expansion5_1";

    /// <summary>
    /// Both stay null until OnInitialized, and IsInitialized tests them.
    /// </summary>
    private IStoreController m_StoreController;
    private IExtensionProvider m_StoreExtensionProvider;

    public GameObject addOnDialog;

    void Start()
    {
        Debug.Log("Purchaser.Start() - calling InitializePurchasing()");
        InitializePurchasing();
    }

    public void InitializePurchasing()
    {
        // Returns early only once OnInitialized has stored the controller; a call made while
        // initialization is still pending reaches UnityPurchasing.Initialize again.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(expansion1, ProductType.NonConsumable);
        builder.AddProduct(expansion2, ProductType.NonConsumable);
        builder.AddProduct(expansion3, ProductType.NonConsumable);
        builder.AddProduct(expansion4, ProductType.NonConsumable);
        builder.AddProduct(expansion5, ProductType.NonConsumable);

        Debug.Log("Purchaser.InitializePurchasing() - calling UnityPurchasing.Initialize()");

        // Returns immediately; the store answers later through OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public string GetLocalizedPriceString(string productId)
    {
        string retVal = string.Empty;
        // Dereferences m_StoreController without a check, so callers must test IsInitialized
        // first, as Expansion5Panel does.
        Product product = m_StoreController.products.WithID(productId);
        // Returns an empty string for unknown products and for products whose localized
        // description equals "Fake description"; otherwise price and ISO code joined by a space,
        // e.g. "$0.99" and "USD" give "$0.99 USD".
        if (product != null && product.metadata.localizedDescription != "Fake description")
        {
            retVal = product.metadata.localizedPriceString + " " + product.metadata.isoCurrencyCode;
        }

        return retVal;
    }

    public void BuyProductID(string productId)
    {
        Debug.Log("BuyProductID() - Attempting to purchase product: " + productId);
        if (IsInitialized())
        {
            Debug.Log("BuyProductID() - Recognized - Product Count = " + m_StoreController.products.all.Length);
            // Logs each registered product's id, store-specific id and availability before the
            // purchase attempt.
            for (int i = 0; i < m_StoreController.products.all.Length; i++)
            {
                Debug.Log("BuyProductID() - product[" + i + "].id = " + m_StoreController.products.all[i].definition.id);
                Debug.Log("BuyProductID() - product[" + i + "].storeSpecificId = " + m_StoreController.products.all[i].definition.storeSpecificId);
                Debug.Log("BuyProductID() - product[" + i + "].availableToPurchase = " + m_StoreController.products.all[i].availableToPurchase);
            }

            Product product = m_StoreController.products.WithID(productId);
            if (product != null)
            {
                Debug.Log("BuyProductID() - Product found");
                Debug.Log("BuyProductID() - Product.toString() = " + product.ToString());
            }

            // A product that exists but is not available to purchase is reported the same way as a
            // missing one, as ProductUnavailable.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                addOnDialog.GetComponent<AddOnDialog>().OnFailedPurchase(productId, PurchaseFailureReason.ProductUnavailable);
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            // Reported to the dialog as an initialization failure rather than a purchase failure.
            addOnDialog.GetComponent<AddOnDialog>().OnFailedInitialization(InitializationFailureReason.PurchasingUnavailable);
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restore is attempted only on iOS and macOS players; other platforms just log.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The callback only logs the result; restored purchases are delivered through
            // ProcessPurchase like new ones.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        // The controller is stored before the dialog is told, so IsInitialized is already true
        // when the dialog reacts.
        addOnDialog.GetComponent<AddOnDialog>().OnInitialized();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        addOnDialog.GetComponent<AddOnDialog>().OnFailedInitialization(error);
    }
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log("Entering ProcessPurchase(). Product: '" + args.purchasedProduct.definition.id + "'");
        if (String.Equals(args.purchasedProduct.definition.id, expansion1, StringComparison.Ordinal) ||
            String.Equals(args.purchasedProduct.definition.id, expansion2, StringComparison.Ordinal) ||
            String.Equals(args.purchasedProduct.definition.id, expansion3, StringComparison.Ordinal) ||
            String.Equals(args.purchasedProduct.definition.id, expansion4, StringComparison.Ordinal) ||
            String.Equals(args.purchasedProduct.definition.id, expansion5, StringComparison.Ordinal) )
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            addOnDialog.GetComponent<AddOnDialog>().OnSuccessfulPurchase(args.purchasedProduct.definition.id);
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            // Debug.Break pauses the player in the editor; the failure is still reported to the
            // dialog afterwards.
            Debug.Break();
            addOnDialog.GetComponent<AddOnDialog>().OnFailedPurchase(args.purchasedProduct.definition.id, PurchaseFailureReason.Unknown);
        }

        // Complete is returned for recognized and unrecognized products alike, so the store treats
        // each delivered purchase as finished and does not deliver it again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        // Passes the store-specific id, whereas ProcessPurchase passes the definition id.
        addOnDialog.GetComponent<AddOnDialog>().OnFailedPurchase(product.definition.storeSpecificId, failureReason);
    }
}
