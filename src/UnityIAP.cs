using System;
using UnityEngine;
using UnityEngine.Purchasing;

// Deriving from IStoreListener enables this class to receive messages from Unity Purchasing.

public class UnityIAP : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Order gives meaning: ProcessPurchase treats index 0 as remove ads, 1 to 4 as coin packs, 5
	/// as unlock all and 6 as double coin.
	/// </summary>
	public string [] idItem;
	public GameObject removeAdsButton;
    /// <summary>
    /// Static so the store connection survives scene reloads; Start initializes only while this is
    /// still null.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.


	void Start ()
	{

		if (DataScript.Instance.IsBuyRemoveAds ()) {
			removeAdsButton.SetActive (false);
		}
		if (m_StoreController == null) {
			InitializePurchasing ();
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

        // Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());

		// Every id is registered as Consumable, including remove ads, unlock all and double coin,
		// so each is told apart only by its array position.
		for (int i = 0; i < idItem.Length; i++) {
			builder.AddProduct (idItem [i], ProductType.Consumable);
		}
        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
       
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

	// buy consummables

    public void BuyItem(int index)
    {
        // index must be within idItem, or the lookup below throws.
        SoundManager.Instance.MakeClickSound();
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(idItem[index]);
    }


    /// <summary>
    /// Buys only when the store is initialized and the product is available. Otherwise it just
    /// logs, and no purchase callback follows.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }



    /// <summary>
    /// IsInitialized becomes true only once both references are stored here.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }

    /// <summary>
    /// The references stay null, so purchases log "Not initialized" and the next Start tries again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up failed. Log reason for failure.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Returning Complete tells Unity Purchasing not to redeliver, so rewards must be granted
    /// before returning. idItem needs at least seven entries, since the checks after index 0 read
    /// idItem[6] and idItem[5].
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
		// from idItem array
		if (String.Equals(args.purchasedProduct.definition.id, idItem[0], StringComparison.Ordinal))
		{
			DataScript.Instance.RemoveAds();
			// Also set on the ad manager, so banners stop for this session and not only after a
			// restart.
			AdmobManager.Instance.isRemoveAds = true;
			AdmobManager.Instance.HideBanner();
		}else if (string.Equals (args.purchasedProduct.definition.id, idItem [6], StringComparison.Ordinal)) {
			DataScript.Instance.BuyDoubleCoin();
		}else if (string.Equals (args.purchasedProduct.definition.id, idItem [5], StringComparison.Ordinal)) {
			// Unlock all also raises health to maxHealth and stores the remove-ads flag.
			CharacterSystem.instance.UnlockAll();
			DataScript.Instance.UpgradeAllHealth();
			DataScript.Instance.RemoveAds();
		} else if (string.Equals (args.purchasedProduct.definition.id, idItem [1], StringComparison.Ordinal)) {
			// Coin packs 1 to 4 grant 2000, 5000, 10000 and 20000 coins, each saved at once.
			DataScript.Instance.AddCoin (2000);
		} else if (string.Equals (args.purchasedProduct.definition.id, idItem [2], StringComparison.Ordinal)) {
			DataScript.Instance.AddCoin (5000);
		} else if (string.Equals (args.purchasedProduct.definition.id, idItem [3], StringComparison.Ordinal)) {
			DataScript.Instance.AddCoin (10000);
		} else if (string.Equals (args.purchasedProduct.definition.id, idItem [4], StringComparison.Ordinal)) {
			DataScript.Instance.AddCoin (20000);
		} else {
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, 
        // and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }




    /// <summary>
    /// Nothing is granted or rolled back on failure; it is only logged.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }




}
