using UnityEngine;

public class MoveBridge : MonoBehaviour {

	public Transform[] spawnPoints;
	public GameObject[] bridgePieces;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}




	/// <summary>
	/// Each time the piece is reused from the pool, every bridge part gets a random spawn point's x
	/// while keeping its own y and z.
	/// </summary>
	void OnEnable ()
	{
		for(var i=0; i<bridgePieces.Length;i++)
		{
			bridgePieces[i].transform.position = new Vector3(spawnPoints[Random.Range(0, spawnPoints.Length)].position.x, bridgePieces[i].transform.position.y, bridgePieces[i].transform.position.z);
		}


	}

}
