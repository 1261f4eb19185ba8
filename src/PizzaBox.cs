/*
 * Simulates a thrown pizza. Start scales the sideways toss by the pizza-toss upgrade, applies
 * three forces and records the spawn time. Hitting a "pizzatarget" trigger pays a random tip,
 * counts a delivery, adds score from the flight time and may flag a new high score. It then hides
 * the target and removes the pizza. Touching the ground leaves a splat and removes the pizza.
 */
using UnityEngine;
using System.Collections;

public class PizzaBox : MonoBehaviour {

	public GameMaster gameMaster;
	float tossForce = 300f;

	public GameObject highscoreObject, splattObject, successObject;
	public StreeSpawner streetSpawner;
	public MainLevelCtl levelController;

	private float initializationTime;
	private Rigidbody rb;

	float minTip = 1f;
	float maxTip = 4f;

	//sounds
	private AudioSource audioM;
	public AudioClip throwSound;
	public AudioClip successSound;
	// Use this for initialization
	void Start () 
	{
		gameMaster = GameObject.Find ("GameMaster").GetComponent<GameMaster> ();
		// Each upgrade level adds 6% to the toss force. For example, level 5 gives 300 × 0.3 + 300
		// = 390.
		tossForce = (gameMaster.upgradePizzaToss * 0.06f) * tossForce + tossForce;
		initializationTime = Time.timeSinceLevelLoad;
		audioM = gameObject.GetComponent<AudioSource> ();
		audioM.PlayOneShot (throwSound);

		levelController = GameObject.Find ("ControlsCanvas").GetComponent<MainLevelCtl> ();
		streetSpawner = GameObject.Find("LevelSpawner").GetComponent<StreeSpawner>();
		rb = GetComponent<Rigidbody>();
		
		rb.AddRelativeForce(-transform.right * tossForce);
		rb.AddRelativeForce(transform.up * 250);
		rb.AddRelativeForce(transform.forward * 225);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate()
	{
	}


	IEnumerator autoDestroy()
	{
		yield return new WaitForSeconds(5f);
		Destroy(gameObject);
	}


	void OnTriggerEnter (Collider other) 
	{
		if (other.gameObject.tag == "pizzatarget")
		{
			//trigger animation for YAY-BUCKS
			if (other.gameObject.GetComponent<PizzaTarget>() != null)
			{
				// The owner is looked up through the target's parent ObjectScroller, so the target
				// must sit directly under that block.
				if (other.gameObject.GetComponent<PizzaTarget>().owner != null)
				{
					other.transform.parent.gameObject.GetComponent<ObjectScroller>().owner.GetComponent<OldLadyPizzaTarget>().startDancing();
				}
			}

			Instantiate(successObject, other.gameObject.transform.position, new Quaternion(0, 0, 0, 0));
			// The float Random.Range result is truncated, so the range 1 to 4 pays 1, 2 or 3
			// bucks, and pays 4 only when exactly 4 is returned.
			levelController.bucks += (int)Random.Range(minTip, maxTip);
			levelController.pizzasDelivered ++;
			// Score grows with flight time. A pizza that lands 1.5 s after spawning adds 15.
			levelController.score += (int)(10f * (Time.timeSinceLevelLoad - initializationTime));
			levelController.updateScore ();
			// highScoreSet stops blowScoreText from repeating while the flag stays true.
			if (levelController.score > gameMaster.highScore && levelController.highScoreSet == false)
			{
				levelController.blowScoreText();
				levelController.highScoreSet = true;
				levelController.updateScore ();
			}
			// The target is disabled so it cannot take a second delivery, and then the pizza is
			// destroyed.
			other.gameObject.SetActive(false);
			Destroy(gameObject);
		}
	}


	void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.tag == "ground") 
		{
			Instantiate(splattObject, transform.position, transform.rotation);
			Destroy(gameObject);

		}


	}
}
