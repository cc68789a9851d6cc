using UnityEngine;

/// <summary>
/// Holds no behaviour; only the component is attached.
/// </summary>
public class building_btn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
