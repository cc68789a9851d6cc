using UnityEngine;

/// <summary>
/// Has no behaviour; only its name can be referenced.
/// </summary>
public class openCarInstantiating : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
