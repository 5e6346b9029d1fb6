/*
 * Sells a single non-consumable product ("vip_pass") through Unity IAP and, once it is bought,
 * sets StaticValues.PassVip and saves it with Data.Save. Awake keeps one instance alive across
 * scenes. While the network is reachable and no controller is stored, Update calls
 * InitializePurchasing each frame. OnInitialized stores the controller and extension provider in
 * static fields, and only then do purchases go through. BuyButton leads to BuyProductID and then
 * InitiatePurchase, whose result comes back in ProcessPurchase or OnPurchaseFailed. Through these
 * steps BtnBuyManager switches the buy button's raycast target.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LojaIAP : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set by the first instance to reach Awake and never cleared here, so later copies find it
    /// non-null and destroy themselves.
    /// </summary>
    public static LojaIAP Instance { get; set; }

    public GameObject btnBuy;
    public static string VipPass = "vip_pass";
    /// <summary>
    /// Static, so the controller is shared by every instance. It is assigned only in OnInitialized,
    /// and stays null until that callback runs.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    
    public void Awake()
    {
        // When a scene that holds this object is loaded again, the new copy removes itself. The
        // original stays as the store listener.
        if(Instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }
       
    public void BuyButton()
    {
        BuyProductID(LojaIAP.VipPass);
    }

    /// <summary>
    /// The button is clickable only when active is true and PassVip is false. Once VIP is owned,
    /// every call disables it. If btnBuy is null, nothing happens.
    /// </summary>
    void BtnBuyManager(bool active)
    {
        if (btnBuy != null)
        {
            if (!StaticValues.PassVip)
            {
                if (active)
                {
                    btnBuy.GetComponent<Image>().raycastTarget = true;
                }
                else
                {
                    btnBuy.GetComponent<Image>().raycastTarget = false;
                }
            }
            else
            {
                btnBuy.GetComponent<Image>().raycastTarget = false;
            }
        }
       
       
    }

    /// <summary>
    /// Saves right away so the unlock is kept after the purchase is acknowledged.
    /// </summary>
    void PasseVip(bool valor)
    {
        StaticValues.PassVip = valor;
        Data.Save();
    }

    private void Update()
    {
       
        // Se ainda não tiver sido inicializado, tentar incializar.
        if (Application.internetReachability != NetworkReachability.NotReachable && m_StoreController == null)
        {
            // Tentar inicializar.
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
        {
            // Se já estamos inicializados, return.
            if (IsInitialized())
            {
                return;
            }

            // Criar um builder.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Adicionar cada produto do estoque
            builder.AddProduct(LojaIAP.VipPass, ProductType.NonConsumable);

            

            // Inicialização assíncrona em construção. Os métodos de retorno de chamada abaixo serão chamados.
            UnityPurchasing.Initialize(this, builder);
        }
        
        // Returns whether IAP is initialized and ready for use.
        private bool IsInitialized()
        {
            // Isto só será true após OnInitialized() ser chamado.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }
        
        /// <summary>
        /// The button is disabled before the request so it cannot be pressed twice while the
        /// purchase is pending. Each failure path turns it back on, and so does OnPurchaseFailed.
        /// </summary>
        private void BuyProductID(string productId)
        {
            BtnBuyManager(false);
            if (IsInitialized())
            {
                // Try to buy the product. Product will be returned asynchronously (Deferred)
                var product = m_StoreController.products.WithID(productId);

                // if the product exists, and is available for purchase
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Comprando produtos de forma assíncrona: '{0}'", product.definition.id));
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    BtnBuyManager(true);
                    Debug.Log("BuyProductID: FAIL. Não compra de produto, não é encontrado ou não está disponível para compra");
                }
            }
            else
            {
            // Not ready yet: this starts initialization if needed and leaves the button clickable
            // so the player can try again later.
            if(m_StoreController == null)
            {
                InitializePurchasing();
            }
            BtnBuyManager(true);
            Debug.Log(IsInitialized());
 
            }
        }






    // IStoreListener Interface methods:
      
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
            BtnBuyManager(true);
            Debug.Log("OnInitialized: PASS");
            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        BtnBuyManager(true);
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
        
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        BtnBuyManager(true);
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",product.definition.storeSpecificId, failureReason));
    }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // The product id is compared with ordinal (exact, case-sensitive) matching.
            if (String.Equals(args.purchasedProduct.definition.id, VipPass, StringComparison.Ordinal))
            {
                 Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PasseVip(true);
            }
           
            // After a VIP purchase PassVip is already true, so the button stays disabled whatever
            // is passed here.
            BtnBuyManager(false);

            // Complete is returned for any product id, so an id other than VipPass is acknowledged
            // with no effect.
            return PurchaseProcessingResult.Complete;
        }
        
}
