/*
 * Saves a screenshot, at four times the screen resolution, on each F key press. Files are numbered
 * from a counter kept in the Screen preference, so numbering continues across runs.
 */
using UnityEngine;

public class takSnapShot : MonoBehaviour 
{

	[SerializeField]int i = 0;
	
	void Start()
	{

		if(PlayerPrefs.HasKey("Screen"))
		{
			i = PlayerPrefs.GetInt("Screen");
		}
		else
		{
		   PlayerPrefs.SetInt("Screen", 0);
		   i = PlayerPrefs.GetInt("Screen");
		}
	}

	 void Update () 
	 {
		if(Input.GetKeyDown(KeyCode.F))
		{
            Application.CaptureScreenshot("Screenshot (" + i  +").png", 4);
			Debug.Log("Captured Screenshot " + i);
			i ++;
			PlayerPrefs.SetInt("Screen", i);
		}
	}
}
