using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePlayControl : MonoBehaviour {

	private static GamePlayControl sharedControl;

	public Text textScore;
	public Text textHeath;

	public GameObject pauseButtonGO;

	public GameObject pauseGO;
	public GameObject controlGO;
	public GameObject contrainScoreGO;

	public GameObject gameOverGO;
    public GameObject rateGO;

	public static GamePlayControl Instance {
		get {
			return sharedControl;
		}
	}

	// Use this for initialization
	void Start () {
		// Instance is null until this Start runs, so callers like the pause panel must act later.
		sharedControl = this;

		controlGO.SetActive (false);
		contrainScoreGO.SetActive (false);
		pauseButtonGO.SetActive (false);
        rateGO.SetActive(false);
    }

	void Update () {
		textScore.text = Common.TextScore (HeroInfo.Score);
		textHeath.text = "" + HeroInfo.Heath;

		// Escape is read every frame, since a key-down lasts one frame. It only pauses during play
		// and while time runs, so it cannot pause the start screen, the pause panel or game over.
		if (Input.GetKeyDown(KeyCode.Escape) && Time.timeScale > 0) {
			if (GameStage.IsPlaying ()) {
				Pause ();
			}
		}
	}

	public void StartGame() {
		contrainScoreGO.SetActive (true);
		pauseButtonGO.SetActive (true);
		ShowControl (true);
	}

	public void ShowControl(bool show) {
		controlGO.SetActive (show);
	}

	public void Pause() {
		pauseGO.SetActive (true);
		controlGO.SetActive (false);

		Time.timeScale = 0;
	}

	public void Resume() {
		Time.timeScale = 1;
		pauseGO.SetActive (false);
		controlGO.SetActive (true);
    }

	//	Clicker

	public void ButtonPauseClicked() {
		Pause ();
	}

	//GameOver
	public void ShowGameOver(){
		StartCoroutine(GameOver());
	}

	/// <summary>
	/// Runs the rating check once per game over; the flag stops the panel from appearing again this
	/// session.
	/// </summary>
	IEnumerator GameOver(){
		// This wait uses scaled time, so it needs timeScale above zero when it starts.
		yield return new WaitForSeconds (0.1f);
		
		Common.GameOverCount++;
		if((Common.GameOverCount % 2 == 0) && !Common.IsRated){
			rateGO.SetActive (true);
			Common.IsRated = true;
		}
		gameOverGO.SetActive (true);

		controlGO.SetActive (false);
		// Frozen last, after the panels are shown; the exit and replay buttons reset it to 1.
		Time.timeScale = 0;
	}
}
