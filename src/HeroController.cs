using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The rider on "GameHero": rides forward along +z while the level runs, steers on the
/// "Horizontal" axis and uses up its battery as it rides, stopping when it is flat. Throws
/// pizzas and takes the contacts that PlayerCollider passes on.
/// </summary>
public class HeroController : MonoBehaviour {

	public float speed = 8f;
	public float steerSpeed = 6f;
	public float boostSpeed = 8f;
	public float boostTime = 2f;
	/// <summary>
	/// Seconds of riding on a full battery.
	/// </summary>
	public float battery = 45f;
	public int pizzas = 5;
	public int maxPizzas = 5;

	public GameObject pizzaBox;
	public GameObject crashObject;
	public Transform throwPoint;
	public GameObject pizzaGui, batteryGui, coinGui;

	MainLevelCtl levelController;
	float maxBattery;
	float boostEnd;

	void Start () {
		levelController = GameObject.Find ("ControlsCanvas").GetComponent<MainLevelCtl> ();
		GameMaster gameMaster = GameObject.Find ("GameMaster").GetComponent<GameMaster> ();
		// Each upgrade level adds a tenth of the base speed or battery.
		speed += gameMaster.upgradeSpeed * 0.1f * speed;
		battery += gameMaster.upgradeBattery * 0.1f * battery;
		maxBattery = battery;
	}

	void Update () {
		if (!levelController.levelStarted || levelController.gameOver || battery <= 0) {
			return;
		}
		float forward = Time.time < boostEnd ? speed + boostSpeed : speed;
		transform.Translate (new Vector3 (CrossPlatformInputManager.GetAxis ("Horizontal") * steerSpeed, 0, forward) * Time.deltaTime);
		battery = System.Math.Max (0f, battery - Time.deltaTime);
	}

	/// <summary>
	/// The throw button's handler.
	/// </summary>
	public void throwPizza () {
		if (pizzas > 0 && levelController.levelStarted && !levelController.gameOver) {
			pizzas--;
			Instantiate (pizzaBox, throwPoint.position, transform.rotation);
		}
	}

	public void playerCrash () {
		Instantiate (crashObject, transform.position, transform.rotation);
		levelController.setFinishType (1);
		levelController.endGame ();
	}

	public void playerBusted () {
		levelController.setFinishType (3);
		levelController.endGame ();
	}

	public void refillPizzas () {
		pizzas = maxPizzas;
		showPickup (pizzaGui);
	}

	public void rechargeBattery () {
		battery = maxBattery;
		showPickup (batteryGui);
	}

	public void pickupCoin () {
		levelController.bucks++;
		showPickup (coinGui);
	}

	public void boostPad () {
		boostEnd = Time.time + boostTime;
	}

	void showPickup (GameObject gui) {
		gui.GetComponent<Animator> ().SetBool ("pickup", true);
		levelController.updateScore ();
	}
}
