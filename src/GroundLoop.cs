/*
 * Keeps this object's children tiled horizontally around the camera. Start gathers them into
 * loopTranfrom, sorted by x. Each Update destroys an end child lying more than a screen half-width
 * plus 5 from the camera, then clones the leftmost or rightmost child size units outward when it
 * comes within a half-width plus 0.2 of the camera. Re-sorting after each clone keeps the first
 * and last entries at the outer ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroundLoop : MonoBehaviour {

    public float size;
    public List<Transform> loopTranfrom;
    // Use this for initialization
    void Start ()
    {
        // Replaces any list assigned in the Inspector with the children present at start.
        loopTranfrom = new List<Transform>();
        foreach (Transform child in transform)
        {
            loopTranfrom.Add(child);
        }

        loopTranfrom.Sort((Transform x, Transform y) => x.position.x.CompareTo(y.position.x));
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(loopTranfrom.Count > 0)
        {
            Transform child = loopTranfrom[0];
            if (RemoveGameObject(child))
            {
                loopTranfrom.RemoveAt(0);
            }

            // Re-read after the possible removal above, so this checks the current rightmost
            // child.
            child = loopTranfrom[loopTranfrom.Count - 1];

            if (RemoveGameObject(child))
            {
                loopTranfrom.RemoveAt(loopTranfrom.Count - 1);
            }
        }
        AddLeft();
        AddRight();
    }

    /// <summary>
    /// Compares only x. It returns true after destroying tf, and the caller must then drop tf from
    /// the list.
    /// </summary>
    bool RemoveGameObject(Transform tf)
    {
        var screenSize = Common.ScreenSize;
        var childPos = (Vector2)tf.position;
        var camPos = (Vector2)Camera.main.transform.position;
        var dis = 5f;
        if (childPos.x > camPos.x + (screenSize.x + dis))
        {
            GameObject.Destroy(tf.gameObject);
            return true;
        }
        else if (childPos.x < camPos.x - (screenSize.x + dis))
        {
            GameObject.Destroy(tf.gameObject);
            return true;
        }
        return false;
    }

    void AddLeft()
    {
        var lastChild = loopTranfrom[0];
        var screenSize = Common.ScreenSize;
        var childPos = lastChild.position;
        var camPos = (Vector2)Camera.main.transform.position;
        var dis = 0.2f;
        if (childPos.x > camPos.x - (screenSize.x + dis))
        {
            var goChild = GameObject.Instantiate<GameObject>(lastChild.gameObject);
            goChild.transform.parent = lastChild.parent;
            var newChildPos = childPos;
            // The clone keeps the end child's y and z and sits size units further left. For
            // example, an end at x 2 with size 4 gives a clone at x -2.
            newChildPos.x -= size;
            goChild.transform.position = newChildPos;
            goChild.name = lastChild.name;
            loopTranfrom.Add(goChild.transform);
            // Add appends at the end; the sort moves the new left clone back to index 0.
            loopTranfrom.Sort((Transform x, Transform y) => x.position.x.CompareTo(y.position.x));
        }
    }

    void AddRight()
    {
        var lastChild = loopTranfrom[loopTranfrom.Count - 1];
        var screenSize = Common.ScreenSize;
        var childPos = lastChild.position;
        var camPos = (Vector2)Camera.main.transform.position;
        var dis = 0.2f;
        if (childPos.x < camPos.x + (screenSize.x + dis))
        {
            var goChild = GameObject.Instantiate<GameObject>(lastChild.gameObject);
            goChild.transform.parent = lastChild.parent;
            var newChildPos = childPos;
            newChildPos.x += size;
            goChild.transform.position = newChildPos;
            goChild.name = lastChild.name;
            loopTranfrom.Add(goChild.transform);
            loopTranfrom.Sort((Transform x, Transform y) => x.position.x.CompareTo(y.position.x));
        }
    }
}
