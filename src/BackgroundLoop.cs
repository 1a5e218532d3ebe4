/*
 * Scrolls loopChild sideways by a step each frame and wraps its children so they keep cycling
 * around this object's position. With moveToCamera set, the step runs against the direction this
 * object moved since the last frame and is zero when it did not move. Otherwise it is the fixed
 * speed per frame.
 */
using UnityEngine;

public class BackgroundLoop : MonoBehaviour
{
    public Transform loopChild;
    public float speed = 2f;
    public bool moveToCamera = false;
    public float deltaMove = 1.5f;
    float oldX;

    // Use this for initialization
    void Start()
    {
        // Converts the wrap distance from screen half-widths to world units. For example, 1.5 with
        // ScreenSize.x of 5 gives 7.5.
        deltaMove *= Common.ScreenSize.x;
        oldX = transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        float sp = speed;
        var pos = loopChild.position;

        if (moveToCamera)
        {
            float deta = transform.position.x - oldX;
            if (deta == 0)
            {
                sp = 0;
            }
            else
            {
                // Moving left (deta below zero) scrolls right, and moving right scrolls left.
                sp = (deta < 0) ? speed : -speed;
            }
        }
        pos.x += sp;
        loopChild.position = pos;

        foreach (Transform child in loopChild)
        {
            
            Check(child.gameObject, sp);
        }

        oldX = transform.position.x;
    }

    /// <summary>
    /// Only the edge ahead of the scroll direction is checked: a child past it by more than
    /// deltaMove jumps to the opposite side.
    /// </summary>
    void Check(GameObject go, float sp)
    {
        var childPos = go.transform.position;

        if (sp > 0)
        {
            if (childPos.x > transform.position.x + deltaMove)
            {
                childPos.x = transform.position.x - deltaMove;
                go.transform.position = childPos;
            }
        }
        if (sp < 0)
        {
            if (childPos.x < transform.position.x - deltaMove)
            {
                childPos.x = transform.position.x + deltaMove;
                go.transform.position = childPos;
            }
        }
        
    }
}
