/*
 * Keeps one sound manager alive across scene loads and plays sound effects through it. A static
 * flag marks the first instance to survive loads, and later copies destroy themselves in Awake.
 * Each effect method plays its clip on the _sound source only while GameConstants.SoundEnabled is
 * true, and Update sets the music volume from GameConstants.MusicEnabled every frame.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static bool objCreated = false;
    public AudioSource _music, _sound;
    static bool soundManager_instance = false;
    public AudioClip btnClick, enemyAttack, enemyDie, gameOver, gameCompleted, plyrDie;


    void Awake()
    {
        // The flag is static, so it outlives this object and stays set for the rest of the run.
        if (soundManager_instance == false)
        {
            DontDestroyOnLoad(this.gameObject);
            soundManager_instance = true;
        }
        else
        {
            Destroy(this.gameObject);
        }

        // Duplicates also reach this line, since Destroy only takes effect at the end of the
        // frame.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (GameConstants.MusicEnabled == true)
        {
            _music.volume = 1.0f;
        }
        else if (GameConstants.MusicEnabled == false)
        {
            _music.volume = 0.0f;
        }

        // Releasing the C key clears all saved PlayerPrefs.
        if (Input.GetKeyUp(KeyCode.C))
        {
            PlayerPrefs.DeleteAll();
        }

    }

    public void ButtonClick()
    {
        if (GameConstants.SoundEnabled == true)
        {
            _sound.PlayOneShot(btnClick);
        }
    }

    public void EnemyAttack()
    {
        if (GameConstants.SoundEnabled == true)
        {
            _sound.PlayOneShot(enemyAttack);
        }
    }

    public void EnemyDie()
    {
        if (GameConstants.SoundEnabled == true)
        {
            _sound.PlayOneShot(enemyDie);
        }
    }

    public void GameOver()
    {
        if (GameConstants.SoundEnabled == true)
        {
            _sound.PlayOneShot(gameOver);
        }
    }

    public void GameCompleted()
    {
        if (GameConstants.SoundEnabled == true)
        {
            _sound.PlayOneShot(gameCompleted);
        }
    }

    public void PlayerDie()
    {
        if (GameConstants.SoundEnabled == true)
        {
            _sound.PlayOneShot(plyrDie);
        }
    }
}
