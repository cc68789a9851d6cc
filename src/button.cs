/*
 * UI handlers that swap the level-clear panel for menu panels through static singletons, reload
 * the current scene or load scene 0.
 */
using UnityEngine;

public class button : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void levels_btn()
	{
		menu_pannl_manager.menu_script.levels_pannl.SetActive (true);
		GameManager.gamemangr_script.level_clearPanl.SetActive (false);
	}

	public void mainMenu_btn()
	{
		GameManager.gamemangr_script.level_clearPanl.SetActive (false);
		menu_pannl_manager.menu_script.startMen_panl.SetActive (true);
	}

	public void play_again()
	{
		Application.LoadLevel (Application.loadedLevel);
		// Set before the requested load takes effect, so the reloaded scene starts at normal
		// speed.
		Time.timeScale = 1;
	}

	public void main_menu_btn()
	{
		Application.LoadLevel (0);
	}
}
