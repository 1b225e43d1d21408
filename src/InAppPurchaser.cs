/*
 * Sets up Unity IAP with five consumable products and turns completed purchases into calls to
 * GameManager.InappConfirm. Start builds the catalog, and OnInitialized stores the store
 * controller and extensions in static fields before pushing each localized price to ShopManager.
 * BuyProductID works only after that callback has run; until then it logs and does nothing.
 * ProcessPurchase always returns Complete, so each purchase is finished as soon as the game is
 * told about it. Restoring purchases is attempted only on Apple platforms.
 */
using UnityEngine;

using UnityEngine.Purchasing;
using UnityEngine.Events;
using System;

public class InAppPurchaser : MonoBehaviour, IStoreListener
{
    private static InAppPurchaser instance;
    public static InAppPurchaser Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// The static controller and provider are shared by every instance, so a new instance finds the
    /// store already initialized.
    /// </summary>
    private static IStoreController storeController;          // The Unity Purchasing system.
    private static IExtensionProvider extensionProvider;      // The store-specific Purchasing subsystems.

    public const string productId1 = "sku_bka_inapp1";
    public const string productId2 = "sku_bkafree_inapp2";
    public const string productId3 = "sku_bka_inapp3";
    public const string productId4 = "sku_bkafree_inapp4";
    public const string productId5 = "sku_bka_inapp5";

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        InitializePurchasing();
    }

    private bool IsInitialized()
    {
        return storeController != null && extensionProvider != null;
    }

    public void InitializePurchasing()
    {
        // Skips a second initialization once both static references are set.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Each product uses the same ID on both stores.
        builder.AddProduct(productId1, ProductType.Consumable, new IDs()
            {
                { productId1, "AppleAppStore" },
                { productId1, "GooglePlay" },
            }
        );

        builder.AddProduct(productId2, ProductType.Consumable, new IDs()
            {
                { productId2, "AppleAppStore" },
                { productId2, "GooglePlay" },
            }
        );

        builder.AddProduct(productId3, ProductType.Consumable, new IDs()
            {
                { productId3, "AppleAppStore" },
                { productId3, "GooglePlay" },
            }
        );

        builder.AddProduct(productId4, ProductType.Consumable, new IDs()
            {
                { productId4, "AppleAppStore" },
                { productId4, "GooglePlay" },
            }
        );

        builder.AddProduct(productId5, ProductType.Consumable, new IDs()
            {
                { productId5, "AppleAppStore" },
                { productId5, "GooglePlay" },
            }
        );

        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProductID(string productId)
    {
        try
        {
            // Purchase requests before initialization finishes, or for an unknown or unavailable
            // product, are only logged.
            if (IsInitialized())
            {
                Product product = storeController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    storeController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    public void RestorePurchase()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is tried only on iPhone and macOS players, through the Apple extension; other
        // platforms just log.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = extensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((bool result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        Debug.Log("OnInitialized : PASS");

        storeController = sc;
        extensionProvider = ep;

        // Prices are pushed to the shop only after the controller is set, since UpdatePrice reads
        // it.
        UpdatePrice();
    }

    public void OnInitializeFailed(InitializationFailureReason reason)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + reason);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        // A product ID outside the five constants confirms nothing but is still marked Complete
        // below.
        switch (args.purchasedProduct.definition.id)
        {
            case productId1:
                GameManager.Instance.InappConfirm(productId1);
                break;

            case productId2:
                GameManager.Instance.InappConfirm(productId2);
                break;

            case productId3:
                GameManager.Instance.InappConfirm(productId3);
                break;

            case productId4:
                GameManager.Instance.InappConfirm(productId4);
                break;

            case productId5:
                GameManager.Instance.InappConfirm(productId5);
                break;
        }        

        // Complete tells the store the purchase is finished, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(String.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    public void UpdatePrice()
    {
        foreach (var item in storeController.products.all)
        {
            Debug.Log("Product: " + item.definition.id + " price: " + item.metadata.localizedPriceString);
            // Each product's localized price text goes to ShopManager keyed by product ID.
            ShopManager.Instance.UpdateLocalPrice(item.definition.id, item.metadata.localizedPriceString);
        }
    }
}
