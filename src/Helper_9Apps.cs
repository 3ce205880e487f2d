using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System.Collections.Generic;

internal class OrderStatus
{
    public const string Success = "00";
    public const string Failure = "01";
    public const string Refund = "99";
}

/// <summary>
/// This is a plain C# singleton, not a MonoBehaviour. It is created on first access to Instance.
/// </summary>
public class Helper_9Apps
{
    private bool _isSDKInitialised = false;
    private List<Product> products;

    /// <summary>
    /// The callback invoked when a payment completes.
    /// </summary>
    public UnityAction<bool, PayType, string, Dictionary<string, object>> PaymentCompletionEvent;
    #region Singleton Instance
    private static Helper_9Apps _instance = null;
    public static Helper_9Apps Instance
    {
        get
        {
            // The check is not locked. The sceneLoaded subscription is made only here, so it
            // happens once and is never removed.
            if (_instance == null)
            {
                _instance = new Helper_9Apps();
                //Monitor Level loading
                SceneManager.sceneLoaded += _instance.OnLevelLoaded;
                _instance.CheckCallbackListner();
            }
            return _instance;
        }
    }
    #endregion

    #region Events for App Level
    //Level Loading Event
    void OnLevelLoaded(Scene scene, LoadSceneMode mode)
    {
        Debug.Log("Level Loaded");
        CheckCallbackListner();
    }
    #endregion

    #region CallBack Listener

    /// <summary>
    /// Makes sure the object the SDK answers to (by SendMessage) exists; runs at creation and after
    /// every scene load.
    /// </summary>
    void CheckCallbackListner()
    {        
        if (GameObject.Find("SDKUnityCallbackListener") == null)
        {
            GameObject listener = new GameObject("SDKUnityCallbackListener");
            listener.AddComponent<SDKUnityCallbackListener>();
            Object.DontDestroyOnLoad(listener);
        }
    }
    #endregion

    /// <summary>
    /// Initialize 9Apps IAP SDK (call at start of your app/game).
    /// </summary>
    public void InitSDK(UnityAction<bool, PayType, string, Dictionary<string, object>> callBackMethod)
    {
         
        // This method never sets IsSDKInitilized. Repeated calls re-send init until other code
        // sets it true.
        if (!IsSDKInitilized)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add(SDKUnityProtocolKeys.APP_ID, NineAppsConstants.AppID);
            param.Add(SDKUnityProtocolKeys.PRI_KEY, NineAppsConstants.PrivateKey);
            param.Add(SDKUnityProtocolKeys.PUB_KEY, NineAppsConstants.PublicKey);

            var json = MiniJSON.Json.Serialize(param);
            SDKUnityCore.init(json);

            // The callback is kept only if no listener exists yet. While any listener is attached,
            // a later caller's callback is dropped.
            if (PaymentCompletionEvent == null)
                AddCallbackEvent(callBackMethod);
        }
    }

    public void ExitSDK()
    {
        SDKUnityCore.exitSDK();
    }

    /// <summary>
    /// Gets a value indicating whether this instance is SDK initilized.
    /// </summary>
    /// <value><c>true</c> if this instance is SDK initilized; otherwise, <c>false</c>.</value>
    public bool IsSDKInitilized
    {
        get { return _isSDKInitialised; }
        set
        {
            _isSDKInitialised = value;
            // Setting this true fetches the product list that PaymentRequest and the price lookups
            // search. Each true assignment refetches it. Setting it false keeps the old list.
            if (_isSDKInitialised)
            {
                Debug.Log("9Apps IAP SDK initialised");
                GetAvailableProductsList();
            }
            
        }
    }

    void AddCallbackEvent(UnityAction<bool, PayType, string, Dictionary<string,object>> callbackMethod)
    {
        PaymentCompletionEvent += callbackMethod;
    }

    public void RemoveCallbackEvent(UnityAction<bool, PayType, string, Dictionary<string, object>> callbackMethod)
    {
        PaymentCompletionEvent -= callbackMethod;
    }

    public void ResetCallbackEvent()
    {
        PaymentCompletionEvent = null;
    }

    /// <summary>
    /// Payment Service call: Handles the flow to start the process for in app puchases
    /// </summary>
    /// <param name="productName">Product name.</param>
    public void PaymentRequest(ProductName productName, UnityAction<bool, PayType, string, Dictionary<string, object>> callBackMethod = null)
    {
        
        if (!IsSDKInitilized)
        {
            Debug.LogError("9Apps IAP SDK is not initilized !! \n Call InitSDK first");
            return;
        }

        // Each call adds another subscription. Passing the same method twice makes it run twice
        // per event.
        if (callBackMethod != null)
            AddCallbackEvent(callBackMethod);

        // The lookup has two steps, and either can return null after logging an error. For
        // example, DiamondPack_500 maps to "Diamond Pack 500", which maps to the id of the listed
        // product with that name.
        var storeName = GetProductStoreName(productName);
        var productId = GetProductId(storeName);
        Dictionary<string, string> param = new Dictionary<string, string>();
        // This literal equals NineAppsConstants.AppName but does not reference it.
        param.Add(SDKUnityProtocolKeys.APP_NAME, "Happy New Year");
        param.Add(SDKUnityProtocolKeys.PRODUCT_ID, productId);

        var json = MiniJSON.Json.Serialize(param);
        SDKUnityCore.pay(json);
    }

    void GetAvailableProductsList()
    {
        products = SDKUnityCore.getProductList();
    }

    #region Utilities

    /// <summary>
    /// Gets the name of the product store.
    /// </summary>
    /// <returns>The product store name.</returns>
    /// <param name="pName">P name.</param>
    string GetProductStoreName(ProductName pName)
    {
        if (NineAppsConstants.ProductNames.ContainsKey(pName))
        {
            return NineAppsConstants.ProductNames[pName];
        }
        else
        {
            Debug.LogError("Product Store Name not defined !!");
            return null;
        }
    }

    /// <summary>
    /// Gets the product identifier.
    /// </summary>
    /// <returns>The product identifier.</returns>
    /// <param name="productName">Product store name.</param>
    string GetProductId(string productName)
    {
        // The search is linear. With duplicate names, the first match wins.
        for (int i = 0; i < products.Count; i++)
        {
            if (products[i].name == productName)
            {
                return products[i].id;
            }
        }
        Debug.LogError("Product not found in StoreProducts - productId!!");
        return null;
    }

    /// <summary>
    /// Gets the product price.
    /// </summary>
    /// <returns>The product price.</returns>
    /// <param name="pName">Product name.</param>
    public string GetProductPrice(ProductName pName)
    {
        var storeName = GetProductStoreName(pName);
        for (int i = 0; i < products.Count; i++)
        {
            if (products[i].name == storeName)
            {
                return products[i].price;
            }
        }
        Debug.LogError("Product not found in StoreProducts - price!!");
        return null;
    }

    /// <summary>
    /// Gets the product price identifier.
    /// </summary>
    /// <returns>The product price identifier.</returns>
    /// <param name="pName">Product name.</param>
    public string GetProductPriceID(ProductName pName)
    {
        var storeName = GetProductStoreName(pName);
        for (int i = 0; i < products.Count; i++)
        {
            if (products[i].name == storeName)
            {
                // This returns the product's currencyId, not its price.
                return products[i].currencyId;
            }
        }
        Debug.LogError("Product PriceID not found in StoreProducts - priceID!!");
        return null;
    }
    #endregion  
}
