/*
 * After a random delay, picks random entries from the GameMaster pool's character list until it
 * finds an inactive one. It then moves that character to this spawner's position and rotation and
 * activates it.
 */
using System.Collections;
using UnityEngine;

public class SpawnCharacter : MonoBehaviour
{
	ObjectPool objectPool;
	// Use this for initialization
	void Start ()
	{
		// Requires a scene object named GameMaster with an ObjectPool component.
		objectPool = GameObject.Find("GameMaster").GetComponent<ObjectPool>();
		StartCoroutine("spawnCharacter");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//Coroutine -----------
	IEnumerator spawnCharacter(){
		// Integer Random.Range excludes its maximum, so the delay is 0 or 1 second.
		yield return new WaitForSeconds(Random.Range(0, 2));
		var spawned = false;
		while(!spawned){
			// Any random index that is already active is simply retried within the same frame.
			var i = Random.Range(0, objectPool.wCharsList.Count);
			if(objectPool.wCharsList[i].activeInHierarchy == false){
				objectPool.wCharsList[i].transform.position = transform.position;
				objectPool.wCharsList[i].transform.rotation = transform.rotation;
				objectPool.wCharsList[i].SetActive(true);
				spawned = true;
			}
		}
	}
}
