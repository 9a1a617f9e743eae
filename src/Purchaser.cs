using System;
using UnityEngine;
using UnityEngine.Purchasing;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// A single instance is kept across scenes; any later copy destroys itself.
    /// </summary>
    public static Purchaser Instance;
    // Unity IAP
    private static IStoreController m_StoreController;
    /// <summary>
    /// Static, so the store connection outlives the instance and is not initialised twice.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider;

    public static string save_item;

    public Action OnPurchase;
    public Action OnFail;

    private void Awake()
    {
        if (Instance == null)
        {
            // Initialises only once per process, since the store fields are static.
            if (m_StoreController == null)
            {
                InitializePurchasing();
            }
            Instance = this;
            // Kept alive across scene loads.
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // The only product registered; ProcessPurchase compares incoming ids against this value
        // with an exact ordinal match.
        save_item = "com.belralio.slenderiiifree.savecollectible";

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance(AndroidStore.GooglePlay));

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.

        builder.AddProduct(save_item, ProductType.Consumable);
        // Asynchronous: the result arrives in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Failures here are only logged; OnFail is not invoked, so callers get no callback in these
    /// branches.
    /// </summary>
    public void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            Debug.Log("purchasing ...");
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            var product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Called when Unity IAP is ready to make purchases.
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        // Setting both fields makes IsInitialized return true.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    // Called when Unity IAP encounters an unrecoverable initialization error.
    //
    // Note that this will not be called if Internet is unavailable; Unity IAP
    // will attempt initialization until it becomes available.
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Only logged; purchases stay unavailable, and BuyProductID will report that it is not
        // initialised.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    // Called when a purchase completes.
    //
    // May be called at any time after OnInitialized().
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) 
    {
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, save_item, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            // Fires OnPurchase for the registered item.
            OnPurchaseConsumable(save_item);
        }
        // Or ... an unknown product has been purchased by this user.
        else 
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        if (OnFail != null)
        {
            OnFail();
        }
    }

    /// <summary>
    /// Invokes OnPurchase whatever id is passed.
    /// </summary>
    public void OnPurchaseConsumable(string id)
    {
        if (OnPurchase != null)
        {
            OnPurchase();
        }
    }

    /// <summary>
    /// Requires initialisation, because m_StoreController is null until OnInitialized runs.
    /// </summary>
    public Product get_item(string id)
    {
        return m_StoreController.products.WithID(id);
    }
}
