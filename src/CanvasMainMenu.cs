/*
 * Runs the main menu: on start it shows an ad and applies the stored sound setting to volume and
 * icon, Escape quits, and buttons rate, open the policy page, toggle sound, or load gameplay
 * asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CanvasMainMenu : MonoBehaviour
{
    public Image iconSound;
    public GameObject loadingGO;
    void Start()
    {
        IOSHelper.ShowCBAds("home_ss", 3);
        LoadSound();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void ButtonPlayClicked()
    {
        loadingGO.SetActive(true);
        // The overlay is shown first so it covers the frames spent loading.
        StartCoroutine(GotoGamePlay());
    }

    public void ButtonPolicyClicked()
    {
        Application.OpenURL("https://privacy-policy.example/");
    }

    IEnumerator GotoGamePlay()
    {
        AsyncOperation load = SceneManager.LoadSceneAsync("GamePlay_1");
        // Polls once per frame, logging progress, until the single-mode load replaces this scene.
        while (!load.isDone)
        {
            print(" " + load.progress);
            yield return 0;
        }
    }

    public void ButtonRateClicked()
    {
        Common.OpenRate();
        Common.IsRated = true;
    }

    public void ButtonSoundClicked()
    {
        Common.IsSoundOn = !Common.IsSoundOn;
        // Flipping the flag alone changes nothing audible; this applies the volume and swaps the
        // icon.
        LoadSound();
    }

    void LoadSound()
    {
        Common.ChangeAudioVolume();
        //load image sound
        string iconName = Common.IsSoundOn ? "vol1" : "vol2";
        iconSound.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/Scene/" + iconName);
    }
}
