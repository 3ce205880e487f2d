using GoogleMobileAds.Api;
using GoogleMobileAds;
using UnityEngine;
using System;

namespace MeldeLia
{
    public class PrivadorBannerAds : MonoBehaviour
    {
        public string m_android_BannerAdUnitId;
        public string m_iOS_BannerAdUnitId;

        private static PrivadorBannerAds _instance = null;
        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }

            RequestBanner();

        }

        public BannerView m_bannerView;

        public void ShowBanner()
        {
            if (m_bannerView == null)
            {
                return;
            }
            m_bannerView.Show();
            Debug.Log("Privador ads ######################");
        }

        public void HideBanner()
        {
            if (m_bannerView == null)
            {
                return;
            }
            m_bannerView.Hide();
        }

        public void DestoryBanner()
        {
            if (m_bannerView == null)
            {
                return;
            }
            m_bannerView.Destroy();
        }

        public void RequestBanner()
        {
#if UNITY_EDITOR
            string adUnitId = m_android_BannerAdUnitId;
#elif UNITY_ANDROID
        string adUnitId = m_android_BannerAdUnitId;
#elif UNITY_IPHONE
        string adUnitId = m_iOS_BannerAdUnitId;
#else
        string adUnitId = m_android_BannerAdUnitId;
#endif
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (IsTablet())
                {
                    m_bannerView = new BannerView(adUnitId, AdSize.IABBanner, AdPosition.TopLeft);
                    Debug.Log("tablet");
                }
                else
                {
                    m_bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.TopLeft);
                    Debug.Log("phone");
                }
            }

            if (m_bannerView == null)
            {
                return;
            }

            // Register for ad events.
            m_bannerView.OnAdLoaded += this.HandleAdLoaded;
            m_bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
            m_bannerView.OnAdOpening += this.HandleAdOpened;
            m_bannerView.OnAdClosed += this.HandleAdClosed;
            m_bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

            // Load a banner ad.
            m_bannerView.LoadAd(this.createAdRequest());
        }

        // Returns an ad request with custom ad targeting.
        private AdRequest createAdRequest()
        {
            return new AdRequest.Builder()
                .AddTestDevice(AdRequest.TestDeviceSimulator)
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .SetBirthday(new System.DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
        }


        public bool IsTablet()
        {
            //Find the devices width and height and divide by the screen resolution 
            float screenWidth = Screen.width / Screen.dpi;
            float screenHeight = Screen.height / Screen.dpi;

            //Use Pythagoras theorem to work out the diagonal size of the device.
            double diagonalInInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));

            //If the diagonal size is greater than or equal to 6 then it is a tablet.
            if (diagonalInInches >= 6.0f)
            {
                //Its a tablet
                return true;
            }
            else
            {
                //Its a phone
                return false;
            }
        }

        #region Admob Callback

        void OnDisable()
        {
            DestoryBanner();
            Debug.Log("destory banner");
        }
        public void HandleAdLoaded(object sender, EventArgs args)
        {
            Debug.Log("HandleAdLoaded event received.");
        }

        public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            Debug.Log("HandleFailedToReceiveAd event received with message: " + args.Message);
        }

        public void HandleAdOpened(object sender, EventArgs args)
        {
            Debug.Log("HandleAdOpened event received");
        }

        void HandleAdClosing(object sender, EventArgs args)
        {
            Debug.Log("HandleAdClosing event received");
        }

        public void HandleAdClosed(object sender, EventArgs args)
        {
            Debug.Log("HandleAdClosed event received");
        }

        public void HandleAdLeftApplication(object sender, EventArgs args)
        {
            Debug.Log("HandleAdLeftApplication event received");
        }
        #endregion

    }
}
