/*
 * Holds a bundle ID, its AssetBundleData, progress-indicator references and purchase/download
 * flags; its Unity callbacks have empty bodies.
 */
using UnityEngine;

public class BundleDownloader : MonoBehaviour
{
    public GameConsts.Enums.AssetBundleID bundleID;
    public AssetBundleData bundleInfo;

    GameObject circleProg;
    CircularProgress progress;

    bool _isLevelBaught;
    bool isDownloadFiles;

    void Start()
    {
    }

    void OnEnable()
    {
    }

    void Update()
    {
    }
}
