using UnityEngine;
using UnityEngine.UI;
public class reverse_gear : MonoBehaviour {
	public GameObject reverse_cube;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider cube){
		if (cube.tag == "revers_gear_cube") {
			reverse_cube.SetActive (true);
			// Hides the reverse cue after two seconds; a second entry schedules a second hide.
			Invoke ("invoke", 2);
		}
	}

	public void invoke(){
		reverse_cube.SetActive (false);
	}
}
