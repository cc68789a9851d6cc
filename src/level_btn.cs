using UnityEngine;
using UnityEngine.SceneManagement;

public class level_btn : MonoBehaviour {

    public level_manager levl_manegr;
	public AudioClip button_Click;
	public AudioSource sound;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The level index comes from the button's inspector argument. Scene 1 then reads it through
	/// MainObjectScript.
	/// </summary>
	public void butn_1(int level){
		sound.PlayOneShot(button_Click);
		MainObjectScript.instance.SelectedLevel = level;
		Application.LoadLevel(1);
	}




}
