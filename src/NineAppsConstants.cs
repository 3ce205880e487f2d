/*
 * Holds the app settings handed to the IAP SDK at init. It also maps each ProductName value to the
 * display name that the helper compares against the name of each product returned by the SDK.
 */
using System.Collections.Generic;
using UnityEngine;

public class NineAppsConstants
{
    public const string AppName = "Happy New Year";
    public const string AppID = "YOUR_9APPS_APP_ID";
    public const string PublicKey = "YOUR_9APPS_PUBLIC_KEY";
    public const string PrivateKey = "YOUR_9APPS_PRIVATE_KEY";
    public const string NotifyURL = "";

    private static Dictionary<ProductName, string> _productNames = null;
    public static Dictionary<ProductName, string> ProductNames
    {
        get
        {
            if (_productNames == null)
            {
                // An instance is created only to read the private name fields. The finished map is
                // cached, and the same dictionary is returned on every later read.
                var constants = new NineAppsConstants();
                _productNames = new Dictionary<ProductName, string>();
                _productNames.Add(ProductName.DiamondPack_500, constants.DiamondPack_500);
                _productNames.Add(ProductName.DiamondPack_1050, constants.DiamondPack_1050);
                _productNames.Add(ProductName.DiamondPack_3000, constants.DiamondPack_3000);
                _productNames.Add(ProductName.DiamondPack_4500, constants.DiamondPack_4500);
                _productNames.Add(ProductName.DiamondPack_7250, constants.DiamondPack_7250);
            }
            return _productNames;
        }
    }


    /// <summary>
    /// These strings must equal the SDK product names exactly, because lookups compare them with
    /// ==.
    /// </summary>
    private string DiamondPack_500 = "Diamond Pack 500";
    private string DiamondPack_1050 = "Diamond Pack 1050";
    private string DiamondPack_3000 = "Diamond Pack 3000";
    private string DiamondPack_4500 = "Diamond Pack 4500";
    private string DiamondPack_7250 = "Diamond Pack 7250";
}
