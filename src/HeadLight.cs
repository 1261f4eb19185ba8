/*
 * Keeps this light following the hero on x and z at its starting height. It switches itself off
 * when the level controller reports weather 1 or when ControlsCanvas has no MainLevelCtl.
 */
using UnityEngine;

public class HeadLight : MonoBehaviour
{
    float transformY;
    float transformZ;

    public Transform hero;
    private MainLevelCtl levelController;

    // Use this for initialization
    void Start() {
		transformY = transform.position.y;
		transformZ = transform.position.z;
        levelController = GameObject.Find("ControlsCanvas").GetComponent<MainLevelCtl>();

        if (levelController != null)
        {
            if (levelController.getCurrentWeather() == 1)
            {
                gameObject.SetActive(false);
            }
        }
        else {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update() {

		// The z lead grows with the hero's height above the stored y: a hero 2 units higher puts
		// the light 3.5 + 2 = 5.5 units ahead.
		transform.position = new Vector3(hero.position.x, transformY, hero.position.z + 3.5f + (hero.position.y - transformY));
	}

    void FixedUpdate() {

    }
}
