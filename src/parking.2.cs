/*
 * Tracks a car's parking state each frame. It finds the park point and the yellow and green park
 * circles by tag and name, and once per load swaps the circles for GameManager's newYellow and
 * newGreen markers. It then casts a short ray down to set isTouchingPark. Scene 2 skips the swap
 * and counts any hit, while scene 1 counts only a hit on a parkpoint-tagged collider.
 */
using UnityEngine;

public class parking : MonoBehaviour {

	/// <summary>
	/// Static, so one set of circles is shared by every parking component.
	/// </summary>
	public static GameObject yellow_circle = null;
	public static GameObject green_circle;

	public RaycastHit hit;
	public Transform parkPOINT;

	public bool isTouchingPark;

	public static parking parking_script;

	public LayerMask mask;

	public Material[] allMaterials;
	public Material parkingMaterial;

	/// <summary>
	/// Static swap guard that each Start and openLevelManager.play_again set back to false.
	/// </summary>
	public static bool once;

	// Use this for initialization
	void Start () 
	{
		isTouchingPark = false;

		once = false;

		parking_script = this;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(parkPOINT == null && GameObject.FindGameObjectWithTag("parkpoint"))
		{
			parkPOINT = GameObject.FindGameObjectWithTag ("parkpoint").transform;
		}

		if(yellow_circle == null && GameObject.Find("yellow park circle"))
		{
			yellow_circle = GameObject.Find ("yellow park circle");
		}

		if(green_circle == null && GameObject.Find("green park circle"))
		{
			green_circle = GameObject.Find ("green park circle");
		}
		if(parkPOINT == null || yellow_circle == null || green_circle == null)
		{
			// Scene 1 needs all three objects; elsewhere the code keeps going, and a missing
			// circle skips the swap below.
			if(Application.loadedLevel == 1)
			{
				return;
			}
		}

		// The markers take the old circles' position and rotation, then the circles are hidden.
		// Setting once stops a repeat, and Find would no longer see the inactive circles anyway.
		if (Application.loadedLevel != 2 && !once && yellow_circle != null && green_circle != null) 
		{
			if (yellow_circle.name == "yellow park circle" && green_circle.name == "green park circle" && GameManager.gamemangr_script != null) 
			{
				GameManager.gamemangr_script.newYellow.transform.position = yellow_circle.transform.position;
				GameManager.gamemangr_script.newYellow.transform.rotation = yellow_circle.transform.rotation;
				yellow_circle.SetActive (false);

				GameManager.gamemangr_script.newGreen.transform.position = green_circle.transform.position;
				GameManager.gamemangr_script.newGreen.transform.rotation = green_circle.transform.rotation;
				green_circle.SetActive (false);

				once = true;
			}
		}

		// Casts 5 units down from this object, hitting only the mask layers; the debug ray drawn
		// below is 10 units long.
		if (Physics.Raycast (transform.position, -transform.up, out hit, 5f, mask)) {

			if(Application.loadedLevel == 2)
			{
				isTouchingPark = true;
			}
			else
				if (Application.loadedLevel == 1 && hit.collider.tag == "parkpoint")
			{
				isTouchingPark = true;
			}
			else
			{
				isTouchingPark = false;
			}
			print (hit.collider.name);
		} 
		else 
		{
			isTouchingPark = false;
		}
		Debug.DrawRay (transform.position, -transform.up * 10, Color.green);



	}


}
