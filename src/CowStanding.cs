/*
 * Prepares a pooled standing cow each time it is enabled. It puts the idle, walking and running
 * clips on layer 1, crossfades to idle and gives the model a random texture from textures. It then
 * deactivates the object after 20 seconds unless it is disabled first.
 */
using System;
using UnityEngine;

public class CowStanding : MonoBehaviour
{
	private MainLevelCtl levelController;

	public GameObject cowGObj;

	public float speed = 5.5f;

	public bool isMoving;

	public Texture2D[] textures;

	public GameObject cowModel;

	private void Destroy()
	{
		gameObject.SetActive(false);
	}

	private void OnDisable()
	{
		CancelInvoke();
	}

	private void OnEnable()
	{
		cowGObj.GetComponent<Animation>()["idle"].layer = 1;
		cowGObj.GetComponent<Animation>()["walking"].layer = 1;
		cowGObj.GetComponent<Animation>()["running"].layer = 1;
		cowGObj.GetComponent<Animation>().CrossFade("idle");
		cowModel.GetComponent<SkinnedMeshRenderer>().material.mainTexture = textures[UnityEngine.Random.Range(0, textures.Length)];
		Invoke("Destroy", 20f);
	}

	private void Start()
	{
		levelController = GameObject.Find("ControlsCanvas").GetComponent<MainLevelCtl>();
	}

	private void Update()
	{
	}
}
