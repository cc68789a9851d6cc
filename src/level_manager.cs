/*
 * Builds a level when the scene enables it. It reads the chosen level number, splits it into a
 * floor index, spawns the player car, activates one random layout for that floor, and fills that
 * floor's parking slots with random parked cars. The button handlers reload or leave the scene
 * after resetting shared flags and time scale. During the tutorial it attaches the tutorial camera
 * to the chosen layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.SceneManagement;
public class level_manager : MonoBehaviour {





	public GameObject[] prk_allLevels; 
	public Transform[] allDummyCars;
	public static level_manager levlManagr;
	public int Level;
	public int LevelIndex;
	public int LevelsOnEachFloor;
	public GameObject[] cars;
	public parking ParkingScript;
    public bool assign;
    public bool testing;

    List<int> selectednumbers;
    public car_instantiation PlayerCarInst;
    public GameObject dummyCam;

    public AudioClip button_Click;
    public AudioSource sound;
    int CarsActive;
	/// <summary>
	/// Target count of parked cars per floor, indexed by LevelIndex, so at most seven floors.
	/// HandleCars lowers entries that exceed the slot count.
	/// </summary>
	int[] levelCars = {28,30,32,34,36,100,100};
    public Transform dummyCaRSET;

    /// <summary>
    /// Fixed local pose of the tutorial camera relative to the chosen layout.
    /// </summary>
    Vector3 camPos = new Vector3(5.622955f, 5.856598f, -4.265912f);
    Vector3 camRot = new Vector3(27.8814f, 329.1593f, 3.767e-05f);
    // Use this for initialization
    void OnEnable () {
       


        selectednumbers = new List<int>();

        if (!testing && MainObjectScript.instance!=null) {
            Level = MainObjectScript.instance.SelectedLevel;
        }

        else if(MainObjectScript.instance == null){
          new MainObjectScript();
            MainObjectScript.instance.SelectedLevel = Level;
      }


		// Integer division: level 7 with 5 levels per floor is floor 1.
		LevelIndex = Level / LevelsOnEachFloor;
        levlManagr = this;
        assign = true;		
        // Must come after LevelIndex is set, because InstantiateCar reads it from this object.
        PlayerCarInst.InstantiateCar();
        int index = UnityEngine.Random.Range(0,prk_allLevels[LevelIndex].transform.childCount);
        GameObject level = prk_allLevels[LevelIndex].transform.GetChild(index).gameObject;
        level.SetActive(true);

        if (!PlayerPrefs.HasKey("FirstRun"))
        {
            dummyCam.transform.parent = level.transform;
            dummyCam.transform.localPosition = camPos;
            dummyCam.transform.localRotation = Quaternion.Euler(camRot);
        }

        HandleCars();
      

    }

    void Update()
    {
        if ( Input.GetKeyDown(KeyCode.R))
        {
            play_again();
        }
    }
    /// <summary>
    /// Fills every slot on each floor below the current one with a random car, parented under
    /// dummyCaRSET.
    /// </summary>
    void EnableLoweFloorCars()
    {
        for(int t=0;t < LevelIndex;t++)
        {
            int no_of_cars = allDummyCars[t].transform.childCount;
            for (int j = 0; j < no_of_cars; j++)
            {
                GameObject carOBJ = allDummyCars[t].transform.GetChild(j).gameObject;
                GameObject carCAR = Instantiate(cars[UnityEngine.Random.Range(0, cars.Length)], carOBJ.transform.position, carOBJ.transform.rotation) as GameObject;
                carCAR.transform.parent = dummyCaRSET;
            }

        }
    }

	void HandleCars(){

		// Caps the target at one less than the slot count, so at least one slot stays empty and
		// the search below can always finish. With 10 slots, 28 becomes 9.
		if (levelCars [LevelIndex] >= (allDummyCars [LevelIndex].transform.childCount)) {
			levelCars [LevelIndex] = (allDummyCars [LevelIndex].transform.childCount)-1;
		}

		int randomNo = UnityEngine.Random.Range(0,allDummyCars[LevelIndex].transform.childCount);



			// A slot already used is skipped without counting, and the call repeats until enough
			// distinct slots are filled.
			if (!selectednumbers.Contains(randomNo))
			{
				GameObject carOBJ = allDummyCars[LevelIndex].transform.GetChild(randomNo).gameObject;
                Instantiate(cars[UnityEngine.Random.Range(0, cars.Length)], carOBJ.transform.position, carOBJ.transform.rotation);
				selectednumbers.Add(randomNo);
				CarsActive ++;
			}

		// Recursion rather than a loop, so a repeated pick adds a call each time.
		if (CarsActive < levelCars [LevelIndex]) {HandleCars ();}
			
	

	}

    public void next_level_btn()
    {
        sound.PlayOneShot(button_Click);

        // next stops at the last level and previous at the first.
        if (Level < LevelsOnEachFloor*(7) - 1)
        {
			Level ++;
            
			PlayerPrefs.SetInt ("OpenAreaUnlock", 1);
            MainObjectScript.instance.SelectedLevel = Level;
			// Cleared before each reload so the parking script's static flag starts fresh in the
			// new scene.
			parking.once = false;
            if (Level == 7)
            {
            print("open area unlocked");
            }
            // Reloads the current scene. OnEnable then reads the updated SelectedLevel.
            Application.LoadLevel(Application.loadedLevel);
            Time.timeScale = 1;
        }

    }
    public void previous_level_btn()
    {
        sound.PlayOneShot(button_Click);
        if (Level > 0 && Level < LevelsOnEachFloor*(7))
        {
			Level --;
            
			MainObjectScript.instance.SelectedLevel = Level;
            Application.LoadLevel(Application.loadedLevel);
            Time.timeScale = 1;
		
		
			parking.once = false;
        }
    }
    public void play_again()
    {
        sound.PlayOneShot(button_Click);
        // The lines after the load call still run in this call, resetting the static flags for the
        // reloaded scene.
        Application.LoadLevel(Application.loadedLevel);
        GameManager.level_timeOUT = false;
        GameManager.player_dead = false;
		parking.once = false;
		GameManager.pause_panl = false;
        Time.timeScale = 1;
    }

    public void main_menu_btn()
    {
        sound.PlayOneShot(button_Click);
        Time.timeScale = 1;
		parking.once = false;
        Application.LoadLevel(0);
    }

	public void pause_btn(){
        sound.PlayOneShot(button_Click);
        GameManager.pause_panl = true;
		GameManager.gamemangr_script.game_play_obj.SetActive (false);
        GameManager.gamemangr_script.health_bar.SetActive (false);
        GameManager.gamemangr_script.Gear.SetActive (false);
        GameManager.gamemangr_script.steering.SetActive(false);
        GameManager.gamemangr_script.BREAK_ACCELRTR.SetActive (false);
        // Time scale 0 freezes physics and scaled timers, including the LoseTime counter in
        // calculateScore.
        Time.timeScale = 0;
    }
    public void resume_btn()
    {
        GameManager.gamemangr_script.pausePanl.SetActive(false);
        GameManager.gamemangr_script.game_play_obj.SetActive(true);
        GameManager.gamemangr_script.health_bar.SetActive(true);
        GameManager.gamemangr_script.Gear.SetActive(true);
        GameManager.gamemangr_script.steering.SetActive(true);
        GameManager.gamemangr_script.BREAK_ACCELRTR.SetActive(true);
		GameManager.gamemangr_script.pause_btn.SetActive (true);
        Time.timeScale = 1;
        sound.PlayOneShot(button_Click);
    }
    public void levls_btn()
    {
        Time.timeScale = 1;
        sound.PlayOneShot(button_Click);

		parking.once = false;
		if(MainObjectScript.instance == null){
			new MainObjectScript();
		}
		// Tells the menu scene to open on level selection. A MainObjectScript is created first if
		// none exists.
		MainObjectScript.instance.loadLevel = true;
        Application.LoadLevel(0);
	}

}
