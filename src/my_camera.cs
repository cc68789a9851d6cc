using UnityEngine;

/// <summary>
/// Swaps to a second camera and slows time to half for one second when the object named "car"
/// enters the trigger.
/// </summary>
public class my_camera : MonoBehaviour {

	public GameObject rcc;		
	public GameObject myCamera;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnTriggerEnter(Collider car)
	{
		if(car.gameObject.name == "car")
		{
			rcc.SetActive(false);
			myCamera.SetActive(true);
			// Invoke runs on scaled time, so at 0.5 speed the swap back comes after about two real
			// seconds.
			Invoke("reset_camera",1);
			Time.timeScale = 0.5f;
		}
	}

	public void reset_camera()
	{
		rcc.SetActive(true);
		myCamera.SetActive(false);
		Time.timeScale = 1;
	}
}
