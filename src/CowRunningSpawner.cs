/*
 * Activates inactive cows from the ObjectPool's cowsRunningList. Each one is placed at this
 * spawner's position and rotation, set moving at cowSpeed and switched to the running clip. In
 * scene index 3, a coroutine repeats this after a random wait between minST and maxST seconds, and
 * Update stops it once the level controller reports game over. spawnACow does a single spawn with
 * a random moo sound, and spawnInitialCars places up to two cows offset toward negative x. When no
 * pooled cow is inactive, a spawn does nothing.
 */
using System;
using System.Collections;
using UnityEngine;

public class CowRunningSpawner : MonoBehaviour
{
	public float cowSpeed = 5.5f;

	/// <summary>
	/// Lower bound in seconds of the random wait between timed spawns; maxST is the upper bound.
	/// </summary>
	public float minST = 2f;

	public float maxST = 15f;

	private MainLevelCtl mainLevelController;

	public bool mainlevelagainst;

	public bool mainlevelwith;

	public bool mainlevelsideleft;

	public bool mainlevelsideright;

	private ObjectPool objectPool;

	public AudioClip[] mooSounds;

	private AudioSource audioS;

	private void OnEnable()
	{
		audioS = gameObject.GetComponent<AudioSource>();
		// The pool is found by object name, so an object named GameMaster must exist whenever this
		// spawner is enabled.
		objectPool = GameObject.Find("GameMaster").GetComponent<ObjectPool>();
		// Only scene build index 3 looks up the controller and starts timed spawning.
		if (Application.loadedLevel == 3)
		{
			mainLevelController = GameObject.Find("ControlsCanvas").GetComponent<MainLevelCtl>();
			StartCoroutine("spawnCows");
		}
	}

	private void Update()
	{
		if (mainLevelController != null && mainLevelController.gameOver)
		{
			// This runs every frame after game over, and the name must match the string passed to
			// StartCoroutine.
			StopCoroutine("spawnCows");
		}
	}

	public void spawnACow()
	{
		// The int overload of Random.Range excludes its upper bound, so the index stays inside
		// mooSounds, which needs at least one clip.
		audioS.PlayOneShot(mooSounds[UnityEngine.Random.Range(0, mooSounds.Length)]);
		for (int i = 0; i < objectPool.cowsRunningList.Count; i++)
		{
			if (!objectPool.cowsRunningList[i].activeInHierarchy)
			{
				objectPool.cowsRunningList[i].transform.position = transform.position;
				objectPool.cowsRunningList[i].transform.rotation = transform.rotation;
				// The cow is activated before isMoving and the animation are set, so
				// CowRunning.OnEnable's idle crossfade runs first and animationRun then replaces
				// it.
				objectPool.cowsRunningList[i].SetActive(true);
				objectPool.cowsRunningList[i].GetComponent<CowRunning>().isMoving = true;
				objectPool.cowsRunningList[i].GetComponent<CowRunning>().speed = cowSpeed;
				objectPool.cowsRunningList[i].GetComponent<CowRunning>().animationRun();
				// Stops at the first inactive cow, so each call reuses at most one.
				break;
			}
		}
	}

	public void spawnInitialCars()
	{
		for (int i = 0; i < objectPool.cowsRunningList.Count; i++)
		{
			if (!objectPool.cowsRunningList[i].activeInHierarchy)
			{
				objectPool.cowsRunningList[i].transform.position = new Vector3(transform.localPosition.x + UnityEngine.Random.Range(-10, -15), transform.position.y, transform.position.z);
				objectPool.cowsRunningList[i].transform.rotation = transform.rotation;
				objectPool.cowsRunningList[i].SetActive(true);
				objectPool.cowsRunningList[i].GetComponent<CowRunning>().isMoving = true;
				objectPool.cowsRunningList[i].GetComponent<CowRunning>().speed = cowSpeed;
				objectPool.cowsRunningList[i].GetComponent<CowRunning>().animationRun();
				break;
			}
		}
		// The cow chosen above is now active, so this second pass takes the next inactive one and
		// places it further toward negative x.
		for (int j = 0; j < objectPool.cowsRunningList.Count; j++)
		{
			if (!objectPool.cowsRunningList[j].activeInHierarchy)
			{
				objectPool.cowsRunningList[j].transform.position = new Vector3(transform.localPosition.x + UnityEngine.Random.Range(-25, -30), transform.position.y, transform.position.z);
				objectPool.cowsRunningList[j].transform.rotation = transform.rotation;
				objectPool.cowsRunningList[j].SetActive(true);
				objectPool.cowsRunningList[j].GetComponent<CowRunning>().isMoving = true;
				objectPool.cowsRunningList[j].GetComponent<CowRunning>().speed = cowSpeed;
				objectPool.cowsRunningList[j].GetComponent<CowRunning>().animationRun();
				break;
			}
		}
	}

	private IEnumerator spawnCows()
	{
		while (true)
		{
			// The wait comes before each spawn, so even the first cow appears only after one
			// random delay.
			yield return new WaitForSeconds(UnityEngine.Random.Range(minST, maxST));
			for (int i = 0; i < objectPool.cowsRunningList.Count; i++)
			{
				if (!objectPool.cowsRunningList[i].activeInHierarchy)
				{
					objectPool.cowsRunningList[i].transform.position = transform.position;
					objectPool.cowsRunningList[i].transform.rotation = transform.rotation;
					objectPool.cowsRunningList[i].SetActive(true);
					objectPool.cowsRunningList[i].GetComponent<CowRunning>().isMoving = true;
					objectPool.cowsRunningList[i].GetComponent<CowRunning>().speed = cowSpeed;
					objectPool.cowsRunningList[i].GetComponent<CowRunning>().animationRun();
					break;
				}
			}
		}
	}
}
