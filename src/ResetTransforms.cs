/*
 * Records each listed object's world position whenever this component is enabled and puts each one
 * back when it is disabled; the two arrays match by index.
 */
using UnityEngine;

public class ResetTransforms : MonoBehaviour
{
		
		public Transform[] gameObjs;
		public Vector3[] originalTransforms;

		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		void OnEnable ()
		{
				originalTransforms = new Vector3[gameObjs.Length];
				for (int i = 0; i < gameObjs.Length; i++) {
						originalTransforms [i] = gameObjs [i].transform.position;
				}
		}

	
		void OnDisable ()
		{
				for (int i = 0; i < gameObjs.Length; i++) {
						gameObjs [i].transform.position = originalTransforms [i];
				}
		}


}
