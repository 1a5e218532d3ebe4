/*
 * Keeps a row of ground tiles cloned from cloneGO around the camera's x, spaced size apart at
 * height posY. listGOs stays sorted left to right: Right works on its last tile and Left on its
 * first. Each call either adds one tile next to its end while that slot is within two screen
 * half-widths of the camera, or destroys the end tile once the slot lies beyond three.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroundGroupControl : MonoBehaviour
{
    public GameObject cloneGO;
    List<GameObject> listGOs;
    public float size;
    public float posY;
    // Use this for initialization
    void Start()
    {
        listGOs = new List<GameObject>();
        // With an empty list, the first call places a tile at the camera's x. The ten rounds then
        // build up to ten tiles per side before physics runs.
        for (int i = 0; i < 10; ++i)
        {
            Right();
            Left();
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        Right();
        Left();
    }

    void Right()
    {
        var camPos = Camera.main.transform.position.x;
        var posX = camPos;
        if (listGOs.Count > 0)
        {
            var preGo = listGOs[listGOs.Count - 1];
            posX = preGo.transform.position.x + size;
            // posX is where the next tile would go. An end tile is therefore dropped when that
            // slot is past three half-widths, and only one tile changes per call.
            if (posX > camPos + 3 * Common.ScreenSize.x)
            {
                listGOs.RemoveAt(listGOs.Count - 1);
                GameObject.Destroy(preGo);
                return;
            }
        }
        if(posX < camPos + 2 * Common.ScreenSize.x)
        {
            var go = GameObject.Instantiate<GameObject>(cloneGO);
            go.transform.parent = transform;
            var itemPos = go.transform.position;
            itemPos.x = posX; itemPos.y = posY;
            itemPos.z = transform.position.z;
            go.transform.position = itemPos;
            listGOs.Add(go);
        }
    }

    void Left()
    {
        var camPos = Camera.main.transform.position.x;
        var posX = camPos;
        if (listGOs.Count > 0)
        {
            var preGo = listGOs[0];
            posX = preGo.transform.position.x - size;
            if (posX < camPos - 3 * Common.ScreenSize.x)
            {
                listGOs.RemoveAt(0);
                GameObject.Destroy(preGo);
                return;
            }
        }
        if (posX > camPos - 2 * Common.ScreenSize.x)
        {
            var go = GameObject.Instantiate<GameObject>(cloneGO);
            go.transform.parent = transform;
            var itemPos = go.transform.position;
            itemPos.x = posX; itemPos.y = posY;
            itemPos.z = transform.position.z;
            go.transform.position = itemPos;
            // Inserting at the front keeps the list sorted by x.
            listGOs.Insert(0, go);
        }
    }
}
