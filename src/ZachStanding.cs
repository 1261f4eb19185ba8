using UnityEngine;

public class ZachStanding : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		// Needs an Animation component on this object with a "hold_pizza" clip.
		GetComponent<Animation>().Play("hold_pizza");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
