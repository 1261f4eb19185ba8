using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class GuiAnimation : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Resets the Animator's "pickup" flag; this object needs an Animator.
	/// </summary>
	public void stopPickupAnimation() {
		GetComponent<Animator>().SetBool("pickup", false);
	}
}
