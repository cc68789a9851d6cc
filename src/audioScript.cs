/*
 * Replays this object's AudioSource every Playdelay seconds: PlaySound waits, plays, then starts a
 * fresh copy of itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class audioScript : MonoBehaviour {

	public float Playdelay;
	
	void Start () 
	{
		StartCoroutine(PlaySound(Playdelay));
	}
	
	void Update () {
	
	}
	IEnumerator PlaySound (float delay)
	{
		yield return new WaitForSeconds (delay);
		gameObject.GetComponent<AudioSource> ().Play ();
		StartCoroutine(PlaySound(Playdelay));
	}

}
