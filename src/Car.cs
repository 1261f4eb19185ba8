using UnityEngine;

/// <summary>
/// A pooled car: drives forward at its speed while isMoving, stops when the level is over and
/// turns itself off after 20 seconds so that its pool entry comes free again.
/// </summary>
public class Car : MonoBehaviour {

	public bool isMoving;
	public float speed = 5.5f;
	MainLevelCtl levelController;

	void OnEnable () {
		if (Application.loadedLevel == 3) {
			levelController = GameObject.Find ("ControlsCanvas").GetComponent<MainLevelCtl> ();
		}
		Invoke ("Destroy", 20f);
	}

	void Update () {
		if (levelController != null && levelController.gameOver) {
			isMoving = false;
		}
		if (isMoving) {
			transform.Translate (Vector3.forward * speed * Time.deltaTime);
		}
	}

	void Destroy () {
		gameObject.SetActive (false);
	}

	void OnDisable () {
		CancelInvoke ();
	}
}
