/*
 * Holds a street block's customer and pizza target. createOwner spawns a random customer prefab at
 * customerSpawnSpot and keeps it in owner; PizzaBox reaches that customer through this component
 * to start the dance. Disabling the block also hides its pizza target, if one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectScroller : MonoBehaviour {

	public GameObject[] customers;
	public Transform customerSpawnSpot;
	private GameObject targetPos;
	public StreeSpawner levelSpawner;
	public MainLevelCtl levelController;

	public GameObject owner;
	public GameObject pizzaTarget;

	int passBlockScoreValue = 1;
	public GameObject snapObject;


	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void createOwner ()
	{
		// Each call replaces the owner reference and spawns a new customer.
		owner = Instantiate (customers[Random.Range(0, customers.Length)], customerSpawnSpot.position, customerSpawnSpot.rotation)as GameObject;

	}


	void onEnable ()
	{
		levelSpawner = GameObject.Find("LevelSpawner").GetComponent<StreeSpawner>();
		levelController = GameObject.Find ("ControlsCanvas").GetComponent<MainLevelCtl> ();
		targetPos = GameObject.Find ("obstacleTarget");

	}

	void OnDisable ()
	{
		// The null check covers blocks that have no target assigned.
		if (pizzaTarget != null) 
		{
			pizzaTarget.SetActive(false);
		}

	}
}
