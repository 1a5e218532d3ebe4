/*
 * Drives a hero made of top and bottom body parts: every six seconds both parts sit, the hero
 * turns to face by its side of the origin, and a jump animation trigger fires 0.2 seconds later.
 * The public methods forward animation steps to the parts.
 */
using UnityEngine;
using System.Collections;

public class MainHero : MonoBehaviour {

	public HeroTop topBody;
	public HeroBottom bottomBody;

	float timeCount;
	float timeChange = 6;

	void Start () {
	}

	void Update () {
		timeCount += Time.deltaTime;

		if (timeCount > timeChange) {
			timeCount = 0;
			Sit ();

			StartCoroutine (Jump (0.2f));
		}
	}

	private void Sit() {
		topBody.Sit ();
		bottomBody.Sit ();

		// A negative x mirrors the hero horizontally.
		transform.localScale = new Vector3 (transform.position.x < 0 ? -1 : 1, 1, 1);
	}

	//Jump

	IEnumerator Jump(float delay) {
		yield return new WaitForSeconds (delay);
		GetComponent<Animator> ().SetTrigger ("jump");
	}

	public void Jump1() {
		topBody.Jump1 ();
		bottomBody.Jump1 ();
	}

	public void Jump2() {
		topBody.Jump2 ();
		bottomBody.Jump2 ();
	}

	public void Down1() {
		bottomBody.Down1 ();
	}

	public void Down2() {
		bottomBody.Down2 ();
	}

    public void Ninja() {
        topBody.Ninja();
        bottomBody.Ninja();
    }

	public void MoveDone() {
		print ("ABCD");
		Vector3 position = transform.position;
		position.x = -15;
		transform.position = position;
	}
}
