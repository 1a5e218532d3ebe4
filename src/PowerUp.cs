using UnityEngine;

/// <summary>
/// The power-up a big foe drops. Only one is shown at a time; the hero takes it by touching it.
/// </summary>
public class PowerUp : MonoBehaviour {
	public static bool isShowPowerUp = false;

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Player") {
			Hero.Instance.PowerUp ();
			isShowPowerUp = false;
			Destroy (gameObject);
		}
	}
}
