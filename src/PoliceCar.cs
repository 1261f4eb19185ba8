/*
 * Drives a police car that starts chasing once the player leaves its trigger volume. It steers
 * toward the player at a fixed height until the level controller reports game over. Obstacles it
 * hits are hidden and marked with a puff taken from a small pool built at start.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoliceCar : MonoBehaviour {
	public float speed = 9f;
	public GameObject sirenLight;
	public MainLevelCtl mainLevelCtl;
	private Transform target;
	public bool following;
	private float constantHeight = 0.24f;

	public GameObject puffEffect;
	public List <GameObject> poofObjList;

	public int puffAmount = 4;
	// Use this for initialization
	void Start () {
			mainLevelCtl= GameObject.Find ("ControlsCanvas").GetComponent<MainLevelCtl>();
			poofObjList = new List<GameObject>();
			// Builds puffAmount inactive puff effects under the PoofParent child so that each hit
			// reuses one.
			for (int i = 0; i < puffAmount; i++)
			{
					GameObject puff = Instantiate (puffEffect) as GameObject;
					puff.transform.SetParent (transform.FindChild ("PoofParent"));
					puff.transform.position = transform.FindChild ("PoofParent").position;
					puff.SetActive (false);
					poofObjList.Add (puff);
			}
	}

	void FixedUpdate()
	{
		if (mainLevelCtl.gameOver)
		{
			following = false;
		}
		
		
		if (following && target != null) {
			Vector3 _direction = (target.position - transform.position).normalized;
			
			Quaternion _lookRotation = Quaternion.LookRotation(_direction);
			// Slerp takes Time.deltaTime times 4 of the remaining turn each step, so with a 0.02
			// step the car covers 8% of the angle.
			transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * 4);
			transform.position += transform.forward * speed * Time.deltaTime;
			// Pins the car to height 0.24, whatever the forward move did to y.
			transform.position = new Vector3 (transform.position.x, constantHeight, transform.position.z);
			transform.rotation = new Quaternion (0f, transform.rotation.y, transform.rotation.z, transform.rotation.w);
			
		}
	}

	void LateUpdate(){
	}


	void OnCollisionEnter(Collision collision) {

			if (collision.gameObject.tag == "obstacle")
			{
					collision.gameObject.SetActive (false);
					// Shows the first inactive puff; if every pooled puff is already active, this
					// hit shows none.
					for (int i = 0; i < poofObjList.Count; i++) {
							if (!poofObjList[i].activeInHierarchy) {
									poofObjList[i].SetActive (true);
									break;
							}
					}
			}
			else if (collision.gameObject.tag== "obstaclecar"){
					// Car obstacles are hidden through the collider's parent object, not the
					// collided object itself.
					collision.transform.parent.gameObject.SetActive (false);
					for (int i = 0; i < poofObjList.Count; i++) {
							if (!poofObjList[i].activeInHierarchy) {
									poofObjList[i].SetActive (true);
									break;
							}
					}
			}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			target = other.transform;
			GetComponent<AudioSource>().enabled = true;
			following = true;
			sirenLight.SetActive(true);
		}
	}
	
}
