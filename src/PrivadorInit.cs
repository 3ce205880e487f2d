/*
 * Starts ad loading once. At Start it does so if the saved config key exists; otherwise it keeps
 * this object across scene loads, waits in Update for MainMenu.Instance, then requests ads and
 * destroys itself.
 */
using UnityEngine;

public class PrivadorInit : MonoBehaviour
{
    private bool isLateInit = false;

	void Start ()
    {
        if (SingleTon<SaveManager>.Instance.HasKey(AssetBundleDataManager.CONFIG_KEY))
        {
            InitAds();
        }
        else
        {
            DontDestroyOnLoad(this);
            isLateInit = true;
        } 
    }

    void Update()
    {
        if(MainMenu.Instance != null && isLateInit)
        {
            isLateInit = false;
            InitAds();
            Destroy(gameObject);
        }
    }

    private void InitAds()
    {
        Privador.Ads.Instance.RequestSplash();
        Privador.Ads.Instance.RequestInterstitial();
        Privador.Ads.Instance.RequestRewardVideo();
    }
}
