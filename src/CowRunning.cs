/*
 * Drives one pooled cow. Each frame it moves forward at speed while isMoving is set, and it
 * deactivates itself 20 seconds after being enabled or once its x leaves the range -32 to 28. On
 * game over it stops, cancels the pending timer and crossfades back to idle.
 */
using UnityEngine;

public class CowRunning : MonoBehaviour
{
	private MainLevelCtl levelController;

	public GameObject cowGObj;

	private Vector3 moveDirection;

	public float speed = 1f;

	public bool isMoving;

	public void animationRun()
	{
		cowGObj.GetComponent<Animation>().CrossFade("running");
	}

	private void Destroy()
	{
		gameObject.SetActive(false);
	}

	private void OnDisable()
	{
		// Clears the 20-second timer so an old call cannot disable the cow after it is
		// reactivated.
		CancelInvoke();
	}

	private void OnEnable()
	{
		cowGObj.GetComponent<Animation>()["idle"].layer = 1;
		cowGObj.GetComponent<Animation>()["walking"].layer = 1;
		cowGObj.GetComponent<Animation>()["running"].layer = 1;
		cowGObj.GetComponent<Animation>().CrossFade("idle");
		Invoke("Destroy", 20f);
	}

	private void Start()
	{
		levelController = GameObject.Find("ControlsCanvas").GetComponent<MainLevelCtl>();
	}

	private void Update()
	{
		if (isMoving)
		{
			moveDirection = Vector3.forward;
			moveDirection *= speed;
			transform.Translate(moveDirection * Time.deltaTime);
		}
		if (levelController != null && levelController.gameOver)
		{
			isMoving = false;
			CancelInvoke();
			cowGObj.GetComponent<Animation>().CrossFade("idle");
		}
		if (transform.position.x < -32f)
		{
			Invoke("Destroy", 0f);
		}
		else if (transform.position.x > 28f)
		{
			Invoke("Destroy", 0f);
		}
	}
}
