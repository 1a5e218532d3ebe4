/*
 * Spawns enemies under this object at random intervals while the game is playing and no boss is
 * alive, keeping at most five in the list. Each spawn clones a random prefab from listGORandoms
 * and makes it Blue or Red, or a boss when EnemyInfo has one queued. Entries for destroyed enemies
 * are dropped, at most one per frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyGroup : MonoBehaviour {
	public List<GameObject> listGORandoms;

	private List<GameObject> listEnemys;

	private float timeCount = 0;
	private float timeNextEnemy = 0;
	private int maxEnemy = 5;

	void Start() {
		listEnemys = new List<GameObject>();
		timeNextEnemy = Random.Range(3.0f, 4.0f);
	}
	
	void Update() {
		if(!GameStage.IsPlaying())
			return;
		timeCount += Time.deltaTime;
		if(timeCount > timeNextEnemy && !EnemyInfo.IsBoss){
			timeCount = 0.0f;
			timeNextEnemy = Random.Range(0.0f, 3.0f);
			AddEnemy();
		}
		listEnemys.Remove(listEnemys.Find(go => go == null));
    }
	
	private void AddEnemy()
	{
		if (listEnemys.Count < maxEnemy) {
			int randomType = Random.Range (0, listGORandoms.Count);
			GameObject go = Instantiate (listGORandoms [randomType]);
			go.transform.parent = transform;
			listEnemys.Add (go);
			//Boss1 & Boss2
			Enemy.EnemyType type = (Enemy.EnemyType)Random.Range (0, 2);
			if (EnemyInfo.AddBoss) {
				// Bosses spawned since Init are counted from 0, so the first three are Boss1 and
				// later ones Boss2.
				type = EnemyInfo.NumberBoss > 2 ? Enemy.EnemyType.Boss2 : Enemy.EnemyType.Boss1;
				EnemyInfo.AddBoss = false;
				EnemyInfo.NumberBoss ++;
				EnemyInfo.IsBoss = true;
			}
			Enemy objEnemy = go.GetComponent<Enemy> ();
			objEnemy.Type = type;
		}
	}
}
