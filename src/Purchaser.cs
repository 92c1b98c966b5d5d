/*
 * Wraps Unity IAP. On Start it registers the remove-ads product as non-consumable and initializes
 * purchasing with itself as listener, and the store answers through OnInitialized or
 * OnInitializeFailed. The controller and extension provider are static, so every Purchaser shares
 * them and they outlive any one instance. Buy and restore calls are refused with a log message
 * until both are set. Completed purchases arrive in ProcessPurchase, which applies the remove-ads
 * product through the scene's GameManager.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
  private static IStoreController m_StoreController;          // The Unity Purchasing system.
  private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

  /// <summary>
  /// Only this ID is added to the store configuration in InitializePurchasing.
  /// </summary>
  public static string PRODUCT_REMOVE_ADS = "onedollardonation";
  public static string kProductIDConsumable =   "consumable";
  public static string kProductIDNonConsumable =   "nonconsumable";
  public static string kProductIDSubscription =  "subscription";

  void Start()
  {
    // Skips setup when an earlier instance has already filled the shared static controller.
    if (m_StoreController == null)
    {
      InitializePurchasing();
    }
  }
  public void InitializePurchasing() 
  {
    if (IsInitialized())
    {
      return;
    }
    var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
    builder.AddProduct(PRODUCT_REMOVE_ADS, ProductType.NonConsumable);
    UnityPurchasing.Initialize(this, builder);
  }
  private bool IsInitialized()
  {
    // Both must be non-null, and OnInitialized sets them together, so a failed initialization
    // leaves purchasing unavailable.
    return m_StoreController != null && m_StoreExtensionProvider != null;
  }
  public void BuyRemoveAds()
  {
    BuyProductID(PRODUCT_REMOVE_ADS);
  }
  public void BuyConsumable()
  {
    BuyProductID(kProductIDConsumable);
  }
  public void BuyNonConsumable()
  {
    BuyProductID(kProductIDNonConsumable);
  }
  public void BuySubscription()
  {
    BuyProductID(kProductIDSubscription);
  }
  void BuyProductID(string productId)
  {
    if (IsInitialized())
    {
      Product product = m_StoreController.products.WithID(productId);
      // The lookup by ID can yield no product, and a known product can still be flagged
      // unavailable by the store; both cases only log.
      if (product != null && product.availableToPurchase)
      {
        Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
        m_StoreController.InitiatePurchase(product);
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
  public void RestorePurchases()
  {
    if (!IsInitialized())
    {
      Debug.Log("RestorePurchases FAIL. Not initialized.");
      return;
    }
    // Restore runs only on iOS and macOS players, through the Apple extension; on any other
    // platform it just logs.
    if (Application.platform == RuntimePlatform.IPhonePlayer ||
      Application.platform == RuntimePlatform.OSXPlayer)
    {
      Debug.Log("RestorePurchases started ...");
      var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
      // The callback reports only a success flag; restored purchases themselves are delivered
      // through ProcessPurchase.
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
  }
  public void OnInitializeFailed(InitializationFailureReason error)
  {
    Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
  }
  public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
  {
    // Ordinal comparison matches the product ID exactly, case included. Only the remove-ads branch
    // changes game state; the other matched IDs and any unknown ID are just logged.
    if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_REMOVE_ADS, StringComparison.Ordinal))
    {
      Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
      // Looks up the GameManager on the object named _SCENE on each call, so that object must
      // exist when a purchase is delivered.
      GameObject.Find("_SCENE").GetComponent<GameManager>().HitRemoveAdsButton();
    }
    else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
    {
      Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
    }
    else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
    {
      Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
    }
    else
    {
      Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
    }
    // Complete is returned for every product, so the store treats every purchase as finished.
    return PurchaseProcessingResult.Complete;
  }
  public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
  {
    Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
  }
}
