/*
 * Panel offering a rewarded video for extra missiles after a level is picked. Each frame it copies
 * GameConstants.ExtraMissiles into the label, so a change to that count shows up without any
 * event. Back returns to mode selection and Next opens the loading panel; both instantiate the new
 * prefab under Canvas and then destroy this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetFreeMissiles : MonoBehaviour
{
    public Text _missileCount;
    SoundManager _soundManager;
    AdsManager _adsManager;
    void Awake()
    {
        _soundManager = FindObjectOfType<SoundManager>();
        _adsManager = FindObjectOfType<AdsManager>();
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame with no change check, so the label never lags the static count by more
        // than one frame.
        _missileCount.text = GameConstants.ExtraMissiles.ToString();
    }

    public void Btn_WatchVideo()
    {
        if (_adsManager != null)
        {
            // Only the video is requested; no click sound plays and this panel stays open.
            _adsManager.Show_UnityRewardedVideo();
        }
    }

    public void Btn_Back()
    {
        if (_soundManager != null)
        {
            _soundManager.ButtonClick();
        }

        GameObject tempPrefab = (GameObject)Instantiate(Resources.Load("UI/ModeSelection"), Vector3.zero, Quaternion.Euler(Vector3.zero));
        tempPrefab.transform.parent = GameObject.Find("Canvas").transform;
        tempPrefab.transform.localPosition = Vector3.zero;
        tempPrefab.transform.localScale = Vector3.one;

        Destroy(this.gameObject);
    }

    public void Btn_Next()
    {
        if (_soundManager != null)
        {
            _soundManager.ButtonClick();
        }

        GameObject tempPrefab = (GameObject)Instantiate(Resources.Load("UI/LoadingPannel"), Vector3.zero, Quaternion.Euler(Vector3.zero));
        tempPrefab.transform.parent = GameObject.Find("Canvas").transform;
        tempPrefab.transform.localPosition = Vector3.zero;
        tempPrefab.transform.localScale = Vector3.one;

        Destroy(this.gameObject);
    }
}
