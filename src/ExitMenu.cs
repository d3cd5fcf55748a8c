/*
 * Confirmation panel for leaving the game: Yes plays the click sound and quits, No rebuilds the
 * main menu panel under the scene's Canvas and destroys this panel.
 */
using UnityEngine;

public class ExitMenu : MonoBehaviour
{
    SoundManager _refSoundManager;
    void Awake()
    {
        _refSoundManager = FindObjectOfType<SoundManager>();
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Btn_Yes()
    {
        if (_refSoundManager != null)
        {
            _refSoundManager.ButtonClick();
        }

        Application.Quit();
    }

    public void Btn_No()
    {
        if (_refSoundManager != null)
        {
            _refSoundManager.ButtonClick();
        }

        // The prefab comes from a Resources folder; local position and scale are reset after
        // reparenting so it sits centered at full size.
        GameObject tempPrefab = (GameObject)Instantiate(Resources.Load("UI/MainMenu"), Vector3.zero, Quaternion.Euler(Vector3.zero));
        tempPrefab.transform.parent = GameObject.Find("Canvas").transform;
        tempPrefab.transform.localPosition = Vector3.zero;
        tempPrefab.transform.localScale = Vector3.one;

        Destroy(this.gameObject);
    }
}
