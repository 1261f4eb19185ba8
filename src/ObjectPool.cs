/*
 * Builds every reusable scene object once at start. Level blocks, roads, cars, rigid cars,
 * citizens, coins, straws, cows and pickups are each instantiated and parented under PoolHolder.
 * Each instance also gets a "_pool" name suffix, is deactivated and is stored in a per-kind list.
 * Once every list is filled, Start calls loadTitleScene on the GameMaster on this same object, so
 * the title scene loads only after pooling is done. disableObjects later uses the name suffix to
 * switch every pooled child off in one pass.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.SocialPlatforms;

public class ObjectPool : MonoBehaviour {

	/// <summary>
	/// This is the parent of every pooled instance, and disableObjects searches only below it.
	/// </summary>
	public Transform PoolHolder;

	//coins
	public GameObject coin;
	public List<GameObject> coinList;
	public int coinAmount = 5;

	//coffeeStrawObject
	public GameObject strawObject;
	public List<GameObject> strawList;
	public int strawAmount = 20;

	//cows
	public GameObject[] cowsRunning;
	public List<GameObject> cowsRunningList;
	public int cowRunningAmount = 40;

	///PickUps
	public List<GameObject> pickupList;
	public GameObject boostPad;
	public GameObject pizzaBox;
	public GameObject battery;
	/// <summary>
	/// Each of the three pickup prefabs gets this many copies. With 2, pickupList holds six entries
	/// in the order boost pads, batteries, pizza boxes.
	/// </summary>
	public int pickupAmount = 2;

	//cars
	public GameObject[] cars;
	public List<GameObject> carsList;
	/// <summary>
	/// This is the total number of cars, each built from a randomly chosen prefab, so a car type
	/// may appear many times or not at all.
	/// </summary>
	public int carPoolAmount = 60;

	//rigid cars
	public GameObject[] rigidCars;
	public List<GameObject> rigidCarsList;
	public int rigidCarPoolAmount  = 3;

	//citizens
	public GameObject[] wChars;
	public List<GameObject> wCharsList;
	public int wCharsAmount = 15;

	//levels
	public GameObject[] levelBlocksRes;
	public List<GameObject> levelBlockResList;
	public GameObject[] levelBlockBonus;
	public int levelBlockAmount = 2;

	public GameObject[] levelBlocksCity;
	public List<GameObject> levelBlockCityList;
	public int levelBlockCityAmount = 2;

	public GameObject[] levelBlockFarm;
	public List<GameObject> levelBlockFarmList;
	public int levelBlockFarmAmount = 5;

	public GameObject[] levelBlocksResRoads;
	public List<GameObject> levelBlockResRoadsList;
	/// <summary>
	/// The road loop overwrites this for every prefab, so its inspector value has no effect on
	/// pooling. Prefabs 0 and 1 get 6 copies and the rest get 2; five road prefabs give 6 + 6 + 2 +
	/// 2 + 2 = 18 pooled roads.
	/// </summary>
	public int roadAmount = 5;

	public GameObject[] levelBlocksFarmRoads;
	public List<GameObject> levelBlockFarmRoadsList;
	public int roadFarmAmount = 2;

	//boolean to see when loading is complete
	public bool allObjectsLoaded;



	void Awake()
	{
	}
	// Use this for initialization
	void Start () {

		//level setups
		levelBlockResList = new List<GameObject> (); 
		// Each prefab gets levelBlockAmount copies, grouped by prefab index. With three prefabs
		// and the default of 2, the list holds six blocks.
		for (var i = 0;i<levelBlocksRes.Length;i++) 
		{
			for (var n=0; n < levelBlockAmount; n++)
			{
				GameObject levelblock = (GameObject)Instantiate(levelBlocksRes[i]);
				levelblock.transform.SetParent(PoolHolder);
				// disableObjects matches on this suffix, so pooled objects must keep it in their
				// names.
				levelblock.name += "_pool";
				// The instance is deactivated before it is listed, so every pool entry starts
				// inactive.
				levelblock.SetActive(false);
				levelBlockResList.Add(levelblock);
			}
		}

		levelBlockCityList = new List<GameObject> (); 
		for (var i = 0;i<levelBlocksCity.Length;i++) 
		{
			for (var n=0; n < levelBlockCityAmount; n++)
			{
				GameObject levelblock = (GameObject)Instantiate(levelBlocksCity[i]);
				levelblock.transform.SetParent(PoolHolder);
				levelblock.name += "_pool";
				levelblock.SetActive(false);
				levelBlockCityList.Add(levelblock);
			}
		}

		levelBlockFarmList = new List<GameObject> (); 
		for (var i = 0;i<levelBlockFarm.Length;i++) 
		{
			for (var n=0; n < levelBlockFarmAmount; n++)
			{
				GameObject levelblock = (GameObject)Instantiate(levelBlockFarm[i]);
				levelblock.transform.SetParent(PoolHolder);
				levelblock.name += "_pool";
				levelblock.SetActive(false);
				levelBlockFarmList.Add(levelblock);
			}
		}

		levelBlockResRoadsList = new List<GameObject> (); 
		for (var i = 0;i<levelBlocksResRoads.Length;i++) 
		{
			//for crossroads, need more variety
			if (i == 0 || i == 1) 
			{
				roadAmount = 6;
			}
			//rest of roads can be less frequent
			else
			{
				roadAmount = 2;
			}

			for (var n=0; n < roadAmount; n++)
			{
				GameObject levelblock = (GameObject)Instantiate(levelBlocksResRoads[i]);
				levelblock.transform.SetParent(PoolHolder);
				levelblock.name += "_pool";
				levelblock.SetActive(false);
				levelBlockResRoadsList.Add(levelblock);
			}
		}

		levelBlockFarmRoadsList = new List<GameObject> (); 
		for (var i = 0;i<levelBlocksFarmRoads.Length;i++) 
		{
			for (var n=0; n < roadFarmAmount; n++)
			{
				GameObject levelblock = (GameObject)Instantiate(levelBlocksFarmRoads[i]);
				levelblock.transform.SetParent(PoolHolder);
				levelblock.name += "_pool";
				levelblock.SetActive(false);
				levelBlockFarmRoadsList.Add(levelblock);
			}
		}


		//cars
		carsList = new List<GameObject> ();
		for (var i = 0; i < carPoolAmount; i++) 
		{
			// Random is qualified here because the System import also brings in a Random type. The
			// int overload excludes its maximum, so any index from 0 to Length - 1 can be chosen;
			// an empty array throws.
			GameObject car = (GameObject)Instantiate(cars[UnityEngine.Random.Range(0, cars.Length)]);
			car.transform.SetParent(PoolHolder);
			car.name += "_pool";
			car.SetActive(false);
			carsList.Add(car);
		}

		//railCars
		rigidCarsList = new List<GameObject> ();
		for (var i = 0; i < rigidCarPoolAmount; i++) 
		{
			GameObject Rcar = (GameObject)Instantiate(rigidCars[UnityEngine.Random.Range(0, rigidCars.Length)]);
			Rcar.transform.SetParent(PoolHolder);
			Rcar.name += "_pool";
			Rcar.SetActive(false);
			rigidCarsList.Add(Rcar);
		}

		//chars
		wCharsList = new List<GameObject> ();
		for (var i = 0; i < wCharsAmount; i++)
		{
			GameObject wCh = (GameObject)Instantiate(wChars[UnityEngine.Random.Range(0, wChars.Length)]);
			wCh.transform.SetParent(PoolHolder);
			wCh.name += "_pool";
			wCh.SetActive(false);
			wCharsList.Add(wCh);
		}

		//coins
		coinList = new List<GameObject> ();
		for(var i = 0; i < coinAmount; i++)
		{
			GameObject goldCoin = (GameObject)Instantiate(coin);
			goldCoin.transform.SetParent(PoolHolder);
			goldCoin.name += "_pool";
			goldCoin.SetActive(false);
			coinList.Add(goldCoin);
			
		}

		//straw
		strawList = new List<GameObject> ();
		for(var i = 0; i < strawAmount; i++)
		{
			GameObject strawInstance = (GameObject)Instantiate(strawObject);
			strawInstance.transform.SetParent(PoolHolder);
			strawInstance.name += "_pool";
			strawInstance.SetActive(false);
			strawList.Add(strawInstance);
		}

		//cowsRunning
		cowsRunningList = new List<GameObject> ();
		for(var i = 0; i < cowRunningAmount; i++)
		{
			GameObject cowRun = (GameObject)Instantiate(cowsRunning[UnityEngine.Random.Range(0, cowsRunning.Length)]);
			cowRun.transform.SetParent(PoolHolder);
			cowRun.name += "_pool";
			cowRun.SetActive(false);
			cowsRunningList.Add(cowRun);
		}

		//PickUp
		pickupList = new List<GameObject> ();
		for(var i = 0; i < pickupAmount; i++)
		{
			GameObject pickup = (GameObject)Instantiate(boostPad);
			pickup.transform.SetParent(PoolHolder);
			pickup.name += "_pool";
			pickup.SetActive(false);
			pickupList.Add(pickup);
		}

		//PickUp
		for(var i = 0; i < pickupAmount; i++)
		{
			GameObject pickup = (GameObject)Instantiate(battery);
			pickup.transform.SetParent(PoolHolder);
			pickup.name += "_pool";
			pickup.SetActive(false);
			pickupList.Add(pickup);
		}
		
		//PickUp
		for(var i = 0; i < pickupAmount; i++)
		{
			GameObject pickup = (GameObject)Instantiate(pizzaBox);
			pickup.transform.SetParent(PoolHolder);
			pickup.name += "_pool";
			pickup.SetActive(false);
			pickupList.Add(pickup);
		}


		//once all objects are spawned, load the menu
		GetComponent<GameMaster> ().loadTitleScene ();

	}

	public void disableObjects ()
	{
		// GetComponentsInChildren returns an array, so this test passes whenever PoolHolder
		// exists. The result leaves out inactive children, which is harmless because they are
		// already off.
		if (PoolHolder.GetComponentsInChildren<Transform> () != null)
		{
			Transform[] allChildren = PoolHolder.GetComponentsInChildren<Transform>();
			
			foreach (Transform child in allChildren)
			{
				if (child.gameObject.name.Contains("_pool"))

					{
					child.gameObject.SetActive(false);
				}
			}
		}

		// The holder is reactivated after its pooled children are switched off, so entries enabled
		// later can appear.
		PoolHolder.gameObject.SetActive (true);
	}
}
