/*
 * Scrolls the MeshRenderer material's texture offset along x at speed units per second, so the
 * texture drifts steadily whatever else moves.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public float speed = 0.5f;

	// Use this for initialization
	void Start ()
    {
	
	}

    void Update()
    {
        var meshRender = GetComponent<MeshRenderer>();
        var offset = meshRender.material.mainTextureOffset;
        offset.x += speed * Time.deltaTime;
        meshRender.material.mainTextureOffset = offset;
    }
}
