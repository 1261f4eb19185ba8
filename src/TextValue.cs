using UnityEngine;

public class TextValue : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Resets the finishTally flag that TallyValue sets when a count ends.
	/// </summary>
	public void stopBlowAnimation()
	{
		GetComponent<Animator>().SetBool ("finishTally", false);

	}
}
