/*
 * Start saves 2D gravity, zeroes it and sets the Start stage. AnimationDone restores that gravity
 * and destroys this object, so gravity stays off until it is called.
 */
using UnityEngine;

public class StartGameAnimation : MonoBehaviour {
    public GameObject wifeGO;
    public GameObject enemyGO;
    Vector2 gravity;
	// Use this for initialization
	void Start ()
    {
        gravity = Physics2D.gravity;
        Physics2D.gravity = new Vector2(0, 0);
        GameStage.Type = GameStageType.Start;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void BeginJump()
    {
        wifeGO.GetComponent<Animator>().SetTrigger("ide");
    }

    public void AnimationDone()
    {
        Physics2D.gravity = gravity;
        GameObject.Destroy(gameObject);
    }
}
