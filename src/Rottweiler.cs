/*
 * Runs a dog that idles until the player enters its trigger, then barks, emits particles and runs
 * toward the player. The chase ends after chaseTime seconds, when the player leaves the trigger or
 * touches the dog, or when the trigger meets an obstacle. The target is looked up only when the
 * loaded level index is 3, so in other levels a started chase is cancelled on the next physics
 * step.
 */
using System;
using System.Collections;
using UnityEngine;

public class Rottweiler : MonoBehaviour
{

		public GameObject dogGO;
		public GameObject particleGO;
		public float runSpeed = 1.0f;
		public float rotateSpeed = 2.5f;
		public float chaseTime = 3.0f;

		private Transform target;
		public bool chasing;
		public Texture2D[] textures;
		public GameObject dogModel;
		private AudioSource audioM;
		public AudioClip barkSound;

		// Use this for initialization
		void Start ()
		{

		}
	
		// Update is called once per frame
		void Update ()
		{
		}

		void OnEnable ()
		{
				audioM = gameObject.GetComponent<AudioSource> ();
				dogGO.GetComponent<Animation> () ["idle"].layer = 1;
				dogGO.GetComponent<Animation> () ["run"].layer = 1;
				dogGO.GetComponent<Animation> () ["wagtail"].layer = 1;
				dogGO.GetComponent<Animation> () ["walksniff"].layer = 1;
				dogGO.GetComponent<Animation> ().CrossFade ("idle");
				// In level 3 the dog also gets a random starting heading from 0 to 359 degrees.
				if (Application.loadedLevel == 3) {
						target = GameObject.Find ("GameHero").transform;
						transform.Rotate (new Vector3 (0, UnityEngine.Random.Range (0, 360), 0));
				}
				// Picks one texture at random on each enable, so textures must not be empty.
				dogModel.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = textures [UnityEngine.Random.Range (0, textures.Length)];
		}

		void FixedUpdate ()
		{
				if (chasing) {
						if (target != null) {
								transform.Translate (Vector3.forward * Time.deltaTime * runSpeed);

								Vector3 q = target.position - transform.position;
								// Flattening the offset makes the dog turn only around the
								// vertical axis.
								q.y = 0;
								Quaternion newRot = Quaternion.LookRotation (q);
								transform.rotation = Quaternion.Slerp (transform.rotation, newRot, rotateSpeed * Time.deltaTime);
						} if (target == null) {
								particleGO.GetComponent<ParticleSystem> ().enableEmission = false;
								dogGO.GetComponent<Animation> ().CrossFade ("idle");
								chasing = false;
						}
				}
		}

		void OnTriggerEnter (Collider other)
		{
				Debug.Log ("Player entered Dogs trigger");

				if (other.gameObject.tag == "Player") {
						// Timers from earlier entries keep running, so one of them can end this
						// chase sooner than chaseTime.
						StartCoroutine ("stopChaseTimer");
						particleGO.GetComponent<ParticleSystem> ().enableEmission = true;
						audioM.PlayOneShot (barkSound);
						dogGO.GetComponent<Animation> ().CrossFade ("run");
						chasing = true;
				} else if (other.gameObject.tag == "obstacle") {
						stopChase ();
				}
		}

		void OnTriggerExit (Collider other)
		{
				if (other.gameObject.tag == "Player") {
						stopChase ();

				}
		}
	
		void stopChase ()
		{
				Debug.Log ("Player exited Dogs trigger");

				particleGO.GetComponent<ParticleSystem> ().enableEmission = false;
				dogGO.GetComponent<Animation> ().CrossFade ("idle");
				chasing = false;
		}

		IEnumerator stopChaseTimer ()
		{
				yield return new WaitForSeconds (chaseTime);
				stopChase ();
		}

		void OnCollisionEnter (Collision collision)
		{
				if (collision.gameObject.tag == "Player") {
						stopChase ();
				}
		}

}
