/*
 * Handles the in-game UI buttons for pausing, resuming, going home, restarting and advancing a
 * level, and keeps the shared GameConstants flags in step with them. Each button plays a click
 * through the SoundManager if one was found. The home, restart and next buttons first ask the
 * AdsManager for an interstitial when it exists. They then clear the four game-state flags before
 * loading a scene, so the next scene starts with all of them false. The next button also moves
 * LevelSelected forward before that reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommanButtons : MonoBehaviour 
{
	[SerializeField] private GameObject            _pausedMenu;
	private SoundManager							   _soundManager;
    private AdsManager                             _adsManager;
    void Start()
    {
		// Both lookups may return null when no such object is in the scene, and every use below
		// checks for that.
		_soundManager    = FindObjectOfType<SoundManager> ();
        _adsManager      = FindObjectOfType<AdsManager>();
    }

    void Update()
    {

    }

    /// <summary>
    /// Moves to the next level after a win. A new level is unlocked only when the played level is
    /// the highest unlocked one. For example, with 3 unlocked and level 3 won, 4 are unlocked and
    /// level 4 is selected. Mode 1 keeps its level, and so does the last level, 15.
    /// </summary>
    void GameCompletedSets()
    {

        if (GameConstants.isGameCompleted && GameConstants.LevelSelected < 15)
        {
            if (GameConstants.ModeSelected == 0)
            {
                if (GameConstants.UnlockedLevels_TimeTrail == GameConstants.LevelSelected)
                {
                    GameConstants.UnlockedLevels_TimeTrail++;
                    GameConstants.LevelSelected++;
                }
                else
                {
                    GameConstants.LevelSelected++;
                }
            }

            else if (GameConstants.ModeSelected == 2)
            {
                if (GameConstants.UnlockedLevels_ClassicMode == GameConstants.LevelSelected)
                {
                    GameConstants.UnlockedLevels_ClassicMode++;
                    GameConstants.LevelSelected++;
                }
                else
                {
                    GameConstants.LevelSelected++;
                }
            }
        }

    }



    public void Btn_Pause()
    {
		PlayButtonClicked ();
        _pausedMenu.SetActive(true);
        // MyDragon stops aiming, attacking and taking damage while this flag is set.
        GameConstants.isGamePaused = true;
    }

    public void Btn_Resume()
    {
		PlayButtonClicked ();
        _pausedMenu.SetActive(false);
        GameConstants.isGamePaused = false;

    }

    public void Btn_Home()
    {
        if (_adsManager != null)
        {
            _adsManager.Show_Chartboostinterstitial();
        }
		PlayButtonClicked ();
        ResetValues();
        // The scene is loaded by name, so a scene called MainMenu must be in the build.
        Application.LoadLevel("MainMenu");
    }

    public void Btn_Restart()
    {
        if (_adsManager != null)
        {
            _adsManager.Show_Chartboostinterstitial();
        }
        PlayButtonClicked();
        ResetValues();
        // Reloads the scene that is currently open, by its build index.
        Application.LoadLevel(Application.loadedLevel);
        Debug.Log("Restart Scene");
    }

    public void Btn_Next()
    {
        if (_adsManager != null)
        {
            _adsManager.Show_Chartboostinterstitial();
        }

		PlayButtonClicked ();
        // This must run before ResetValues, which clears isGameCompleted. In the other order no
        // level would ever advance.
        GameCompletedSets();
        ResetValues();
        // Reloading the same scene picks up the new LevelSelected, which EnemyCount reads in
        // Awake.
        Application.LoadLevel(Application.loadedLevel);
    }

    void ResetValues()
    {
        GameConstants.isGameStarts    = false;
		GameConstants.isGamePaused    = false;
		GameConstants.isGameOver      = false;
		GameConstants.isGameCompleted = false;
    }

	void PlayButtonClicked ()
	{
		if(_soundManager != null)
		{
			_soundManager.ButtonClick ();
		}
	}
}
