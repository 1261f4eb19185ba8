using UnityEngine;

/// <summary>
/// Eases the camera to a point behind and above curTarget and keeps it looking at the target.
/// </summary>
public class SmoothFollow2 : MonoBehaviour {

	public Transform curTarget;
	public float distance = 10f;
	public float height = 5f;
	public float damping = 2f;

	void LateUpdate () {
		if (curTarget == null) {
			return;
		}
		Vector3 wanted = curTarget.position - curTarget.forward * distance + Vector3.up * height;
		transform.position = Vector3.Lerp (transform.position, wanted, damping * Time.deltaTime);
		transform.LookAt (curTarget.position);
	}
}
