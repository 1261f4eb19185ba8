using UnityEngine;
using UnityEngine.UI;

public class ItemButton : MonoBehaviour {

	public GameObject selectScreenObj;
	private ModelPlayer modelPlayer;
	private MoneyController moneyController;

	public string itemType = "helmet";
	public int itemId;

	public Color ownedColor;
	public Color notOwnedColor;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Refreshes the colour every time the button is shown, so a purchase made while it was hidden
	/// appears on reopening.
	/// </summary>
	void OnEnable () {
		boughtUpdate();
	}

	/* Actualiza el estado del boton entre comprado / no comprado */
	public void boughtUpdate() {
		if ( selectScreenObj.GetComponent<SelectionScreen>().checkOwnedBool(itemId, itemType) )
		{
			GetComponent<Image>().color = ownedColor;	// Color if owned
		}
		else
		{
			GetComponent<Image>().color = notOwnedColor;	// Color if not owned
		}
	}

}
