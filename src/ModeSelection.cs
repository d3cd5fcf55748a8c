/*
 * A mode-selection panel that replaces itself with another panel loaded from Resources. Each
 * button plays a click through the SoundManager found in Awake, if one exists. The three mode
 * buttons then store 0, 1 or 2 in GameConstants.ModeSelected before the next panel is created.
 * Every switch parents the new panel under the object named Canvas, resets its local position and
 * scale, and destroys this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelection : MonoBehaviour
{
    SoundManager _refSoundManager;

	void Awake ()
    {
        // This is looked up once and is null when no SoundManager is in the scene, which is why
        // every button checks it before playing a click.
        _refSoundManager = GameObject.FindObjectOfType<SoundManager>();
    }

    void Update ()
    {

	}

    public void Btn_Back()
    {
        if(_refSoundManager != null)
        {
            _refSoundManager.ButtonClick();
        }

        GameObject obj = Instantiate(Resources.Load("UI/MainMenu"), Vector3.zero, Quaternion.Euler(Vector3.zero))as GameObject;
        // Setting the parent keeps the world transform, so the local position and scale are reset
        // afterwards to put the panel at the Canvas origin at unit scale.
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        Destroy(this.gameObject);
    }

    public void Btn_TimeTrail()
    {
        if (_refSoundManager != null)
        {
            _refSoundManager.ButtonClick();
        }

        GameConstants.ModeSelected = 0;

        GameObject obj = Instantiate(Resources.Load("UI/LevelSelection"), Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject;
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        Destroy(this.gameObject);
    }
    public void Btn_SurvivalMode()
    {
        if (_refSoundManager != null)
        {
            _refSoundManager.ButtonClick();
        }
       
        GameConstants.ModeSelected = 1;
        // Survival mode skips level selection and opens the free-missiles panel instead.
        GetFreeMissiles();
       
    }
    public void Btn_ClassicMode()
    {
        if (_refSoundManager != null)
        {
            _refSoundManager.ButtonClick();
        }

        GameConstants.ModeSelected = 2;

        GameObject obj = Instantiate(Resources.Load("UI/LevelSelection"), Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject;
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        Destroy(this.gameObject);
    }

    void GetFreeMissiles()
    {
        GameObject obj = Instantiate(Resources.Load("UI/GetFreeMissiles"), Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject;
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        Destroy(this.gameObject);
    }

}
