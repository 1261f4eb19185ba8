/*
 * Turns this object every frame to face target while one is assigned, without moving it.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Transform target;
	public float distance;
	public float height;

	void Start () {
	
	}
	
	void Update () {
		if(target != null){
			transform.LookAt(target.transform.position);
		}
	}
}
