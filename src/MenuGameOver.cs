using UnityEngine;

/// <summary>
/// Holds no logic; any game over behaviour lives elsewhere.
/// </summary>
public class MenuGameOver : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}




}
