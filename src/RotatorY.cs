using UnityEngine;

public class RotatorY : MonoBehaviour
{
	public float speed = 1.0f;
	public float direction = 1.0f;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void FixedUpdate ()
	{

		// Speed is degrees per second around local up; a direction of -1 reverses the spin.
		transform.Rotate (direction * Vector3.up * (speed * Time.deltaTime));
	}
}
