/*
 * Each LateUpdate copies the main camera's x onto bgBack, keeping its y and z.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    public Transform bgBack;

	// Use this for initialization
	void Start ()
    {

	}

    void LateUpdate()
    {
        var pos = bgBack.position;
        pos.x = Camera.main.transform.position.x;
        bgBack.position = pos;
    }
}
