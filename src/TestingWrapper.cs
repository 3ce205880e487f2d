/*
 * Draws an on-screen test panel with Unity's immediate-mode GUI: an Init button hands
 * RecieveCallBack to Helper_9Apps.Instance.InitSDK, the panel shows the static purchased text, and
 * the products returned by SDKUnityCore.getProductList become buttons. Each product button goes
 * through ButtonClick, which turns its display name into a PaymentRequest.
 */
using UnityEngine;
using System.Collections.Generic;
public class TestingWrapper : MonoBehaviour
{
    public Vector2 scrollPosition;
    public static string purchased = string.Empty;
    private static Dictionary<string, int> tl;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// The outcome is only logged. On success, orderData.ToString() prints the dictionary's type
    /// name rather than its entries.
    /// </summary>
    void RecieveCallBack(bool isSuccess, PayType paymentType, string productName,
                         Dictionary<string, object> orderData)
    {
        if (isSuccess)
        {
            Debug.Log("Payment Successfull, Yeppi !!");
            Debug.Log(string.Empty + paymentType + " : " + productName + " : " +
                      orderData.ToString());
        }
        else
        {
            Debug.Log("Payment Failed, hip-hip");
        }
    }
    private void OnGUI()
    {
        // These font sizes are set on the shared GUI skin, so every IMGUI control drawn with that
        // skin gets them.
        GUI.skin.label.fontSize = 20;
        GUI.skin.button.fontSize = 20;
        // Each Begin call here must have a matching End call later in this method, or the layout
        // groups become unbalanced.
        GUILayout.BeginVertical();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        GUILayout.Space(10f);
        if (GUILayout.Button("Init", GUILayout.Width(200), GUILayout.Height(50)))
        {
            Helper_9Apps.Instance.InitSDK(RecieveCallBack);
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        GUILayout.Space(50f);
        GUILayout.BeginVertical();
        GUILayout.Space(10f);
        // Each column is half the screen minus 60 pixels. For example, a screen 1280 pixels wide
        // gives 580.
        int width = Screen.width / 2 - 60;
        GUILayout.Label("Purchased：", GUILayout.Width(width));
        GUILayout.Space(10);
        GUILayout.Label(purchased, GUILayout.Width(width));
        GUILayout.EndVertical();
        // The list is fetched again on every OnGUI pass. The store column is drawn only while the
        // list is non-null and non-empty.
        List<Product> productList = SDKUnityCore.getProductList();
        GUILayout.Space(10f);
        if (productList != null && productList.Count > 0)
        {
            GUILayout.BeginVertical();
            GUILayout.Label("Products Store");
            GUILayout.Space(10);
            // The view is two thirds of the screen's height, so 720 gives 480. Storing
            // scrollPosition in the field keeps the scroll offset between passes.
            scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(width),GUILayout.Height(Screen.height*2/3));
            foreach (Product p in productList)
            {
                if (GUILayout.Button(p.name, GUILayout.Width(width-50), GUILayout.Height(50)))
                {
                    ButtonClick(p.name);
                }
            }
            GUILayout.EndScrollView();
            GUILayout.EndVertical();
        }
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }
    private void ButtonClick(string name)
    {
        // Only these exact display names start a payment. Any other product name does nothing.
        switch (name)
        {
            case "Diamond Pack 500":
                Helper_9Apps.Instance.PaymentRequest(ProductName.DiamondPack_500,
                null);
                break;
            case "Diamond Pack 1050":
                Helper_9Apps.Instance.PaymentRequest(ProductName.DiamondPack_1050,
                null);
                break;
            case "Diamond Pack 3000":
                Helper_9Apps.Instance.PaymentRequest(ProductName.DiamondPack_3000,
                null);
                break;
            case "Diamond Pack 4500":
                Helper_9Apps.Instance.PaymentRequest(ProductName.DiamondPack_4500,
                null);
                break;
            case "Diamond Pack 7250":
                Helper_9Apps.Instance.PaymentRequest(ProductName.DiamondPack_7250,
                null);
                break;

        }
    }
}
