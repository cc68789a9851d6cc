/*
 * Tracks car damage in a static health value shared by every instance. Each wall hit costs 50 and
 * updates the fill of the health bar image. At zero or below it marks the player dead, scores the
 * run and stops the timer once.
 */
using UnityEngine;
using UnityEngine.UI;
public class health : MonoBehaviour
{
    public GameObject healthOBJ;
    public timer timer_script;
    public static float phealth = 100;
    public calculateScore score_script;
    private float waittime;
    // Use this for initialization
    void Start()
    {
        // Resets the shared value for each new car, since the static keeps its value across scene
        // loads.
        phealth = 100;
    }

    // Update is called once per frame
    void Update()
    {
		// The lower bound plus setting -1000 below makes this run once. completed_time runs before
		// the reset, so it scores with the value at or below 0.
		if(phealth <= 0 && phealth > -1000){
			GameManager.player_dead = true;
			calculateScore.scoreScript.completed_time();
			phealth = -1000;
			score_script.SCORE_F();
			timer_script.StopTime();
		}
	}


    void OnCollisionEnter(Collision wall)
    {
        // Two-second cooldown so one crash that produces several collision events costs health
        // only once. Two hits from 100 reach 0.
        if (Time.time > waittime)
        {
            if (wall.gameObject.tag == "wall")
            {
                print("collided");
                phealth -= 50;
                if(healthOBJ){
                    // Maps health to the bar: 100 fills it, 50 half fills it, 0 empties it.
                    healthOBJ.GetComponent<Image>().fillAmount = phealth / 100;
                }
                waittime = Time.time + 2;
            }
        }

    }
}
