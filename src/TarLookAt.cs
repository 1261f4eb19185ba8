using UnityEngine;

public class TarLookAt : MonoBehaviour
{
	/// <summary>
	/// Nothing in this class reads target.
	/// </summary>
	public Transform target;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
