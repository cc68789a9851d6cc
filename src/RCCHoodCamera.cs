/*
 * Component whose Start and Update methods are empty, so it does nothing.
 */
using UnityEngine;

public class RCCHoodCamera : MonoBehaviour {

	
	void Start () {
		
	}
	
	
	void Update () {

	}
}
