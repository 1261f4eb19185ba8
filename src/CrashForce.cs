/*
 * For half a second after Start, each physics step pushes the rigidbody up and forward in world
 * space and pitches it about its negative right axis.
 */
using System.Collections;
using UnityEngine;

public class CrashForce : MonoBehaviour
{
	public bool pushing = true;

	private void FixedUpdate()
	{
		if (pushing)
		{
			GetComponent<Rigidbody>().AddForce(0f, 700f, 300f);
			GetComponent<Rigidbody>().AddTorque(-transform.right * 1000f);
		}
	}

	private void Start()
	{
		StartCoroutine("pushTimer");
	}

	private IEnumerator pushTimer()
	{
		yield return new WaitForSeconds(0.5f);
		pushing = false;
	}
}
