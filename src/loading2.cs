/*
 * Shows a timed loading bar while a scene loads in the background. SetButtons starts the bar and
 * swaps the pause, success and game-over panels for the loading panel, and LoadLevel starts the
 * scene load. The bar's progress comes from elapsed frame time, not from the load itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class loading2 : MonoBehaviour
{
    public GameObject PausePanel;
    public GameObject MissionSuccessPanel;
    public GameObject GameOverPanel;
    bool isloadingStarts;
    public GameObject loadingPanel;
    public GameObject LoadingScreen;
    public Slider _refslider;
    public Text progressText;
    float loadingPercent;
    private void Update()
    {
        if (isloadingStarts == true)
        {
            // The test looks 1000 × deltaTime ahead, so at 60 fps (about 16.7) the bar climbs 35
            // per second until roughly 82, then jumps to 100.
            if (loadingPercent + 1000 * Time.deltaTime < 99)
            {
                loadingPercent += 35f * Time.deltaTime;

                Debug.Log("loadingPercent" + loadingPercent);
            }
            else
            {
                loadingPercent = 100;
            }

        }
        // These run every frame, so the slider and text show 0 until SetButtons sets the flag.
        _refslider.value = loadingPercent;

        progressText.text = Mathf.RoundToInt(loadingPercent).ToString();
    }

    public void LoadLevel(int sceneIndex)
    {
        StartCoroutine(LoadAsynchronously(sceneIndex));
    }

    /// <summary>
    /// Only yields until the load finishes; its progress is never passed to the bar.
    /// </summary>
    IEnumerator LoadAsynchronously(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        while (!operation.isDone)
        {
            yield return null;
        }
    }
    public void SetButtons()
    {
        isloadingStarts = true;
        _refslider.gameObject.SetActive(true);
        loadingPanel.SetActive(true);
        PausePanel.SetActive(false);
        MissionSuccessPanel.SetActive(false);
        GameOverPanel.SetActive(false);

    }
}
