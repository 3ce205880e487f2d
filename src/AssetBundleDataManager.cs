/*
 * Fetches a JSON bundle list from a remote config, turns its "android" → "assetBundles" entries
 * into AssetBundleData records, and caches them in SaveManager as one comma-separated string of
 * link_version pairs. Awake registers the static instance and starts ReadConfig. A failed or empty
 * download, or a reply with no bundle list, rebuilds the records from that cache instead. Status
 * moves from STARTED to COMPLETED or FAILED, and GetStatus exposes it while the coroutine runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class AssetBundleDataManager : MonoBehaviour
{
    public AssetBundleData[] bundlesData;
    private static AssetBundleDataManager _instance;
    JSONNode _parsedAssetBundlesData;
    /// <summary>
    /// Both the download path and the cache path write this; on failure the cache path runs last,
    /// so its result is the final status.
    /// </summary>
    AssetBundleManager.Status status;

    public static string CONFIG_KEY = "CONFIGJSON";

    public AssetBundleManager.Status GetStatus()
    {
        return status;
    }

    public static AssetBundleDataManager Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
        RetryDownload();
    }

    /// <summary>
    /// Each call starts another ReadConfig coroutine, which resets status to STARTED and rebuilds
    /// bundlesData from scratch.
    /// </summary>
    public void RetryDownload()
    {
        StartCoroutine("ReadConfig");
    }

    private void LoadFromLocal()
    {
        string configJSON = SingleTon<SaveManager>.Instance.GetString(CONFIG_KEY);

        if (string.IsNullOrEmpty(configJSON))
        {
            status = AssetBundleManager.Status.FAILED;
            Debug.Log("Error reading Config file from server ...");
            return;
        }

        // The cache format is the one InitializeAssetBundles writes. For example, "a_b_3,c_5"
        // splits into the two entries "a_b_3" and "c_5".
        string[] configData = configJSON.Split(',');

        if (configData != null && configData.Length > 0)
        {
            bundlesData = new AssetBundleData[configData.Length];
            for (int i = 0; i < configData.Length; ++i)
            {
                bundlesData[i] = new AssetBundleData();

                string[] data = configData[i].Split('_');
                // An entry with no underscore keeps the AssetBundleData defaults: an empty link
                // and version -1.
                if (data != null && data.Length > 1)
                {
                    // The link is everything before the last underscore, so underscores inside a
                    // link survive: "a_b_3" gives link "a_b" and version 3. int.Parse throws if
                    // the tail is not a number.
                    bundlesData[i].link = configData[i].Substring(0, configData[i].LastIndexOf('_'));
                    bundlesData[i].version = int.Parse(data[data.Length - 1]);
                }
            }

            status = AssetBundleManager.Status.COMPLETED;
        }

    }

    IEnumerator ReadConfig()
    {
        status = AssetBundleManager.Status.STARTED;

        WWW www = new WWW("http://downloads.example/HNY/Unity5.4/config.json");
        yield return www;
        // An HTTP error and an empty body are handled the same way. FAILED is set first, and
        // LoadFromLocal may then raise it to COMPLETED if a cached list exists.
        if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text))
        {
            status = AssetBundleManager.Status.FAILED;
            Debug.Log("Error reading Config file from server ...");

            LoadFromLocal();
            yield break;
        }

        _parsedAssetBundlesData = JSON.Parse(www.text);

        if (_parsedAssetBundlesData != null && _parsedAssetBundlesData.Count > 0)
        {
            // Only the array under "android" → "assetBundles" is kept. InitializeAssetBundles
            // indexes it by position and reads "link" and "version" from each element.
            _parsedAssetBundlesData = _parsedAssetBundlesData["android"]["assetBundles"];
            InitializeAssetBundles();
        }

        // Text with no bundle list falls back to the cached config, as a failed request does.
        if (status != AssetBundleManager.Status.COMPLETED)
            LoadFromLocal();

        yield return null;
    }

    void InitializeAssetBundles()
    {
        if (_parsedAssetBundlesData != null && _parsedAssetBundlesData.Count > 0)
        {
            string cachingData = string.Empty;

            bundlesData = new AssetBundleData[_parsedAssetBundlesData.Count];
            for (int i = 0; i < _parsedAssetBundlesData.Count; ++i)
            {
                string link = (string)_parsedAssetBundlesData[i]["link"];
                int version = _parsedAssetBundlesData[i]["version"].AsInt;
                bundlesData[i] = new AssetBundleData(link, version);

                // Two bundles "x" v2 and "y" v4 build "x_2,y_4,"; the trailing comma is stripped
                // just below.
                cachingData += link + "_" + version + ",";
            }

            if (cachingData.EndsWith(","))
            {
                cachingData = cachingData.Remove(cachingData.Length - 1);
            }

            if (cachingData.Length > 0)
            {
                // This overwrites the previous cache, so a later offline start sees this list.
                SingleTon<SaveManager>.Instance.SetString(CONFIG_KEY, cachingData);
            }

            status = AssetBundleManager.Status.COMPLETED;
        }
    }
}

[System.Serializable]
public class AssetBundleData
{
    /// <summary>
    /// Entries read from a cache string without an underscore keep these defaults.
    /// </summary>
    public string link = string.Empty;
    public int version = -1;

    public AssetBundleData()
    {
    }

    public AssetBundleData(string link, int version)
    {
        this.link = link;
        this.version = version;
    }
}
