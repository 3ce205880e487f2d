/// <summary>
/// Holds shared game constants: a base address for asset bundles, a config file name and bundle
/// IDs, plus a static array that InitABList fills with three new AssetBundleManager objects.
/// </summary>
public class GameConsts
{
    public static AssetBundleManager[] ABList;

    public class Consts
    {
        public const string ASSETBUNDLE_LINK = "http://assets.example/bundles/Unity5.4/";
        public const string CONFIG_FILE = "config.json";
    }

    public class Enums
    {
        public enum AssetBundleID
        {
            NONE,
            DOCKYARD,
            DUBAI,
            HOTEL,
        }
    }

    public static void InitABList()
    {
        ABList = new AssetBundleManager[3];
        for (int i = 0; i < ABList.Length; i++)
        {
            ABList[i] = new AssetBundleManager();
        }
    }
}
