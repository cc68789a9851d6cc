using UnityEngine;

public class cube_script : MonoBehaviour {
	public GameObject levl_manager;
	public GameObject canvs_ORG;
	public GameObject CANVES_TEMP;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Unparents the first child so it stays in place once this object moves or is disabled.
	/// </summary>
	public void animation(){

		levl_manager.SetActive (true);
		CANVES_TEMP.SetActive (false);
		canvs_ORG.SetActive (true);
		transform.GetChild (0).parent = null;

	}

}
