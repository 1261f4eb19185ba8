/*
 * Tracks the colliders inside this trigger. Each frame it sets clear to false while any tracked
 * collider is tagged obstaclecar.
 */
using UnityEngine;
using System.Collections.Generic;

public class Intersection : MonoBehaviour {

    public bool clear;
    public List<Collider> triggerList = new List<Collider>();

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        // Starting at true means an empty list, or one holding only destroyed colliders, reports
        // clear.
        clear = true;

        foreach(Collider x in triggerList)
        {
            if(x != null && x.gameObject.tag == "obstaclecar")
            {
                clear = false;
                break;
            }
            else
            {
                clear = true;
            }
        }

    }

    void OnTriggerEnter(Collider other)
    {
        // The Contains check keeps each collider listed once, so a single exit removes it.
        if(!triggerList.Contains(other))
        {
            triggerList.Add(other);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (triggerList.Contains(other))
        {
            triggerList.Remove(other);
        }
    }
}
