/*
 * Animates a spawned customer. Start puts four named clips on layer 1, cross-fades to the clip
 * chosen by defaultAnimation and gives the mesh a random texture. If autoDisable is set, Start
 * also destroys the object after 15 seconds. startDancing plays a cheer and cross-fades to the
 * dancing clip; PizzaBox calls it when a pizza reaches this customer's target.
 */
using UnityEngine;

public class OldLadyPizzaTarget : MonoBehaviour {

	public GameObject oldLadyGO;
	public Texture2D[] textures;
	public GameObject meshObj;
	public int defaultAnimation = 1;
	public bool autoDisable = true;

	private AudioSource audioM;
	public AudioClip yaySound;

	// Use this for initialization
	void Start () 
	{
		audioM = gameObject.GetComponent<AudioSource> ();
		// All four clips share one layer, so each CrossFade fades out whichever of the others is
		// playing.
		oldLadyGO.GetComponent<Animation>()["idle"].layer = 1;
		oldLadyGO.GetComponent<Animation>()["waving"].layer = 1;
		oldLadyGO.GetComponent<Animation>()["walking"].layer = 1;
		oldLadyGO.GetComponent<Animation>()["dancing"].layer = 1;
		// A value of 1, or any unlisted value, waves; 2 idles, 3 walks and 4 dances.
		switch (defaultAnimation) {
		case 1:
			oldLadyGO.GetComponent<Animation>().CrossFade("waving");
			break;
		case 2:
			oldLadyGO.GetComponent<Animation>().CrossFade("idle");
			break;
		case 3:
			oldLadyGO.GetComponent<Animation>().CrossFade("walking");
			break;

		case 4:
			oldLadyGO.GetComponent<Animation>().CrossFade("dancing");
			break;
		default:
			oldLadyGO.GetComponent<Animation>().CrossFade("waving");
			break;
		}

		// Reading .material gives this renderer its own material copy, so the texture change
		// affects only this customer.
		meshObj.GetComponent<SkinnedMeshRenderer>().material.mainTexture = textures [Random.Range (0, textures.Length)];

		if (autoDisable == true)
			Destroy (gameObject, 15f);
	}

	public void startDancing()
	{
		audioM.PlayOneShot (yaySound);
		oldLadyGO.GetComponent<Animation>().CrossFade("dancing");
	}

	// Update is called once per frame
	void Update () {
		
		
	}
}
