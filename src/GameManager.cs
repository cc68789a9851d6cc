/*
 * Runs the in-level flow by polling static flags that other scripts set: timeout, death and pause
 * each show their panel, hide the driving controls, request an interstitial and clear the flag so
 * the branch fires once. Timeout and death also end the camera orbit, mute the background audio
 * and, two seconds later, freeze every rigidbody through waitDeadTime. The parking slots are
 * checked each frame, and once none blocks, the yellow marker gives way to green. With the gear
 * scrollbar at its top end, stay then records the score, shows the clear panel, raises the unlock
 * counters in PlayerPrefs and schedules mission_text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{



    public GameObject timeout_panl;
    public static bool player_dead;
    public GameObject Dead_panl;

    public static bool level_timeOUT=false;
	public static bool level_clear;
	public GameObject level_clearPanl;
    public static bool pause_panl;
    public GameObject pausePanl;

    public GameObject game_play_obj;
    public GameObject health_bar;
    public GameObject Gear;
    public GameObject BREAK_ACCELRTR;
    public GameObject pause_btn;

    public GameObject steering;

	public parking[] PARK;
	/// <summary>
	/// Assigned in OnEnable so that other scripts, such as the button handlers, can reach these
	/// panels without holding a reference.
	/// </summary>
	public static GameManager gamemangr_script;
	public int i;

	public timer timer_script;
    public Scrollbar gear;

   public GameObject bgSound;

    public GameObject newYellow, newGreen;
    float waittime;
    void OnEnable()
    {
        print("script loaded");
        gamemangr_script = this;

        // Restores normal speed on enable, in case an earlier scene left the time scale changed.
        Time.timeScale = 1;

		game_play_obj.SetActive(true);
        Gear.SetActive(true);
        steering.SetActive(true);
        BREAK_ACCELRTR.SetActive(true);
        pause_btn.SetActive(true);
        bgSound = GameObject.FindGameObjectWithTag("bgsound");



    }
    void Update()
    {
        print("Time scale is " + Time.timeScale);
       
        // The flag is cleared inside the branch, so the panel swap and the delayed freeze are
        // scheduled once per event and not every frame.
        if (level_timeOUT)
        {
            timeout_panl.SetActive(true);
            game_play_obj.SetActive(false);
            RCC_CameraOrbit.Gamover = true;
            if (health_bar)    health_bar.SetActive(false);
            Gear.SetActive(false);
            steering.SetActive(false);
            BREAK_ACCELRTR.SetActive(false);
            pause_btn.SetActive(false);
            AdCallerScript.showInterstitial = true;
            level_timeOUT = false;
            print("Level TImeOut");
            // Invoke counts scaled time, so the freeze lands two game seconds after the timeout.
            Invoke("waitDeadTime", 2);
            bgSound.GetComponent<AudioSource>().enabled = false;
        }
        if (player_dead)
        {
            Dead_panl.SetActive(true);
            game_play_obj.SetActive(false);
            RCC_CameraOrbit.Gamover = true;

            if (health_bar)   health_bar.SetActive(false);
            Gear.SetActive(false);
            steering.SetActive(false);
            BREAK_ACCELRTR.SetActive(false);
            pause_btn.SetActive(false);
            AdCallerScript.showInterstitial = true;
            player_dead = false;
            print("Player DeAD");

            Invoke("waitDeadTime", 2);
            bgSound.GetComponent<AudioSource>().enabled = false;
		}
        // Unlike timeout and death, pausing leaves the camera orbit running and schedules no
        // rigidbody freeze.
        if (pause_panl)
        {
            pausePanl.SetActive(true);
            game_play_obj.SetActive(false);
            if (health_bar)    health_bar.SetActive(false);
            Gear.SetActive(false);
            steering.SetActive(false);
            BREAK_ACCELRTR.SetActive(false);
            pause_btn.SetActive(false);
            AdCallerScript.showInterstitial = true;
            pause_panl = false;

        }

	// The check runs only when parking.parking_script is set and at least one slot is assigned.
	if (parking.parking_script != null && PARK != null && PARK.Length > 0) {

                    for (i = 0; i < PARK.Length; i++)
                    {
                        // The first slot that is not touching shows yellow and returns, which
                        // skips green and completion for this frame; if L is released this frame,
                        // the loop goes on instead. For example, with three slots and slot 1
                        // untouched, Update ends at i = 1.
                        if (PARK[i].isTouchingPark == false)
                        {
                        waittime = Time.time + 2;
                        

                            if (newYellow)
                            {
                                newYellow.SetActive(true);
                            }
                        print("new yellow activated");
                            if (newGreen)
                            {
                                newGreen.SetActive(false);
                            }

                        if (!Input.GetKeyUp(KeyCode.L))
                        {
                        return;
						}
						}
                    }
            // Reached only when no slot caused an early return.
            newYellow.SetActive(false);
            newGreen.SetActive(true);
            print("green activated");

            // A Scrollbar value runs from 0 to 1, so this exact match needs the gear handle at its
            // top end.
            if (gear.value  == 1)
            {
                // Completion runs only in scene indexes 1 and 2, but the timer stops in any scene.
                if (Application.loadedLevel == 1 || Application.loadedLevel == 2)
                {

                    stay();

                }

                if (timer_script)  timer_script.StopTime();
            }



        }
    }

    private void stay()
    {
        // Update calls this every frame while parked in gear, so the active panel acts as a done
        // marker and keeps scoring and unlocking to one run.
        if (!level_clearPanl.activeInHierarchy  )  
        {
			calculateScore.scoreScript.timedelta = Time.fixedDeltaTime;
			if (Application.loadedLevel != 2)
			{
				calculateScore.scoreScript.completed_time();
			}
			else
			{
				calculateScore.scoreScript.completed_time_open();
			}

            level_clearPanl.SetActive(true);
            bgSound.GetComponent<AudioSource>().enabled = false;
            game_play_obj.SetActive(false);

            health_bar.SetActive(false);
            Gear.SetActive(false);
            steering.SetActive(false);
            BREAK_ACCELRTR.SetActive(false);
            pause_btn.SetActive(false);
            newYellow.SetActive(true);

          if( Application.loadedLevel == 2 )
				{
					// Counters only ever rise. With SelectedLevel 3, UnlockedOpenLevels becomes 4
					// in scene 2, and in other scenes buildlevelsunlocked becomes 5.
					if( PlayerPrefs.GetInt("UnlockedOpenLevels") < MainObjectScript.instance.SelectedLevel + 1 )
					{
						PlayerPrefs.SetInt("UnlockedOpenLevels" , MainObjectScript.instance.SelectedLevel + 1);
					}
				} else if 
				( PlayerPrefs.GetInt ("buildlevelsunlocked") < MainObjectScript.instance.SelectedLevel + 2 )
				{  
					PlayerPrefs.SetInt("buildlevelsunlocked" , MainObjectScript.instance.SelectedLevel + 2);
				}
           // The mission text and video flag follow three seconds after the clear panel opens.
           Invoke("mission_text",3);
        }
    }

    void score()
    {

        calculateScore.scoreScript.SCORE_F();
        calculateScore.scoreScript.star();
    }

    void mission_text()
    {
        calculateScore.scoreScript.mission_text();

     AdCallerScript.showVideo = true;
    }



    void waitDeadTime()
    {
        // Locks position and rotation on all three axes of every Rigidbody found in the scene, so
        // the scene stays still behind the timeout or death panel.
        Rigidbody[] RB_list = GameObject.FindObjectsOfType<Rigidbody>();
        for(int i=0 ; i<RB_list.Length ; i++)
        {
            RB_list[i].constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

        }
    }
}
