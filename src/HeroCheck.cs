/*
 * Hit area that trails the hero. Each frame it moves to heroTranform's position and drops one
 * destroyed entry from listEnemyConnect, while the trigger callbacks add and remove Enemy-tagged
 * objects. Hero switches between normalBox and sitBox by stage and reads the list when the knife
 * lands.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroCheck : MonoBehaviour {
    public BoxCollider2D normalBox;
    public BoxCollider2D sitBox;
    public Transform heroTranform;
    public List<GameObject> listEnemyConnect;

    #region inital
    // Use this for initialization
    void Start () {
        listEnemyConnect = new List<GameObject>();
    }
    #endregion

    // Update is called once per frame
    void Update () {
        transform.position = heroTranform.position;
        listEnemyConnect.Remove(listEnemyConnect.Find(go => go == null));
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Enemy")
        {
            listEnemyConnect.Add(coll.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Enemy")
        {
            listEnemyConnect.Remove( coll.gameObject);
        }
    }
}
