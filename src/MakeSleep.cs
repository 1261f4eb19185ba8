using UnityEngine;

/// <summary>
/// On contact with the hero ragdoll, puts its rigidbody to sleep so it stops moving.
/// </summary>
public class MakeSleep : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "heroRagDoll") {
			Debug.Log("hit");
			collision.gameObject.GetComponent<Rigidbody>().Sleep(); 
		}
	}
}
