/*
 * Sets up Unity IAP with one non-consumable no-ads product and reports results to the main menu.
 * Start initializes purchasing only when no store controller exists yet. The controller and
 * extension provider are static and survive scene changes. OnInitialized fills them in, and
 * IsInitialized needs both. A successful no-ads purchase writes ShowAds = 1, the flag every ad
 * call checks. Failures and an uninitialized store are reported to MainMenu only while the
 * MainMenu scene is active.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class IAPManager : MonoBehaviour , IStoreListener
{

    static IStoreController m_StoreController;          // The Unity Purchasing system.
    static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public static string productNoAds = "buynoads";

    //Instance
    public static IAPManager instance { get; set; }


    

void Awake()
    {
        // Each new instance replaces the reference, so MainMenu.Yes reaches the most recently
        // awakened one.
        instance = this;
    }

    void Start()
    {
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

        builder.AddProduct(productNoAds, ProductType.NonConsumable);

       
        // Initialization is asynchronous: the result arrives through OnInitialized or
        // OnInitializeFailed. Until then, BuyProductID treats the store as unavailable.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyNoAd()
    {
        BuyProductID(productNoAds);
    }
    
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            // A product that is missing or not purchasable produces no callback, so the menu
            // panels stay as they are.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
              
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");

            // MainMenu is looked up by tag, so nothing is reported from other scenes.
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                GameObject.FindGameObjectWithTag("MainMenu").GetComponent<MainMenu>().PurchasesNotInitialized();
            }
        }
    }
//Event Methods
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
       // Ordinal comparison: the id must match exactly, including case.
       if (String.Equals(args.purchasedProduct.definition.id, productNoAds, StringComparison.Ordinal))
        {
            // The flag is stored before Complete is returned, so it is saved before Unity IAP
            // treats the purchase as handled.
            PlayerPrefs.SetInt("ShowAds", 1);

            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                GameObject.FindGameObjectWithTag("MainMenu").GetComponent<MainMenu>().PurchasesSuccessfull();
            }
        }
        else
        {
            Debug.Log("Any think Purchased Gold Purchased");
        }


        // Complete tells Unity IAP the purchase is fully processed, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        // PurchasesNotInitialized also serves as the failure display, showing the noAds panel.
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<MainMenu>().PurchasesNotInitialized();
        }
    }
}
