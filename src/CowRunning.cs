using UnityEngine;

public class CowRunning : MonoBehaviour
{
	private MainLevelCtl levelController;

	public GameObject cowGObj;

	private Vector3 moveDirection;

	public float speed = 1f;

	public bool isMoving;

	public CowRunning()
	{
	}

	public void animationRun()
	{
		this.cowGObj.GetComponent<Animation>().CrossFade("running");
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
		// Pooled cows hide themselves after 20 seconds; OnDisable cancels this, so a reused cow
		// starts a fresh timer.
		base.Invoke("Destroy", 20f);
	}

	private void Start()
	{
		this.levelController = GameObject.Find("ControlsCanvas").GetComponent<MainLevelCtl>();
	}

	private void Update()
	{
		if (this.isMoving)
		{
			this.moveDirection = Vector3.forward;
			this.moveDirection *= this.speed;
			base.transform.Translate(this.moveDirection * Time.deltaTime);
		}
		// After game over the cow freezes in idle and its 20 second expiry is dropped.
		if (this.levelController != null && this.levelController.gameOver)
		{
			this.isMoving = false;
			base.CancelInvoke();
			this.cowGObj.GetComponent<Animation>().CrossFade("idle");
		}
		// Past x -32 or 28 the cow is hidden and its pool entry becomes free.
		if (base.transform.position.x < -32f)
		{
			base.Invoke("Destroy", 0f);
		}
		else if (base.transform.position.x > 28f)
		{
			base.Invoke("Destroy", 0f);
		}
	}
}
