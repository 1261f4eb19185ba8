/*
 * Places cars from the GameMaster's ObjectPool at this spawner's position and rotation. On enable
 * it picks a mode: in scene 3, above level 1, side spawners start a timed loop and pre-place two
 * cars; an against spawner places one rigid-body car; in any other scene the timed loop runs. Each
 * placement takes the first inactive pooled car and sets it moving at carSpeed, and places nothing
 * when every pooled car is active. Update stops the loop once the level controller reports game
 * over.
 */
using UnityEngine;
using System.Collections;

public class CarSpawner : MonoBehaviour {
	MainLevelCtl mainLevelController;
	public bool mainlevelagainst = false;
	public bool mainlevelwith = false;
	public bool mainlevelsideleft = false;
	public bool mainlevelsideright = false;

	ObjectPool objectPool;
	
	public float carSpeed = 5.5f;
	
	public float minST = 2f;
	public float maxST = 15f;
	
	void OnEnable () {
		objectPool = GameObject.Find ("GameMaster").GetComponent<ObjectPool>();
		if (Application.loadedLevel == 3) {
			mainLevelController = GameObject.Find ("ControlsCanvas").GetComponent<MainLevelCtl>();
			if (mainLevelController.getCurrentLevel() != 1) {
				if (mainlevelsideright == true || mainlevelsideleft == true) {
					StartCoroutine("spawnCars");
					spawnInitialCars ();
					// Returning here means a side spawner never also places a rigid car, even when
					// mainlevelagainst is set.
					return;
				}
			}
			
			if (mainlevelagainst == true) {
				spawnARigidCar ();
			}
		} else {
			//spawnCars
			StartCoroutine("spawnCars");
		}
	}
	
	void Update () {
		if(mainLevelController != null) {
			if (mainLevelController.gameOver) {
				// Outside scene 3 mainLevelController is never assigned, so there the loop keeps
				// running.
				StopCoroutine("spawnCars");
			}
		}
	}
	
	public void spawnInitialCars () {
		for (int i = 0; i < objectPool.carsList.Count; i++) {
			if (!objectPool.carsList[i].activeInHierarchy){
				// The first car is offset about 10 to 15 units along negative x and the second 25
				// to 30, so the road starts with traffic.
				objectPool.carsList[i].transform.position = new Vector3(transform.position.x + Random.Range(-10,-15) ,transform.position.y,transform.position.z);
				objectPool.carsList[i].transform.rotation = transform.rotation;
				objectPool.carsList[i].SetActive(true);
				objectPool.carsList[i].GetComponent<Car>().isMoving = true;
				objectPool.carsList[i].GetComponent<Car>().speed = carSpeed;
				break;
			}
		}
		
		// The car placed by the first loop is now active, so this loop finds a different inactive
		// one.
		for (int i = 0; i < objectPool.carsList.Count; i++) {
			if (!objectPool.carsList[i].activeInHierarchy){
				objectPool.carsList[i].transform.position = new Vector3(transform.position.x + Random.Range(-25,-30),transform.position.y,transform.position.z);
				objectPool.carsList[i].transform.rotation = transform.rotation;
				objectPool.carsList[i].SetActive(true);
				objectPool.carsList[i].GetComponent<Car>().isMoving = true;
				objectPool.carsList[i].GetComponent<Car>().speed = carSpeed;
				break;
			}
		}
	}
	
	public void spawnACar () {
		for (int i = 0; i < objectPool.carsList.Count; i++) {
			if (!objectPool.carsList[i].activeInHierarchy){
				objectPool.carsList[i].transform.position = transform.position;
				objectPool.carsList[i].transform.rotation = transform.rotation;
				objectPool.carsList[i].SetActive(true);
				objectPool.carsList[i].GetComponent<Car>().isMoving = true;
				objectPool.carsList[i].GetComponent<Car>().speed = carSpeed;
				break;
			}
		}
	}
	
	public void spawnARigidCar () {
		for (int i = 0; i < objectPool.rigidCarsList.Count; i++) {
			if (!objectPool.rigidCarsList[i].activeInHierarchy){
				objectPool.rigidCarsList[i].transform.position = transform.position;
				objectPool.rigidCarsList[i].transform.rotation = transform.rotation;
				objectPool.rigidCarsList[i].SetActive(true);
				objectPool.rigidCarsList[i].GetComponent<CarWithRigidBody>().isMoving = true;
				objectPool.rigidCarsList[i].GetComponent<CarWithRigidBody>().speed = carSpeed;
				break;
			}
		}
	}
	
	IEnumerator spawnCars()
	{
		while(true){
			// The wait comes before the first placement, so the first car appears between minST
			// and maxST seconds after enabling, 2 to 15 s by default.
			yield return new WaitForSeconds(Random.Range(minST,maxST));
			for (int i = 0; i < objectPool.carsList.Count; i++) {
				if (!objectPool.carsList[i].activeInHierarchy){
					objectPool.carsList[i].transform.position = transform.position;
					objectPool.carsList[i].transform.rotation = transform.rotation;
					objectPool.carsList[i].SetActive(true);
					objectPool.carsList[i].GetComponent<Car>().isMoving = true;
					objectPool.carsList[i].GetComponent<Car>().speed = carSpeed;
					break;
				}
			}
		}
	}
}
