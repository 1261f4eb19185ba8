using UnityEngine;

public class MoveRamp : MonoBehaviour {

	public GameObject ramp;
	public Transform[] rampTransforms;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each time the piece is reused, the ramp moves to one of the preset transforms chosen at
	/// random.
	/// </summary>
	void OnEnable ()
	{
		ramp.transform.position = rampTransforms[Random.Range(0, rampTransforms.Length)].position;
	}
}
