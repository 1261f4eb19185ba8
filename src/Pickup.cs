/*
 * Keeps the object at or above minHeight, shifts it 2 units back on z while an obstacle lies up to
 * 10 units below, and hides it on a level 3 game over. Its first ground hit plays the land sound,
 * and each ground hit shows smoke and sleeps the rigidbody. Each enable schedules hiding in 10
 * seconds, which disabling cancels.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {

	AudioSource audioM;
	public AudioClip landSound;
	public GameObject smokePuff;
	public MainLevelCtl mainLevelCtl;
	bool landed;

	public float minHeight = 0.64f;


	void Start () {
		audioM = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (transform.position.y < minHeight) {
			transform.position = new Vector3(transform.position.x,minHeight,transform.position.z);
		}
		
		// for gameover prevention of obstacles attaching to orb
		RaycastHit hit = new RaycastHit();
		// Local down, so the ray tilts with the object's rotation.
		Vector3 fwd = transform.TransformDirection(-Vector3.up);
		if (Physics.Raycast(transform.position, fwd, out hit, 10)) {

			if (hit.collider.tag == "obstacle") {
				transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 2);
			}
		}

		if (isActiveAndEnabled && Application.loadedLevel == 3  && mainLevelCtl.gameOver) {
			gameObject.SetActive(false);
		}
	}

	public void OnCollisionEnter(Collision collision) {

		if (collision.gameObject.tag == "ground") {

			if (!landed) {
				audioM.PlayOneShot(landSound);
			}

			smokePuff.SetActive(true);
		
			landed = true;
			GetComponent<Rigidbody>().Sleep();
		}
	}

	void OnEnable() {
					// The controller is fetched only in level 3, and the Update check tests the
					// level before reading it.
					if (Application.loadedLevel == 3) {
						mainLevelCtl = GameObject.Find ("ControlsCanvas").GetComponent<MainLevelCtl> ();
					}

						Invoke("Destroy", 10);
			
	}

	void Destroy() {
			gameObject.SetActive(false);
		}
	
	void OnDisable() {	
		CancelInvoke();
	}

	
}
