/*
 * Drives the parking HUD from the gear scrollbar and the PARKING sensors. Each frame it checks
 * that every sensor in PARK reports contact. Otherwise it shows the yellow circle and stops. With
 * all in contact it shows the park panel, and moving the gear to 1 then shows the congratulations
 * panel. Start publishes this instance through a static field and resets time scale and gear.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class gear_change : MonoBehaviour
{
	public GameObject timeout_panl;
	public static bool level_timeOUT = false;
	public static bool player_dead = false;
	public GameObject Dead_panl;
	public static bool level_clear = false;
	public GameObject level_clearPanl;
	public static bool pause_panl = false;
    public GameObject pausePanl;
    public GameObject game_play_obj;
    public GameObject health_bar;
    public GameObject Gear;
    public GameObject BREAK_ACCELRTR;
	public GameObject pause_btn, steering;
	public PARKING[] PARK;
    
    public static gear_change gamemangr_script;
    public int i;
    public timer timer_script;
    public Scrollbar gear;
    public GameObject gear_pannl;
    public GameObject good;
    public GameObject park_pannl;
    public GameObject congrates_pannl;
    private float waittime;


    // Use this for initialization
    void Start()
    {
        gamemangr_script = this;
        Time.timeScale = 1;

        gear.value = 1;

    }

    // Update is called once per frame
    void Update()
    {
		// Gear at 0 swaps the gear hint for the "good" feedback.
		if (gear.value == 0) {
			gear_pannl.SetActive (false);
			good.SetActive (true);
		}

		if (PARKING.parking_script != null)
        {
            // If any sensor is off the spot, the early return skips the rest of Update for this
            // frame. An empty PARK array counts as fully parked.
            for (i = 0; i < PARK.Length; i++)
            {
                if (!PARK[i].isTouchingPark)
                {
                    PARKING.parking_script.yellow_circle.SetActive(true);
                    return;
                }
            }
            PARKING.parking_script.yellow_circle.SetActive(false);
            park_pannl.SetActive(true);

			// Reached only after every sensor touches, so shifting back to 1 while parked finishes
			// the level.
			if (gear.value == 1) {
				park_pannl.SetActive (false);
				gear_pannl.SetActive (false);
				congrates_pannl.SetActive (true);

			}
		

        }
    }

    public void scenes_btn(){
		Application.LoadLevel (2);
	}
}
