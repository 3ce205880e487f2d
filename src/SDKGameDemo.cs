/*
 * A test scene that calls the SDK directly instead of going through Helper_9Apps. It initialises
 * on Start, exits on OnDestroy, and draws an immediate-mode GUI with Init and Pay buttons plus one
 * buy button per listed product. Init, exit and Pay return early off Android. The product list,
 * however, is requested on every OnGUI pass on any platform. The static purchased string is only
 * displayed here.
 */
using UnityEngine;
using System.Collections.Generic;

public class SDKGameDemo : MonoBehaviour
{
    public Vector2 scrollPosition;

    public Texture2D texture2D;

    public static string purchased = string.Empty;

    // Use this for initialization
    void Start()
    {
        initSDK();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        exitSDK();
    }

    void initSDK()
    {
        Debug.Log("Start InitSDK!");

        // Off Android the method returns before any parameters are built, so pressing Init there
        // only logs.
        if (Application.platform != RuntimePlatform.Android)
            return;

        string appId = "YOUR_9APPS_APP_ID";
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add(SDKUnityProtocolKeys.APP_ID, appId);
        param.Add(SDKUnityProtocolKeys.PRI_KEY, "YOUR_9APPS_PRIVATE_KEY");
        param.Add(SDKUnityProtocolKeys.PUB_KEY, "YOUR_9APPS_PUBLIC_KEY");

        var json = MiniJSON.Json.Serialize(param);
        SDKUnityCore.init(json);
    }

    void exitSDK()
    {
        Debug.Log("Exit!");

        if (Application.platform != RuntimePlatform.Android)
            return;

        SDKUnityCore.exitSDK();
    }

    void OnGUI()
    {
        GUI.skin.label.fontSize = 20;
        GUI.skin.button.fontSize = 20;

        GUILayout.BeginVertical();
        GUILayout.Space(10);

        GUILayout.BeginHorizontal();
        GUILayout.Space(10);
        if (GUILayout.Button("Init", GUILayout.Width(200), GUILayout.Height(50)))
        {
            initSDK();
        }

        GUILayout.Space(10);
        // This Pay request carries only the app name and no product id, unlike the per-product
        // buttons below.
        if (GUILayout.Button("Pay", GUILayout.Width(200), GUILayout.Height(50)))
        {
            Debug.Log("Start Pay!");
            if (Application.platform != RuntimePlatform.Android)
            {
                // The groups opened above are closed before leaving, so the layout stays matched.
                GUILayout.EndHorizontal();
                GUILayout.EndVertical();
                return;
            }

            string appName = "unity demo";
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add(SDKUnityProtocolKeys.APP_NAME, appName);

            var json = MiniJSON.Json.Serialize(param);
            SDKUnityCore.pay(json);
        }
        GUILayout.EndHorizontal();

        GUILayout.Space(10);

        GUILayout.BeginHorizontal();
        GUILayout.Space(50);

        // Each column is half the screen minus 60 pixels. For example, on a 1280×720 screen the
        // width is 580, product buttons are 530 wide, and the scroll view is 480 tall.
        int width = Screen.width / 2 - 60;
        GUILayout.BeginVertical();
        GUILayout.Space(10);
        GUILayout.Label("Purchased：", GUILayout.Width(width));
        GUILayout.Space(10);
        GUILayout.Label(purchased, GUILayout.Width(width));
        GUILayout.EndVertical();

        // OnGUI can run several times per frame, and the list is fetched again on each pass.
        List<Product> products = SDKUnityCore.getProductList();

        GUILayout.Space(10);
        // With a null or empty list the product column is skipped, but the surrounding row is
        // still closed below.
        if (null != products && products.Count > 0)
        {
            GUILayout.BeginVertical();
            GUILayout.Label("Products Store", new GUILayoutOption[] { });
            GUILayout.Space(10);
            scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(width), GUILayout.Height(Screen.height * 2 / 3));
            foreach (Product product in products)
                if (GUILayout.Button(product.name, GUILayout.Width(width - 50), GUILayout.Height(50)))
                {
                    Dictionary<string, string> param = new Dictionary<string, string>();
                    param.Add(SDKUnityProtocolKeys.APP_NAME, "unity demo");
                    // Buys the specific product this button was drawn for, using its id from the
                    // SDK list.
                    param.Add(SDKUnityProtocolKeys.PRODUCT_ID, product.id);

                    var json = MiniJSON.Json.Serialize(param);
                    SDKUnityCore.pay(json);
                }
            GUILayout.EndScrollView();
            GUILayout.EndVertical();
        }

        // Closes the row that holds the purchased column and the store column.
        GUILayout.EndHorizontal();

        GUILayout.EndVertical();
    }
}
