/*
 * Shifts the material's texture offset at a fixed rate whenever the main camera moved since the
 * last physics step. The offset grows when the camera moves right, shrinks when it moves left, and
 * holds when the camera is still.
 */
using UnityEngine;

public class Scroll : MonoBehaviour {
    public float speed = 1.2f;
    float oldX;
	// Use this for initialization
	void Start ()
    {
        oldX = Camera.main.transform.position.x;
	}

    void FixedUpdate()
    {
        var meshRender = GetComponent<MeshRenderer>();
        var offset = meshRender.material.mainTextureOffset;

        var deta = oldX - Camera.main.transform.position.x;
        if (deta != 0)
        {
            var sp = (deta < 0) ? speed : -speed;
            offset.x += sp * Time.deltaTime;
            meshRender.material.mainTextureOffset = offset;
        }
        oldX = Camera.main.transform.position.x;
    }
}
