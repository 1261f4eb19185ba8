/*
 * On each enable, runs the Animator at a random whole speed from 0 to 1999 for half a second, then
 * settles it to between 1 and 1.5.
 */
using System;
using System.Collections;
using UnityEngine;

public class RandomStartFrame : MonoBehaviour
{
		private Animator animator;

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
				animator = GetComponent<Animator> ();
				animator.speed = UnityEngine.Random.Range (0, 2000);
				StartCoroutine ("normalizeTime");
		}

		IEnumerator normalizeTime ()
		{
				yield return new WaitForSeconds (0.5f);
				animator.speed = UnityEngine.Random.Range (1f, 1.5f);
		}
}
