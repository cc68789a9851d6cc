using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Switches between the menu, settings and levels panels, plays a click on each button, and keeps
/// the sound choice and highest unlocked level in PlayerPrefs.
/// </summary>
public class MENU : MonoBehaviour
{
	public GameObject menupanel;									//for the gameobject that holds all the elements of the main menu
	public GameObject levelspanel;									//for the gameobject that holds all the element of the levels screen
	public GameObject settingpanel;									//for the gameobject that holds all the elements of the settings screen
	/// <summary>
	/// Replaced in Start by every active object tagged "levels", so inspector values are not kept.
	/// </summary>
	public GameObject[] allLevels;									//the level buttons found in the scene
	public GameObject image_1;										//the image hightlighting the section one the player can click on with the mouse
	public GameObject image_2;
	public GameObject image_3;
	public GameObject image_4;
	public GameObject image_5;
	public GameObject image_6;
	public GameObject image_7;
	public GameObject image_8;
	public GameObject image_9;
	public GameObject image_10;
	public Toggle soundtogglecheck;									//checks if the toggle button was clicked or not
	public AudioSource sound;										//for the player source that plays the sound and music
	public AudioClip buttonClick;									//the button click sound

	public void Start(){
		//this starts the sound boolean if its turned on or off if the player is going to start for the first timeor start again
		if (!PlayerPrefs.HasKey ("Soundon")) {															//if the player didnt play this game before then 
			// Soundon holds 1 for on and 0 for off; a first launch starts with sound on.
			PlayerPrefs.SetInt ("Soundon", 1);															//the sound boolean is 1 and it is on
			AudioListener.volume = 1f;																	//the sound is turned on
		} else if (PlayerPrefs.GetInt ("Soundon") == 1){												
			soundtogglecheck.isOn = true;																//if the player had played the game before then the value of the toggle button is true
			}else{																						//and the sound boolean stays the same as the previous
			AudioListener.volume = 0f;																	//the sound stays off as it was left
			soundtogglecheck.isOn = false;
		}
		
		//this line will search for all the objects with tag levels in the current scene and store them in the "allLevels" variable
		allLevels = GameObject.FindGameObjectsWithTag ("levels");
		//this for loop starts the game with all the levels not interactable and only when the player unlocks a level becomes interacttable and that means he can start the level
		for (int i = 0; i < allLevels.Length; i++) {									
			// Every tagged button starts locked so levelmaneger only has to enable the ones
			// reached.
			allLevels [i].GetComponent<Button> ().interactable = false;
		}
		//if the buildlevelsunlocked isnt saved yet then save it in the disk for the first time
		if (!PlayerPrefs.HasKey ("buildlevelsunlocked")) {
			// Defaults to 1, so a new player can always open the button numbered 1.
			PlayerPrefs.SetInt ("buildlevelsunlocked", 1);
		}
		// Must run after the buttons are locked above. Each button name is parsed as a word, a
		// space and a number, such as "Level 3"; a name without a numeric second part throws.
		levelmaneger ();																				//unlock the levels the player has reached
	}
	//this function responsible for turning the sound on and off 
	public void SoundonOff(){																		//it controls the sound if its on or off
		sound.PlayOneShot (buttonClick);
		if (PlayerPrefs.GetInt ("Soundon") == 0) {													//so what it does is that it searches if the sound boolean is 0 which means its off if its 0 then turn it on 
			PlayerPrefs.SetInt ("Soundon", 1);														// to make it 1 which means its on
			AudioListener.volume = 1f;																//then we'd change the volume of our game to sound up
			soundtogglecheck.isOn = true;															//then we'd change the value of the toggle button to true because it is on
		} else {																					//if the sound is on intially then the boolean is 1
			// Any stored value other than 0 lands here, so it counts as on and gets switched off.
			PlayerPrefs.SetInt ("Soundon", 0);														//turn it off so we make it 0
			AudioListener.volume = 0f;																//then the volume of the audiolistener is 0 and the sound is off
			soundtogglecheck.isOn = false;															//make the toggle button false which means its off
		}
	}
	//this function is triggered when the user clicks on the setting button
	public void settingON(){
		sound.PlayOneShot (buttonClick);
		menupanel.SetActive (false);																//deactivate the gameobject that contains all the elements of the main menu
		settingpanel.SetActive (true);																//activate the gameobject that contains all the setting elements
	}
	//this function is assigned to the return button for the setting panel
	public void returnBtn(){
		sound.PlayOneShot (buttonClick);
		menupanel.SetActive (true);																	//then activate the main menu panel
		settingpanel.SetActive (false);																//and deactivate the setting panel
	}
	//this function is assigned to the play button which will take the player to the game sections to select a level
	public void tstart(){
		sound.PlayOneShot (buttonClick);
		settingpanel.SetActive (false);																//deactivate the setting panel
		menupanel.SetActive (false);																//deactivate the main menu panel
		levelspanel.SetActive (true);																//then active the levels panel
	}
	//this function is assigned to the back button that is in the lelevs panel
	public void back(){
		sound.PlayOneShot (buttonClick);
		levelspanel.SetActive (false);																//first deactivate the level panel
		settingpanel.SetActive (false);																//then deactivate the setting panel
		menupanel.SetActive (true);																	//and the main menu panel will be activated
	}
	//this function is assigned to each level individually for example level 1 , level 2
	public void level(int level){
		sound.PlayOneShot (buttonClick);
		// The argument is a build index in the Build Settings scene list, not the number in the
		// button name.
		Application.LoadLevel (level);																//this function loads the scene corresponding to the level this button is assigned to												
	}
	//this function is assigned to the quit button
	public void quit(){
		// Application.Quit has no effect in the editor, where the lines below still run.
		Application.Quit ();																		//when this function is called then the game will quit
		sound.PlayOneShot (buttonClick);
		print ("clicked");
	}
	//this function makes the level buttons up to the saved unlocked level playable
	public void levelmaneger(){
		//this variable stores the number of the highest unlocked level
		int unlocklevel = PlayerPrefs.GetInt ("buildlevelsunlocked");
		//this for loops starts logging through all the levels in the level panel
		for (int i = 0; i < allLevels.Length; i++) {
			//dividing the name of the current level to get the number of the level which will be store in splitName array
			string[] splitName = allLevels [i].name.Split (" ".ToCharArray ());
			//taking the number in the string and be an integer stored in the variable lvlnumber
			int lvlnumber = int.Parse (splitName [1]);
			//if the lvlnumber which presenets the number of the level is not greater than the unlocked level then make this level available to the player
			if (lvlnumber <= unlocklevel) {
				// With 3 unlocked, buttons numbered 1 to 3 open and 4 onward stay locked.
				allLevels [i].GetComponent<Button> ().interactable = true;							//make the level button intearactable
				// Each button needs children named exactly "Image" and "Text"; FindChild returns
				// null otherwise and this line throws.
				allLevels [i].transform.FindChild ("Image").gameObject.SetActive (false);			//deactivate the lock we saw before symbolyzing that the it is not available yet					
				allLevels [i].transform.FindChild ("Text").gameObject.SetActive (true);				//and then activate the text saying that level unlocked and can play it now
			} else {
				//if the level is unavilable yet then make it not interactable
				allLevels [i].GetComponent<Button> ().interactable = false;							//so the player cant click it
			}
		}
	}
}
