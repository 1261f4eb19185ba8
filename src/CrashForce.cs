using System.Collections;
using UnityEngine;

public class CrashForce : MonoBehaviour
{
	public bool pushing = true;

	public CrashForce()
	{
	}

	/// <summary>
	/// For the first 0.5 seconds, each physics step lifts and spins the wreck.
	/// </summary>
	private void FixedUpdate()
	{
		if (this.pushing)
		{
			base.GetComponent<Rigidbody>().AddForce(0f, 700f, 300f);
			base.GetComponent<Rigidbody>().AddTorque(-base.transform.right * 1000f);
		}
	}

	private void Start()
	{
		base.StartCoroutine("pushTimer");
	}

	private IEnumerator pushTimer()
	{
		yield return new WaitForSeconds(0.5f);
		this.pushing = false;
	}
}
