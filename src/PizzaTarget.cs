using UnityEngine;

/// <summary>
/// Its owner field is only checked for null before a delivery makes the customer dance.
/// </summary>
public class PizzaTarget : MonoBehaviour {

	public GameObject owner;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
