using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Takes the first inactive pooled cow and places it at this spawner's position and rotation; when
/// no entry is free, nothing spawns.
/// </summary>
public class CowRunningSpawner : MonoBehaviour
{
	public float cowSpeed = 5.5f;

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

	public CowRunningSpawner()
	{
	}

	private void OnEnable()
	{
		this.audioS = base.gameObject.GetComponent<AudioSource>();
		this.objectPool = GameObject.Find("GameMaster").GetComponent<ObjectPool>();
		// Spawning runs only in build index 3; elsewhere mainLevelController stays null, so Update
		// never stops anything.
		if (Application.loadedLevel == 3)
		{
			this.mainLevelController = GameObject.Find("ControlsCanvas").GetComponent<MainLevelCtl>();
			base.StartCoroutine("spawnCows");
		}
	}

	private void Update()
	{
		if (this.mainLevelController != null && this.mainLevelController.gameOver)
		{
			// Stopping by name works because the coroutine was started with the same string.
			base.StopCoroutine("spawnCows");
		}
	}

	public void spawnACow()
	{
		// The moo plays even when the pool has no free cow; mooSounds must not be empty.
		this.audioS.PlayOneShot(this.mooSounds[UnityEngine.Random.Range(0, (int)this.mooSounds.Length)]);
		for (int i = 0; i < this.objectPool.cowsRunningList.Count; i++)
		{
			if (!this.objectPool.cowsRunningList[i].activeInHierarchy)
			{
				this.objectPool.cowsRunningList[i].transform.position = base.transform.position;
				this.objectPool.cowsRunningList[i].transform.rotation = base.transform.rotation;
				this.objectPool.cowsRunningList[i].SetActive(true);
				this.objectPool.cowsRunningList[i].GetComponent<CowRunning>().isMoving = true;
				this.objectPool.cowsRunningList[i].GetComponent<CowRunning>().speed = this.cowSpeed;
				this.objectPool.cowsRunningList[i].GetComponent<CowRunning>().animationRun();
				break;
			}
		}
	}

	/// <summary>
	/// Places up to two cows at x offsets drawn between -10 and -15 and between -25 and -30, moving
	/// at cowSpeed.
	/// </summary>
	public void spawnInitialCars()
	{
		for (int i = 0; i < this.objectPool.cowsRunningList.Count; i++)
		{
			if (!this.objectPool.cowsRunningList[i].activeInHierarchy)
			{
				this.objectPool.cowsRunningList[i].transform.position = new Vector3(base.transform.localPosition.x + (float)UnityEngine.Random.Range(-10, -15), base.transform.position.y, base.transform.position.z);
				this.objectPool.cowsRunningList[i].transform.rotation = base.transform.rotation;
				this.objectPool.cowsRunningList[i].SetActive(true);
				this.objectPool.cowsRunningList[i].GetComponent<CowRunning>().isMoving = true;
				this.objectPool.cowsRunningList[i].GetComponent<CowRunning>().speed = this.cowSpeed;
				this.objectPool.cowsRunningList[i].GetComponent<CowRunning>().animationRun();
				break;
			}
		}
		// This loop finds a different free entry because the first cow is already active.
		for (int j = 0; j < this.objectPool.cowsRunningList.Count; j++)
		{
			if (!this.objectPool.cowsRunningList[j].activeInHierarchy)
			{
				this.objectPool.cowsRunningList[j].transform.position = new Vector3(base.transform.localPosition.x + (float)UnityEngine.Random.Range(-25, -30), base.transform.position.y, base.transform.position.z);
				this.objectPool.cowsRunningList[j].transform.rotation = base.transform.rotation;
				this.objectPool.cowsRunningList[j].SetActive(true);
				this.objectPool.cowsRunningList[j].GetComponent<CowRunning>().isMoving = true;
				this.objectPool.cowsRunningList[j].GetComponent<CowRunning>().speed = this.cowSpeed;
				this.objectPool.cowsRunningList[j].GetComponent<CowRunning>().animationRun();
				break;
			}
		}
	}

	private IEnumerator spawnCows()
	{
		while (true)
		{
			// The delay is a float between minST and maxST seconds, by default 2 to 15.
			yield return new WaitForSeconds(UnityEngine.Random.Range(this.minST, this.maxST));
			for (int i = 0; i < this.objectPool.cowsRunningList.Count; i++)
			{
				if (!this.objectPool.cowsRunningList[i].activeInHierarchy)
				{
					this.objectPool.cowsRunningList[i].transform.position = base.transform.position;
					this.objectPool.cowsRunningList[i].transform.rotation = base.transform.rotation;
					this.objectPool.cowsRunningList[i].SetActive(true);
					this.objectPool.cowsRunningList[i].GetComponent<CowRunning>().isMoving = true;
					this.objectPool.cowsRunningList[i].GetComponent<CowRunning>().speed = this.cowSpeed;
					this.objectPool.cowsRunningList[i].GetComponent<CowRunning>().animationRun();
					break;
				}
			}
		}
	}
}
