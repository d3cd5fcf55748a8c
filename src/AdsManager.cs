using UnityEngine;
using UnityEngine.Advertisements;
using ChartboostSDK;
using GoogleMobileAds.Api;

/// <summary>
/// Shows the AdMob and Chartboost interstitials and the Unity rewarded video. One instance lives in
/// the MainMenu scene and is kept across scene loads, as the SoundManager is.
/// </summary>
public class AdsManager : MonoBehaviour
{
    static bool adsManager_instance = false;
    public string admobInterstitialId;
    public string unityRewardedVideoId;
    // Missiles earned by one finished rewarded video.
    public const int rewardedMissiles = 5;
    private InterstitialAd _admobInterstitial;

    void Awake()
    {
        if (adsManager_instance == false)
        {
            DontDestroyOnLoad(this.gameObject);
            adsManager_instance = true;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        RequestAdmobInterstitial();
    }

    void RequestAdmobInterstitial()
    {
        _admobInterstitial = new InterstitialAd(admobInterstitialId);
        _admobInterstitial.OnAdFailedToLoad += HandleAdmobFailedToLoad;
        _admobInterstitial.LoadAd(new AdRequest.Builder().Build());
    }

    void HandleAdmobFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Admob interstitial failed to load: " + args.Message);
    }

    /// <summary>
    /// Shows the loaded interstitial, if any, and asks for the next one.
    /// </summary>
    public void Show_AdmobInterstitial()
    {
        if (_admobInterstitial != null && _admobInterstitial.IsLoaded())
        {
            _admobInterstitial.Show();
        }
        RequestAdmobInterstitial();
    }

    public void Show_Chartboostinterstitial()
    {
        Chartboost.showInterstitial(CBLocation.Default);
    }

    public void Show_UnityRewardedVideo()
    {
        Advertisement.Show(unityRewardedVideoId, new ShowOptions { resultCallback = HandleRewardedVideoResult });
    }

    void HandleRewardedVideoResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            GameConstants.ExtraMissiles += rewardedMissiles;
        }
    }
}
