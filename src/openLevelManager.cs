/*
 * Builds a gameplay stage in OnEnable. It reads SelectedLevel from MainObjectScript.instance,
 * activates that child of getStage, spawns a random car at the stage's carIP child and hands the
 * car's parking components to GameManager. The buttons either change SelectedLevel or set
 * isRestart and reload the scene, which rebuilds everything through OnEnable. Pause and resume
 * toggle GameManager's UI objects and timeScale.
 */
using UnityEngine;

public class openLevelManager : MonoBehaviour {

	public GameObject getStage;
	public static openLevelManager openLM_script;

	public int selectedCar;
	public int currentStage;


	private GameObject currentStageObject;
	public Transform IP;
	public GameObject[] cars;
	public GameObject currentCar;
	public Transform parkPoint;

	public int selectedLevel;

	public AudioSource sound;
	public AudioClip button_click;

	void  OnEnable()
	{
		openLM_script = this;
	
		// Without a shared instance, the inspector's selectedLevel seeds SelectedLevel.
		if(MainObjectScript.instance == null)
		{
			new MainObjectScript();
			MainObjectScript.instance.SelectedLevel = selectedLevel;
		}

		currentStage = MainObjectScript.instance.SelectedLevel;
		// SelectedLevel must be below getStage's child count.
		currentStageObject = getStage.transform.GetChild (currentStage).gameObject;

		currentStageObject.SetActive (true);

		IP = currentStageObject.transform.FindChild ("carIP");

		// Random.Range with ints excludes the upper bound, so stage n picks among the first 2n
		// cars, capped at cars.Length. Stage 2 picks an index from 0 to 3, and stage 0 gives
		// Range(0,0), which returns 0.
		selectedCar = UnityEngine.Random.Range(0,Mathf.Clamp(currentStage * 2, 0, cars.Length));
		currentCar = Instantiate (cars [selectedCar], IP.position, IP.rotation) as GameObject;

		parkPoint = currentStageObject.transform.FindChild ("PARK POINT");

		// Falls back to any object tagged parkpoint when the stage has no "PARK POINT" child.
		if(parkPoint == null && GameObject.FindGameObjectWithTag("parkpoint") != null)
		{
			parkPoint = GameObject.FindGameObjectWithTag("parkpoint").transform;
		}

		if(currentCar)
		{
			GameManager.gamemangr_script.PARK = currentCar.GetComponentsInChildren<parking>();
		}

	}

	void Update()
	{
		print (currentStage);
	}
	

	/// <summary>
	/// SelectedLevel is always stored, but the reload only happens while the new value is under 50.
	/// </summary>
	public void next_stage()
    {
        sound.PlayOneShot(button_click);
        currentStage ++;
		MainObjectScript.instance.SelectedLevel = currentStage;

		if(currentStage == 1)
		{
			print("Faulty stage");
		}
		if (currentStage < 50)
        {
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    /// <summary>
    /// Static flags survive scene loads, so they are reset here. SceneSelector's Start reads
    /// isRestart and goes straight to Play.
    /// </summary>
    public void play_again()
    {
        sound.PlayOneShot(button_click);
        MainObjectScript.instance.isRestart = true;
		Application.LoadLevel (Application.loadedLevel);
		GameManager.level_timeOUT = false;
		GameManager.player_dead = false;
		parking.once = false;
		GameManager.pause_panl = false;
		Time.timeScale = 1;

		print(PlayerPrefs.GetInt("selectedLevel"));
    }

    /// <summary>
    /// A timeScale of 0 stops scaled time; resume_btn brings back these five objects plus pause_btn
    /// and hides pausePanl.
    /// </summary>
    public void pause_btn()
    {
        sound.PlayOneShot(button_click);
        GameManager.pause_panl = true;
		GameManager.gamemangr_script.game_play_obj.SetActive (false);
		GameManager.gamemangr_script.health_bar.SetActive (false);
		GameManager.gamemangr_script.Gear.SetActive (false);
		GameManager.gamemangr_script.steering.SetActive (false);
		GameManager.gamemangr_script.BREAK_ACCELRTR.SetActive (false);
        Time.timeScale = 0;
    }

    public void resume_btn()
    {
        sound.PlayOneShot(button_click);
        GameManager.gamemangr_script.pausePanl.SetActive (false);
		GameManager.gamemangr_script.game_play_obj.SetActive (true);
		GameManager.gamemangr_script.health_bar.SetActive (true);
		GameManager.gamemangr_script.Gear.SetActive (true);
		GameManager.gamemangr_script.steering.SetActive (true);
		GameManager.gamemangr_script.BREAK_ACCELRTR.SetActive (true);
		GameManager.gamemangr_script.pause_btn.SetActive (true);
		Time.timeScale = 1;
    }

    /// <summary>
    /// Reloads without setting isRestart, so a SceneSelector's Start takes its non-restart path.
    /// </summary>
    public void restart_btn()
    {
        sound.PlayOneShot(button_click);
        Application.LoadLevel(Application.loadedLevel);
		Time.timeScale = 1;
	}
}
