/*
 * Level picker for the chosen game mode. On Awake it paints each level button with the locked or
 * unlocked sprite by comparing its array index with the unlocked count for the mode in
 * GameConstants.ModeSelected. Level buttons report their number through LevelClicked, which either
 * stores the level in GameConstants.LevelSelected and moves on to the free-missiles panel, or for
 * a locked level logs it and shows an interstitial ad. Panel changes instantiate a prefab under
 * Canvas and then destroy this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    SoundManager _refSoundManager;
    AdsManager _refAdsManager;

    [SerializeField]
    Button[] _unlockedlevels;

    public Sprite locked, unlocked;

    void Awake()
    {

        // Index 0 is not touched, so its sprite stays as set on the prefab; button i counts as
        // unlocked when i is at most the unlocked count, e.g. with 3 unlocked, buttons 1 to 3 show
        // unlocked and 4 onward locked.
        for (int i = 1; i < _unlockedlevels.Length; i++)
        {
            // Only modes 0 and 2 are checked here and in LevelClicked; for any other mode the
            // sprites are left alone and a click does nothing beyond the sound.
            if (GameConstants.ModeSelected == 0)
            {
                if (i > GameConstants.UnlockedLevels_TimeTrail)
                {
                    _unlockedlevels[i].GetComponent<Image>().sprite = locked;
                }
                else
                {
                    _unlockedlevels[i].GetComponent<Image>().sprite = unlocked;
                }
            }
            else if (GameConstants.ModeSelected == 2)
            {
                if (i > GameConstants.UnlockedLevels_ClassicMode)
                {
                    _unlockedlevels[i].GetComponent<Image>().sprite = locked;
                }
                else
                {
                    _unlockedlevels[i].GetComponent<Image>().sprite = unlocked;
                }
            }





        }

        _refAdsManager = FindObjectOfType<AdsManager>();
    }

    // Start is called before the first frame update
    void Start()
    {
        _refSoundManager = FindObjectOfType<SoundManager>();



    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Btn_Back()
    {
        if (_refSoundManager != null)
        {
            _refSoundManager.ButtonClick();
        }

        GameObject tempPrefab = (GameObject)Instantiate(Resources.Load("UI/ModeSelection"), Vector3.zero, Quaternion.Euler(Vector3.zero));
        tempPrefab.transform.parent = GameObject.Find("Canvas").transform;
        tempPrefab.transform.localPosition = Vector3.zero;
        tempPrefab.transform.localScale = Vector3.one;

        Destroy(this.gameObject);
    }

    public void LevelClicked(int levelIndex)
    {
        if (_refSoundManager != null)
        {
            _refSoundManager.ButtonClick();
        }
        if (GameConstants.ModeSelected == 0)
        {
            if (levelIndex <= GameConstants.UnlockedLevels_TimeTrail)
            {
                GameConstants.LevelSelected = levelIndex;

                GetFreeMissiles();
            }
            else
            {
                Debug.Log("Level Locked : " + levelIndex);
                if (_refAdsManager != null)
                {
                    _refAdsManager.Show_AdmobInterstitial();
                }
            }
        }
        else if (GameConstants.ModeSelected == 2)
        {
            if (levelIndex <= GameConstants.UnlockedLevels_ClassicMode)
            {
                GameConstants.LevelSelected = levelIndex;

                GetFreeMissiles();
            }
            else
            {
                Debug.Log("Level Locked : " + levelIndex);
                if (_refAdsManager != null)
                {
                    _refAdsManager.Show_AdmobInterstitial();
                }
            }
        }
    }

    void GetFreeMissiles()
    {
        GameObject tempPrefab = (GameObject)Instantiate(Resources.Load("UI/GetFreeMissiles"), Vector3.zero, Quaternion.Euler(Vector3.zero));
        tempPrefab.transform.parent = GameObject.Find("Canvas").transform;
        tempPrefab.transform.localPosition = Vector3.zero;
        tempPrefab.transform.localScale = Vector3.one;

        Destroy(this.gameObject);
    }
}
