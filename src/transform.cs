using UnityEngine;

/// <summary>
/// Moves its object forward one unit per second of scaled time.
/// </summary>
public class transform : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		transform.Translate(Vector3.forward * Time.deltaTime);
	}
}
