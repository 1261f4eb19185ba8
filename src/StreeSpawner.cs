/*
 * Builds the road ahead of the player by activating pooled block objects end to end, each placed
 * 9.6 units further along z than previousBlock, with the spawner's own transform moved onto the
 * newest piece. loadSettings reads one row of the level table, picks the prefab arrays for the
 * area, chooses which houses get delivery targets and lays out the first three pieces. Each call
 * to loadLevelContent then adds three more pieces until housesToBuild is reached, and after that
 * places the finish piece once and adds filler blocks. The pool lookup in Awake must happen before
 * any spawning, since every spawn method reads objectPool. Two coroutines drop pickups and coins
 * ahead of the hero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class StreeSpawner : MonoBehaviour 
{
	public Transform street;
	public GameObject highscoreObj;
	public Transform heroObj;

	public float areaTimer = 30f;

	private GameObject[] curLevelArray;
	private GameObject[] curLevelStreetsArray;
	
	public GameObject[] levelBlockStreets;
	public GameObject[] levelBlockStreetsCity;
	public GameObject[] levelBlockStreetsFarm;
	public GameObject[] levelBlockStreetsBonus;

	public GameObject[] levelBlocksRes;
	public GameObject[] levelBlocksCity;
	public GameObject[] levelBlockFarm;
	public GameObject[] levelBlockBonus;
	
	public GameObject pizzaPlaceFinish;
	
	public GameObject[] pickups;
	public Transform[] pickupsXs;
	
	/// <summary>
	/// The piece the next one is placed after. It must reference an object before the first spawn,
	/// because every placement reads its z position.
	/// </summary>
	public GameObject previousBlock;
	
	/// <summary>
	/// Pieces placed since the last road segment; reaching 3 (or 2 in areas 3 and 4) turns the next
	/// piece into a road, which resets it to 0.
	/// </summary>
	public float streetCount = 0f;
	
	public int houseDeliveries = 0;
	public int housesToBuild;
	public int housesBuilt = 0;
	
	/// <summary>
	/// Index range into the pooled block lists used by spawnABlock and spawnAFinishBlock; the upper
	/// bound is exclusive.
	/// </summary>
	private int maxBlockIndex = 4;
	private int minBlockIndex = 0;
	
	private int minRoadBlockIndex = 0;
	private int maxRoadBlockIndex = 0;
	private int maxRoads = 1;
	
	private int curRoadCount = 0;
	
	/// <summary>
	/// housesBuilt values whose block gets a delivery target, filled by setTargetIndexes.
	/// </summary>
	private int[] possibleInts;
	
	public float levelSpeed = 0.02f;
	
	private int[,] levelSettings;
	private int currentArea = 1;
	private int currentLevel = 1;
	
	private int baseArraySize = 10;
	
	private MainLevelCtl mainLevelController;
	private ObjectPool objectPool;
	
	private AudioSource audioM;
	public AudioClip boostSound;
	public AudioClip cuteSound;
	
	private bool finishLineSpawned = false;

	public void Awake()
	{
		objectPool = GameObject.Find("GameMaster").GetComponent<ObjectPool>();

	}
	
	// Use this for initialization
	void Start ()
	{
		mainLevelController = GameObject.Find ("ControlsCanvas").GetComponent<MainLevelCtl>();
		
		audioM = gameObject.GetComponent<AudioSource>();
		audioM.Stop();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public float getLevelSpeed()
	{
		return levelSpeed;
	}
	
	public void loadSettings()
	{
		// Looks the controller up again so this method does not depend on Start having run.
		mainLevelController = GameObject.Find ("ControlsCanvas").GetComponent<MainLevelCtl>();
		currentLevel = mainLevelController.getCurrentLevel();

		levelSettings = mainLevelController.getLevelArray();
		
		// Columns read from the level row: 0 deliveries, 2 houses, 3 area, 4 and 5 block range, 6
		// road count, 7 and 8 road range; column 1 is not read here.
		houseDeliveries = levelSettings[currentLevel, 0];
		housesToBuild = levelSettings[currentLevel, 2];
		currentArea = levelSettings[currentLevel, 3];
		
		minBlockIndex = levelSettings[currentLevel, 4];
		maxBlockIndex = levelSettings[currentLevel, 5];
		
		maxRoads = levelSettings[currentLevel, 6];
		minRoadBlockIndex = levelSettings[currentLevel, 7];
		maxRoadBlockIndex = levelSettings[currentLevel, 8];
		
		// An area outside 1 to 4 leaves both arrays as they were.
		if(currentArea == 1)
		{
			curLevelArray = levelBlocksRes;
			curLevelStreetsArray = levelBlockStreets;
		}
		else if(currentArea == 2)
		{
			curLevelArray = levelBlocksCity;
			curLevelStreetsArray = levelBlockStreetsCity;			
		}
		else if(currentArea == 3)
		{
			curLevelArray = levelBlockFarm;
			curLevelStreetsArray = levelBlockStreetsFarm;			
		}
		else if(currentArea == 4)
		{
			curLevelArray = levelBlockBonus;
			curLevelStreetsArray = levelBlockStreetsBonus;			
		}
		
		// Targets must be chosen before any block spawns, because spawnABlock checks possibleInts
		// as each house is placed.
		setTargetIndexes();
		loadInitialBlocks();
		
	}
	
	void spawnNextRoadSegment(List<GameObject> levelBlockList)
	{
		int numberRoundabout = 0;
		
		if(maxRoads>1)
		{
			// The float overload truncated to int gives 1 to maxRoads, e.g. maxRoads 3 gives
			// Random.Range(1, 3.9) and so 1, 2 or 3 road pieces.
			numberRoundabout = (int)Random.Range(1f, maxRoads+0.9f);
		}
		else
		{
			numberRoundabout = maxRoads;
		}
		
		while(curRoadCount<numberRoundabout)
		{
			bool alreadySpawned = false;
			while(!alreadySpawned)
			{
				// The int overload excludes the upper bound, so maxRoadBlockIndex must be above
				// minRoadBlockIndex and no greater than the list length. If every block in that
				// range is active, this loop never ends and the frame hangs.
				int blockIndex = Random.Range(minRoadBlockIndex, maxRoadBlockIndex);
				if(levelBlockList[blockIndex].activeInHierarchy != true)
				{
					levelBlockList[blockIndex].transform.position = new Vector3(0, 0, previousBlock.transform.position.z + 9.6f);
					levelBlockList[blockIndex].transform.rotation = transform.rotation;
					levelBlockList[blockIndex].SetActive(true);
					
					previousBlock = levelBlockList[blockIndex];
					
					alreadySpawned = true;
					
					transform.position = previousBlock.transform.position;
					curRoadCount++;
				}
				
			}
		}
		
		// Both counters reset even when maxRoads is 0 and no road was placed.
		curRoadCount = 0;
		streetCount = 0f;
	}
	
	public void startPizzaPickups()
	{
		// Started by name so stopPizzaPickups can stop them by the same strings.
		StartCoroutine ("spawnPizzaPickups");
		StartCoroutine ("spawnCoins");
	}
	
	public void stopPizzaPickups()
	{
		StopCoroutine ("spawnPizzaPickups");
		StopCoroutine ("spawnCoins");
	}
	
	IEnumerator spawnPizzaPickups()
	{
		while(true)
		{
			// The int overload excludes 10, so the wait is 7, 8 or 9 seconds.
			yield return new WaitForSeconds (Random.Range(7, 10));
			bool spawned = false;
			// This loop only exits once it finds an inactive pickup, so at least one must be free.
			while(!spawned)
			{
				int index = Random.Range(0, objectPool.pickupList.Count);
				if(objectPool.pickupList[index].activeInHierarchy != true)
				{
					// Drops the pickup in a random lane, 10 units above the spawner and 22 units
					// ahead of the hero.
					objectPool.pickupList[index].transform.position = new Vector3(pickupsXs[Random.Range(0, pickupsXs.Length)].position.x, transform.position.y + 10f, heroObj.position.z + 22f);
					objectPool.pickupList[index].transform.rotation = transform.rotation;
					objectPool.pickupList[index].SetActive(true);
					
					spawned = true;
				}
			
			}
		}
	}
	
	IEnumerator spawnCoins()
	{
		while(true)
		{
			// Waits 3 or 4 seconds; each round activates the first inactive coin, or none if all
			// are in use.
			yield return new WaitForSeconds (Random.Range(3, 5));
			
			for(int i = 0; i < objectPool.coinList.Count; i++)
			{
				if(objectPool.coinList[i].activeInHierarchy != true)
				{
					objectPool.coinList[i].transform.position = new Vector3(pickupsXs[Random.Range(0, pickupsXs.Length)].position.x, transform.position.y + 10f, heroObj.position.z + 22f);
					objectPool.coinList[i].transform.rotation = transform.rotation;
					objectPool.coinList[i].SetActive(true);
					
					break;
				}
		
			}
			
		}
	
	}
	
	public void spawnHighScoreObj()
	{
		// Creates a new instance on every call rather than taking one from the pool.
		Instantiate (highscoreObj, new Vector3(0, transform.position.y + 10f, heroObj.position.z + 15f), transform.rotation);
		
	}
	
	// Do physics engine updates here
	void FixedUpdate ()
	{
		
	}
	
	public void setTargetIndexes()
	{
		//Random blocks that will have houses------------------------------------
    	int[] values = Enumerable.Range(0, housesToBuild).ToArray();

	    // Implementation of Fisher-Yates shuffle
	    for (int i = values.Length - 1; i > 0; i--) 
	    {
	        int swapIndex = Random.Range(0, i + 1);
	        int tmp = values[i];
	        values[i] = values[swapIndex];
	        values[swapIndex] = tmp;
	    }
	
    	// Keeps the first houseDeliveries shuffled values, so the targets are distinct; e.g.
    	// housesToBuild 5 and houseDeliveries 2 could give {3, 0}. houseDeliveries must not exceed
    	// housesToBuild.
    	possibleInts = new int[houseDeliveries];
    	
	    for (int i = 0; i < houseDeliveries; i++)
	        possibleInts[i] = values[i];  
		//-----------------------------------------------------------------------
		
		Debug.Log("House Index: ");
		foreach (int value in possibleInts)
		{
			Debug.Log ("1: " + value);
		}
		
	}
	
	public void loadInitialBlocks()
	{
		for(int z = 0; z < 3; z++)
		{
			streetCount++;
			
			// With streetCount starting at 0, areas 1 and 2 give block, block, road; areas 3 and 4
			// give block, road, block, road.
			if(streetCount >= 3f && ((currentArea == 1) || (currentArea == 2)))
			{
				spawnNextRoadSegment(objectPool.levelBlockResRoadsList);
			}
			else if(streetCount >= 2f && (currentArea == 3))
			{
				spawnNextRoadSegment(objectPool.levelBlockFarmRoadsList);
			}
			else if(streetCount >= 2f && (currentArea == 4))
			{
				// Random.Range(0, 1.9) truncated gives 0 or 1, choosing each road list about
				// evenly.
				int randomRoadPicker = (int)Random.Range(0f, 1.9f);
				
				if(randomRoadPicker == 0)
				{
					spawnNextRoadSegment(objectPool.levelBlockResRoadsList);
				}
				else if(randomRoadPicker == 1)
				{
					spawnNextRoadSegment(objectPool.levelBlockFarmRoadsList);
				}
			}
			else
			{	
				if(currentArea == 1)
				{
					spawnABlock(objectPool.levelBlockResList);
				}
				else if(currentArea == 2)
				{
					spawnABlock(objectPool.levelBlockCityList);
				}
				else if(currentArea == 3)
				{
					spawnABlock(objectPool.levelBlockFarmList);
				}
				else if(currentArea == 4)
				{
					int randomAreaPicker = (int)Random.Range(0f, 1.9f);
					
					if(randomAreaPicker == 0)
					{
						spawnABlock(objectPool.levelBlockCityList);
					}
					else if(randomAreaPicker == 1)
					{
						spawnABlock(objectPool.levelBlockResList);
					}
				}
				
				// Only house blocks are counted in housesBuilt; road pieces move the spawner
				// inside spawnNextRoadSegment.
				transform.position = previousBlock.transform.position;
				
				// Incremented after spawnABlock, so the first house is compared against
				// possibleInts as 0.
				housesBuilt++;
			}
		}
	}
	

	public void loadLevelContent()
	{
		// The limit is checked once per call, so a batch of three can take housesBuilt past
		// housesToBuild.
		if(housesBuilt < housesToBuild)
		{
			for(int z = 0; z < 3; z++)
			{
				streetCount++;
				
				if(streetCount >= 3f && ((currentArea == 1) || (currentArea == 2)))
				{
					spawnNextRoadSegment(objectPool.levelBlockResRoadsList);
				}
				else if(streetCount >= 2f && (currentArea == 3))
				{
					spawnNextRoadSegment(objectPool.levelBlockFarmRoadsList);
				}
				else if(streetCount >= 2f && (currentArea == 4))
				{
					int randomRoadPicker = (int)Random.Range(0f, 1.9f);
					
					if(randomRoadPicker == 0)
					{
						spawnNextRoadSegment(objectPool.levelBlockResRoadsList);
					}
					else if(randomRoadPicker == 1)
					{
						spawnNextRoadSegment(objectPool.levelBlockFarmRoadsList);
					}
				}
				else
				{	
					if(currentArea == 1)
					{
						spawnABlock(objectPool.levelBlockResList);
					}
					else if(currentArea == 2)
					{
						spawnABlock(objectPool.levelBlockCityList);
					}
					else if(currentArea == 3)
					{
						spawnABlock(objectPool.levelBlockFarmList);
					}
					else if(currentArea == 4)
					{
						int randomAreaPicker = (int)Random.Range(0f, 1.9f);
						
						if(randomAreaPicker == 0)
						{
							spawnABlock(objectPool.levelBlockCityList);
						}
						else if(randomAreaPicker == 1)
						{
							spawnABlock(objectPool.levelBlockResList);
						}
					}
					
					transform.position = previousBlock.transform.position;
					
					housesBuilt++;
				}
				
			}
		}
		else if(housesBuilt >= housesToBuild)
		{
			if(finishLineSpawned != true)
			{
				// Placed once, directly after the last piece, and linked to it through snapObject.
				GameObject pizzaPlace = Instantiate (pizzaPlaceFinish, new Vector3(0, 0, previousBlock.transform.position.z + 9.6f), transform.rotation) as GameObject;
				
				pizzaPlace.GetComponent<ObjectScroller>().snapObject = previousBlock;
			
				previousBlock = pizzaPlace;	
				
				finishLineSpawned = true;	
				
				transform.position = previousBlock.transform.position;
			}
		
			// After the finish piece, every call adds up to three filler blocks; housesBuilt no
			// longer changes.
			for(int x = 0; x < 3; x++)
			{
				if(currentArea == 1)
				{
					spawnAFinishBlock(objectPool.levelBlockResList);
				}
				else if(currentArea == 2)
				{
					spawnAFinishBlock(objectPool.levelBlockCityList);
				}
				else if(currentArea == 3)
				{
					// Area 3 takes its filler from the residential list.
					spawnAFinishBlock(objectPool.levelBlockResList);
				}
				else if(currentArea == 4)
				{
					// Area 4 goes through spawnABlock here, so a filler can still get a target if
					// the final housesBuilt value is in possibleInts.
					int randomAreaPicker = (int)Random.Range(0f, 1.9f);
					
					if(randomAreaPicker == 0)
					{
						spawnABlock(objectPool.levelBlockCityList);
					}
					else if(randomAreaPicker == 1)
					{
						spawnABlock(objectPool.levelBlockResList);
					}
				}
				
				transform.position = previousBlock.transform.position;
			}
		}
	}
	
	/// <summary>
	/// Retries random indexes until it finds an inactive block, so at least one block in the range
	/// must be free. It does not move the spawner or count the house; its callers do both.
	/// </summary>
	private void spawnABlock(List<GameObject> levelBlockList)
	{
		bool alreadySpawned = false;
		while(!alreadySpawned)
		{
			int blockIndex = Random.Range(minBlockIndex, maxBlockIndex);
			if(levelBlockList[blockIndex].activeInHierarchy != true)
			{
				levelBlockList[blockIndex].transform.position = new Vector3(0, 0, previousBlock.transform.position.z + 9.6f);
				levelBlockList[blockIndex].transform.rotation = transform.rotation;
				levelBlockList[blockIndex].SetActive(true);
				
				previousBlock = levelBlockList[blockIndex];
				
				if(possibleInts.Contains(housesBuilt))
				{
					// The block must have a child named PizzaTarget, which gets the owner created
					// on the block's scroller.
					levelBlockList[blockIndex].GetComponent<ObjectScroller>().createOwner();
					levelBlockList[blockIndex].transform.FindChild("PizzaTarget").gameObject.SetActive(true);
					levelBlockList[blockIndex].transform.FindChild("PizzaTarget").gameObject.GetComponent<PizzaTarget>().owner = levelBlockList[blockIndex].GetComponent<ObjectScroller>().owner;
				
				}
				
				alreadySpawned = true;
			}
		
		}
	
	}
	
	/// <summary>
	/// Unlike spawnABlock, it never attaches a delivery target and never retries.
	/// </summary>
	private void spawnAFinishBlock(List<GameObject> levelBlockList)
	{
		// Filler blocks take the first inactive pool entry from minBlockIndex up to maxBlockIndex.
		// When none is free, nothing is placed and previousBlock stays the same.
		for(int i = minBlockIndex; i < maxBlockIndex; i++)
		{	
			if(levelBlockList[i].activeInHierarchy != true)
			{
				levelBlockList[i].transform.position = new Vector3(0, 0, previousBlock.transform.position.z + 9.6f);
				levelBlockList[i].transform.rotation = transform.rotation;
				levelBlockList[i].SetActive(true);
				
				previousBlock = levelBlockList[i];
				break;

			}
			
		}
		
	}

}
