using UnityEngine;

/// <summary>
/// The counter lives in PlayerPrefs so numbering continues across sessions and earlier files keep
/// their names.
/// </summary>
public class takesceenshot : MonoBehaviour {
	private int i;																										//this variable will store the counting
	void Start () {																													
		if(PlayerPrefs.HasKey("Screen"))
		{
			i = PlayerPrefs.GetInt ("Screen");																				//here the counter gets the value of the player pref Screen
		}
		else   																												//if this is the first time then
		{	
			PlayerPrefs.SetInt("Screen",0);																					//save the key Screen for the pref	
			i = PlayerPrefs.GetInt ("Screen");																				//and make the count value equal to it
		}
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.F))																						//if the player pressed f letter
		{
			// A size factor of 4 multiplies resolution, so a 1920×1080 screen saves a 7680×4320
			// image.
			Application.CaptureScreenshot("Screenshot ("+i+")"+".png",4);													//then take a screenshot
			Debug.Log("Captured Screenshot "+i);																			//saying that he's taking a snnapshot and puts a number after it as a counter
			i++;																											//then increments the counter so next screenshot will have the next number
				PlayerPrefs.SetInt("Screen",i);																				//and save it
		}
	}
}
