/*
 * Spawns one random prefab from cars here on start; the int range excludes cars.Length.
 */
using UnityEngine;

public class CarSpawnerParked : MonoBehaviour {

	public GameObject[] cars;

	void Start () {
		Instantiate (cars[Random.Range(0, cars.Length)], transform.position, transform.rotation);
	}
	
	void Update () {
	
	}
}
