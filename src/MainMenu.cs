/*
 * Main menu panel. Awake looks up the sound and ad managers, and Start asks the ad manager for a
 * rewarded video as soon as the menu appears. Play, Settings and Exit swap this panel for another
 * prefab under Canvas and destroy it; Rate Us and More Games open links from GameConstants and
 * keep the menu. Every button except Play requests an interstitial ad before the click sound.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    SoundManager _refSoundManager;
    AdsManager _refAdsManager;

    /// <summary>
    /// Lookups happen in Awake so Start can already use the ad manager; either manager may be
    /// absent, which is why each use is null-checked.
    /// </summary>
    void Awake()
    {
        _refSoundManager = FindObjectOfType<SoundManager>();
        _refAdsManager = FindObjectOfType<AdsManager>();
    }

    // Start is called before the first frame update
    void Start()
    {
        if (_refAdsManager != null)
        {
            _refAdsManager.Show_UnityRewardedVideo();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Btn_Play()
    {
        if (_refSoundManager != null)
        {
            _refSoundManager.ButtonClick();
        }

        // The new panel is created before this one is destroyed; Destroy takes effect at the end
        // of the frame, so the rest of this method still runs.
        GameObject tempPrefab = (GameObject)Instantiate(Resources.Load("UI/ModeSelection"), Vector3.zero, Quaternion.Euler(Vector3.zero));
        tempPrefab.transform.parent = GameObject.Find("Canvas").transform;
        tempPrefab.transform.localPosition = Vector3.zero;
        tempPrefab.transform.localScale = Vector3.one;

        Destroy(this.gameObject);
    }

    public void Btn_Settings()
    {
        if (_refAdsManager != null)
        {
            _refAdsManager.Show_AdmobInterstitial();
        }

        if (_refSoundManager != null)
        {
            _refSoundManager.ButtonClick();
        }

        GameObject tempPrefab = (GameObject)Instantiate(Resources.Load("UI/SettingsMenu"), Vector3.zero, Quaternion.Euler(Vector3.zero));
        tempPrefab.transform.parent = GameObject.Find("Canvas").transform;
        tempPrefab.transform.localPosition = Vector3.zero;
        tempPrefab.transform.localScale = Vector3.one;

        Destroy(this.gameObject);
    }

    public void Btn_Exit()
    {
        if (_refAdsManager != null)
        {
            _refAdsManager.Show_AdmobInterstitial();
        }

        if (_refSoundManager != null)
        {
            _refSoundManager.ButtonClick();
        }

        GameObject tempPrefab = (GameObject)Instantiate(Resources.Load("UI/ExitMenu"), Vector3.zero, Quaternion.Euler(Vector3.zero));
        tempPrefab.transform.parent = GameObject.Find("Canvas").transform;
        tempPrefab.transform.localPosition = Vector3.zero;
        tempPrefab.transform.localScale = Vector3.one;

        Destroy(this.gameObject);
    }

    public void Btn_RateUs()
    {
        if (_refAdsManager != null)
        {
            _refAdsManager.Show_AdmobInterstitial();
        }

        if (_refSoundManager != null)
        {
            _refSoundManager.ButtonClick();
        }

        // The menu is not destroyed here, so it is still open when the player comes back from the
        // link.
        Application.OpenURL(GameConstants.rateUs);
    }

    public void Btn_MoreGames()
    {
        if (_refAdsManager != null)
        {
            _refAdsManager.Show_AdmobInterstitial();
        }

        if (_refSoundManager != null)
        {
            _refSoundManager.ButtonClick();
        }

        Application.OpenURL(GameConstants.moreGames);
    }
}
