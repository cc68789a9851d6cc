using UnityEngine;

public class arrow : MonoBehaviour
{
     /// <summary>
     /// Serialized default; a value set in the inspector overrides it.
     /// </summary>
     public float speed =3 ;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
