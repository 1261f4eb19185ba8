/*
 * Routes the player's collisions and trigger contacts, by the other object's tag, to the
 * HeroController on this object's parent, which must exist whenever a listed tag is matched.
 * Obstacles crash the hero and destroy this object, packs get pushed away, pickups are reported
 * and hidden, and triggers report being busted or boosted.
 */
using UnityEngine;

public class PlayerCollider : MonoBehaviour
{
    MainLevelCtl levelController;

    // Use this for initialization
    void Start()
    {
        levelController = GameObject.Find("ControlsCanvas").GetComponent<MainLevelCtl>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnCollisionEnter(Collision collision)
    {
        // Any of the three obstacle tags ends the run, and destroying this object stops all
        // further contact handling here.
        if (collision.gameObject.tag == "obstacle" || collision.gameObject.tag == "obstaclecar" || collision.gameObject.tag == "obstaclebuilding")
        {
            transform.parent.GetComponent<HeroController>().playerCrash();
            Destroy(this.gameObject);
        }
        else if (collision.gameObject.tag == "pack")
        {
            // The force is the player-to-pack offset times 200, so a pack 0.5 units away gets a
            // push of 100 along that line.
            collision.gameObject.GetComponent<Rigidbody>().AddForceAtPosition((collision.gameObject.transform.position - this.transform.position) * 200f, this.transform.position);
        }
        else if (collision.gameObject.tag == "pizzaPickup")
        {
            transform.parent.GetComponent<HeroController>().refillPizzas();
            collision.gameObject.SetActive(false);
        }
        else if (collision.gameObject.tag == "batteryPickup")
        {
            transform.parent.GetComponent<HeroController>().rechargeBattery();
            collision.gameObject.SetActive(false);
        }
        else if (collision.gameObject.tag == "CoinPickup")
        {
            transform.parent.GetComponent<HeroController>().pickupCoin();
            collision.gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "bustedBox")
        {
            transform.parent.GetComponent<HeroController>().playerBusted();
        } else if (other.gameObject.tag == "boostpad")
        {
            transform.parent.GetComponent<HeroController>().boostPad();
        }
    }
}
