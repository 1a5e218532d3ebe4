/*
 * Pause panel buttons: resume goes back through the shared gameplay controller, while exit and
 * replay restore time and then load a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
//	Clicker

	public void ButtonResumeClicked() {
		GamePlayControl.Instance.Resume ();
	}

	public void ButtonExitClicked() {
		Time.timeScale = 1;
		SceneManager.LoadScene ("MainMenu");
	}

	public void ButtonReplayClicked() {
		Time.timeScale = 1;
		SceneManager.LoadScene ("GamePlay_1");
	}
}
