using UnityEngine;

/// <summary>
/// Marks the player dead when hitting a collider tagged "openDead".
/// </summary>
public class collision_dead : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnCollisionEnter(Collision wall)
	{
		if(wall.collider.tag == "openDead")
		{
            GameManager.player_dead = true;
        }
	}
}
