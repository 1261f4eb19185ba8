using UnityEngine;

public class SpawnPickupAtPoint : MonoBehaviour
{
	public GameObject batteryObj;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//enable objects
	void OnEnable(){
		batteryObj.SetActive(true);
	}
}
