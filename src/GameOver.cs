/*
 * Game-over screen: each showing counts toward an ad, and the buttons load scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour {
	

	void Start () {
        IOSHelper.ShowCBAds("over_ss", 2);
    }

	//	Clicker

	public void ButtonExitClicked() {
		// Game over leaves time frozen at zero, so restore it before loading.
		Time.timeScale = 1;
		SceneManager.LoadScene ("MainMenu");
	}

	public void ButtonReplayClicked() {
		Time.timeScale = 1;
		SceneManager.LoadScene ("GamePlay_1");
	}
}
