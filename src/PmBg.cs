using UnityEngine;

public class PmBg : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void stopOpen()
	{
		this.GetComponent<Animator> ().SetBool ("open", false);
	}

	public void stopClose()
	{
		this.GetComponent<Animator> ().SetBool ("close", false);
	}

	/// <summary>
	/// Freezes the game; Time.timeScale must be set back above zero to resume.
	/// </summary>
	public void justStopTime()
	{
		Time.timeScale = 0;
	}
}
