/*
 * Walks the object forward each frame at speed units per second. Each enable puts four clips on
 * layer 1, crossfades to walking, picks a random texture and schedules deactivation in 15 seconds.
 * Disabling cancels that timer, so a re-enabled object starts a fresh one.
 */
using UnityEngine;

public class OldLadyWalking : MonoBehaviour {
	public GameObject oldLadyGO;
	public Texture2D[] textures;
	public GameObject meshObj;
	public float speed = 1.0f;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	
		transform.Translate(Vector3.forward * Time.deltaTime * speed);
	}

	void OnEnable() {

		oldLadyGO.GetComponent<Animation>() ["idle"].layer = 1;
		oldLadyGO.GetComponent<Animation>() ["waving"].layer = 1;
		oldLadyGO.GetComponent<Animation>() ["walking"].layer = 1;
		oldLadyGO.GetComponent<Animation>() ["dancing"].layer = 1;
		oldLadyGO.GetComponent<Animation>().CrossFade ("walking");

		meshObj.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = textures [Random.Range (0, textures.Length)];
		Invoke("Destroy", 15);
	}

	void Destroy() {
		gameObject.SetActive (false);
	}

	void OnDisable() {
		CancelInvoke ();
	}
}
