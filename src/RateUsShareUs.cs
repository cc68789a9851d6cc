/*
 * Menu buttons for sharing, listing more games and rating. Each plays the click clip through an
 * AudioSource that must sit on the same GameObject. share drives Android's intent system through
 * Unity's Java bridge. The other two open store URLs built from Application.companyName and
 * Application.bundleIdentifier.
 */
using UnityEngine;

public class RateUsShareUs : MonoBehaviour
{

	public AudioClip click;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
	/// <summary>
	/// Builds an ACTION_SEND intent of type text/plain and adds a subject and a store link built
	/// from the bundle identifier. It wraps the intent in a "Share Via" chooser and starts it from
	/// Unity's current Android activity, so it only works in an Android build.
	/// </summary>
	public void share() 
	{
		
		GetComponent<AudioSource>().PlayOneShot(click);
		string subject = "Share App";
        string url = "https://play.google.com/store/apps/details?id="+Application.bundleIdentifier;
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), url);
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
 
		// The chooser lets the user pick the receiving app instead of the system opening a
		// default.
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
		currentActivity.Call("startActivity", chooser);	
		
	}

	public void MoreGames()
	{
		GetComponent<AudioSource>().PlayOneShot(click);
		Application.OpenURL("market://search?q=pub:"+Application.companyName);

	}
	public void RateUs(){
		GetComponent<AudioSource>().PlayOneShot(click);
		Application.OpenURL("market://details?id="+Application.bundleIdentifier);

	}
}
