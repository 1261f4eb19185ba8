/*
 * Each frame lifts the object back to minHeight if it has dropped below it. When it collides with
 * anything tagged ground, it plays the landing clip and shows the smoke puff.
 */
using UnityEngine;

public class HighScore : MonoBehaviour {

    private AudioSource audioM;

    public AudioClip landSound; // ufoLanding

    public GameObject smokePuff;

    public float minHeight = 0.64f;

    // Use this for initialization
    void Start()
    {
        audioM = gameObject.GetComponent<AudioSource>(); // trophy audio manager
    }
    // Update is called once per frame
    void Update ()
    {
		if(gameObject.transform.position.y < minHeight)
        {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, minHeight, gameObject.transform.position.z);
        }
	}

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "ground") {
            audioM.PlayOneShot(landSound); // ufoLanding

            smokePuff.SetActive(true);

            // Sleeping the rigidbody stops its physics motion until something wakes it, so it
            // stays where it landed.
            GetComponent<Rigidbody>().Sleep();
        }
    }
}
