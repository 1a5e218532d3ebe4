/*
 * Destroys its game object timeDelay seconds after Start, first sending a Remove message to its
 * components, which need not handle it.
 */
using UnityEngine;
using System.Collections;

public class Remove : MonoBehaviour
{
    public float timeDelay;

    // Use this for initialization
    void Start ()
    {
        StartCoroutine(Delete(timeDelay));
	}

    IEnumerator Delete(float delay)
    {
        yield return new WaitForSeconds(delay);
        SendMessage("Remove", SendMessageOptions.DontRequireReceiver);
        GameObject.Destroy(gameObject);
    }
}
