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

	public CowStanding()
	{
	}

	private void Destroy()
	{
		base.gameObject.SetActive(false);
	}

	private void OnDisable()
	{
		base.CancelInvoke();
	}

	private void OnEnable()
	{
		this.cowGObj.GetComponent<Animation>()["idle"].layer = 1;
		this.cowGObj.GetComponent<Animation>()["walking"].layer = 1;
		this.cowGObj.GetComponent<Animation>()["running"].layer = 1;
		this.cowGObj.GetComponent<Animation>().CrossFade("idle");
		// Each activation from the pool picks a random skin, and textures must not be empty;
		// reading material gives this renderer its own copy.
		this.cowModel.GetComponent<SkinnedMeshRenderer>().material.mainTexture = this.textures[UnityEngine.Random.Range(0, (int)this.textures.Length)];
		// Hidden after 20 seconds; OnDisable drops the pending timer.
		base.Invoke("Destroy", 20f);
	}

	private void Start()
	{
		this.levelController = GameObject.Find("ControlsCanvas").GetComponent<MainLevelCtl>();
	}

	private void Update()
	{
	}
}
