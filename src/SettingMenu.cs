/*
 * A settings panel whose sound and music buttons reflect and toggle GameConstants.SoundEnabled and
 * MusicEnabled. Awake finds a SoundManager and paints each button's Image with the on or off
 * sprite that matches its flag. Each toggle plays a click when a SoundManager exists, inverts its
 * flag, and repaints both buttons. The back button replaces this panel with the main menu under
 * Canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingMenu : MonoBehaviour 
{
    public Sprite sound_on;
    public Sprite sound_off;
    public Button soundBtn;

    public Sprite music_on;
    public Sprite music_off;
    public Button musicBtn;

    SoundManager _refSoundManager;

    void Awake()
    {
        _refSoundManager = GameObject.FindObjectOfType<SoundManager>();

        // This runs in Awake so the icons match the stored flags when the panel opens, because the
        // buttons otherwise repaint only after a click.
        SetStates();
    }

    /// <summary>
    /// Both buttons are repainted on every call, so one method serves the initial state and either
    /// toggle.
    /// </summary>
    void SetStates()
    {
        if (GameConstants.SoundEnabled)
        {
            soundBtn.GetComponent<Image>().sprite = sound_on;
        }
        else if (!GameConstants.SoundEnabled)
        {
            soundBtn.GetComponent<Image>().sprite = sound_off;
        }

        
        if(GameConstants.MusicEnabled)
        {
            musicBtn.GetComponent<Image>().sprite = music_on;
        }
        else if(!GameConstants.MusicEnabled)
        {
            musicBtn.GetComponent<Image>().sprite = music_off;
        }
    }

    public void Btn_Sound()
    {
        if(_refSoundManager != null)
        {
            _refSoundManager.ButtonClick();
        }

        // This inverts the flag, so a press while sound is on turns it off. SetStates then swaps
        // the icon to match.
        if (GameConstants.SoundEnabled)
        {
            GameConstants.SoundEnabled = false;
        }
        else if (!GameConstants.SoundEnabled)
        {
            GameConstants.SoundEnabled = true;
        }

        SetStates();
    }

    public void Btn_Music()
    {
        if (_refSoundManager != null)
        {
            _refSoundManager.ButtonClick();
        }

        // This works the same as the sound toggle, but for MusicEnabled and the music icon.
        if (GameConstants.MusicEnabled)
        {
            GameConstants.MusicEnabled = false;
        }
        else if (!GameConstants.MusicEnabled)
        {
            GameConstants.MusicEnabled = true;
        }

        SetStates();
    }

    public void Btn_Back()
    {
        if (_refSoundManager != null)
        {
            _refSoundManager.ButtonClick();
        }

        GameObject obj = Instantiate(Resources.Load("UI/MainMenu"), Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject;
        // As in mode selection, the local transform is reset after parenting so the menu sits at
        // the Canvas origin at unit scale.
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        Destroy(this.gameObject);
    }
}
