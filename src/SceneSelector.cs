/*
 * Drives a stage-selection screen. The children of allStages are the stages, and currentLevel
 * indexes the one on show; Previous and Next deactivate the old child, move the index and activate
 * the new one. Start either resumes a restart flagged on MainObjectScript.instance (isRestart,
 * SelectedLevel) by calling Play, or opens the stage stored under the UnlockedOpenLevels
 * preference. After each stage change, parkPoint places myYllow on the active stage's parking
 * point. Play hides the selector, and Update calls Clear to bring it back once the level-clear
 * panel shows while its parent panel is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneSelector : MonoBehaviour {



    public Transform allStages;
    int lastLevelCleared;
    /// <summary>
    /// Child index of allStages for the stage on show; LevelName displays this same number.
    /// </summary>
    public int currentLevel = 0;
    bool locked;
    public GameObject NextButton;
    public GameObject PlayButton;
    public GameObject PreviousButton;
    public GameObject GameControllers;
    public GameObject GamePlayCanvas;

    public GameObject ground;
    public Text LevelName;

   

    public AudioSource sound;
    public AudioClip button_click;

    public Image SoundOn, SoundOff;

    /// <summary>
    /// Found by the bgsound tag in Start; NextStage enables its AudioSource on every press.
    /// </summary>
    private GameObject bgsound;
    /// <summary>
    /// Both are resolved in Start and compared by Update: mainpanelclearlevel holds the selector
    /// buttons, and levelClearPanel is its child named "level clear panl".
    /// </summary>
    GameObject levelClearPanel;
    GameObject mainpanelclearlevel;

    /// <summary>
    /// The "parking point" object found by the latest parkPoint call; its BoxCollider bounds decide
    /// where myYllow goes.
    /// </summary>
    private GameObject yellow_circle;
    public GameObject myYllow;

    BoxCollider nbox;
    Bounds boundary;

    /// <summary>
    /// Overwritten with every active ParticleSystem each time DestroyParticles runs, so the
    /// inspector contents do not last.
    /// </summary>
    public ParticleSystem[] paricles;

    public openLevelManager manager;

    AudioSource[] AllSounds;


    void Start()
    {
        bgsound = GameObject.FindGameObjectWithTag("bgsound");

        SoundOff.gameObject.SetActive(false);
        SoundOn.gameObject.SetActive(true);

        // The isRestart read below dereferences MainObjectScript.instance, so a shared object is
        // created first when none exists.
        if (MainObjectScript.instance == null)
        {
            new MainObjectScript();

        }
        // This tests the inspector value before the real level is chosen below; the Previous check
        // after the branch shows the button again when needed.
        if (currentLevel <= 0)
        {
            PreviousButton.SetActive(false);
        }

        // Next hides when there is no child after the current one.
        if (currentLevel + 1 >= allStages.childCount)
        {
            NextButton.SetActive(false);
        }

        // Two levels up from NextButton is the button panel that Play hides and Clear shows.
        mainpanelclearlevel = NextButton.transform.parent.parent.gameObject;

        levelClearPanel = mainpanelclearlevel.transform.FindChild("level clear panl").gameObject;


        // A restart replays SelectedLevel at once. The flag is cleared first, so a later load of
        // this scene shows the selector again.
        if (MainObjectScript.instance.isRestart)
        {
            currentLevel = MainObjectScript.instance.SelectedLevel;
            MainObjectScript.instance.isRestart = false;
            Play();
            parkPoint();
            
            
        }
        else
        {
            // The stored count is used directly as a child index, so 3 opens the fourth child; the
            // value must be below allStages.childCount for GetChild to succeed. GetInt returns 0
            // when the key is missing.
            currentLevel = PlayerPrefs.GetInt("UnlockedOpenLevels", 0);
            allStages.GetChild(currentLevel).gameObject.SetActive(true);
            parkPoint();
        }

        // Either way, Previous and Next follow the stage opened.
        if (currentLevel > 0)
        {
            PreviousButton.SetActive(true);
        }

        // A second limit on Next, fixed at 49 rather than childCount: at currentLevel 48, 48 + 1
        // >= 49 hides it.
        if (currentLevel + 1 >= 49)
        {
            NextButton.SetActive(false);
        }
    }

    void Update()
    {
        // Refreshed every frame so the label follows any button press; the index is shown as-is,
        // so child 0 reads "Level 0".
        LevelName.text = "Level " + currentLevel;

        // This fires when the clear panel is active while its parent is hidden, as after Play.
        // Clear reactivates the parent, which turns the condition off again.
        if(levelClearPanel.activeSelf && !mainpanelclearlevel.activeInHierarchy)
        {
            Clear();

            if(GameManager.player_dead)
            {
                yellow_circle.SetActive(false);
            }
        }
    }

    /// <summary>
    /// GameObject.Find only sees active objects, so every caller activates the new stage child
    /// before calling this. If no "parking point" is found, yellow_circle and boundary keep their
    /// previous values and the marker stays put.
    /// </summary>
    void parkPoint()
    {
        DestroyParticles();
        // The last stage's point, hidden when the player died, comes back before the lookup.
        if (yellow_circle)
        {
            yellow_circle.SetActive(true);
        }
        if (GameObject.Find("parking point") != null)
        {
            yellow_circle = GameObject.Find("parking point");

            // The first BoxCollider in the object or its children supplies world-space bounds: the
            // centre places the marker and the extents choose its turn.
            nbox = yellow_circle.GetComponentInChildren<BoxCollider>();
            boundary = nbox.bounds;
        }

        if (yellow_circle)
        {
            // Only x and z come from the collider; the marker height is pinned at 1.
            myYllow.transform.position = new Vector3(boundary.center.x, 1, boundary.center.z);

            print("rotation y is" + (int)yellow_circle.transform.rotation.eulerAngles.y);
           
                // Yaw is truncated to int, so 89.7 becomes 89. It counts as axis-aligned within a
                // few degrees of 0, 90, 180 or 270. Because && binds tighter than ||, each pair of
                // bounds forms one band.
                if ((int)yellow_circle.transform.rotation.eulerAngles.y <= 3 || (int)yellow_circle.transform.rotation.eulerAngles.y >= 88 && (int)yellow_circle.transform.rotation.eulerAngles.y <= 92 || (int)yellow_circle.transform.rotation.eulerAngles.y >= 177 && (int)yellow_circle.transform.rotation.eulerAngles.y <= 183 || (int)yellow_circle.transform.rotation.eulerAngles.y >= 268 && (int)yellow_circle.transform.rotation.eulerAngles.y <= 273 || (int)yellow_circle.transform.rotation.eulerAngles.y >= 357)
                {
                    // For axis-aligned spots, the box shape decides the marker's turn: extents 2
                    // in x and 1 in z give 90 degrees, otherwise 0.
                    if (boundary.extents.x > boundary.extents.z)
                    {
                        myYllow.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
                    }
                    else
                    {
                        myYllow.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    }
                    print("was here");
                }
                else
                {
                    // Any other angle is copied straight from the parking point.
                    myYllow.transform.rotation = yellow_circle.transform.rotation;
                }
            


        }
    }

    void yelloCircleOn()
    {
        myYllow.SetActive(true);
    }

    /// <summary>
    /// Clear empties the live particles of each active system; the systems themselves stay in the
    /// scene.
    /// </summary>
    void DestroyParticles()
    {
        paricles = FindObjectsOfType<ParticleSystem>();
        for (int i = 0; i < paricles.Length; i++)
        {
            paricles[i].Clear();
        }
    }

    /// <summary>
    /// The car, particles and ground colliders are reset on every press. The index only advances
    /// while another child exists, so on the last child this just refreshes the buttons and flags.
    /// </summary>
    public void NextStage()
    {
        bgsound.GetComponent<AudioSource>().enabled = true;

        sound.PlayOneShot(button_click);

        DestroyParticles();

        ground.GetComponent<MeshCollider>().enabled = false;
        ground.GetComponent<BoxCollider>().enabled = true;

        if (manager.currentCar != null)
        {
            Destroy(manager.currentCar);
        }

		if (currentLevel < allStages.childCount - 1)
        {
            allStages.GetChild(currentLevel).gameObject.SetActive(false);

            currentLevel++;

            PlayerPrefs.Save();

            // Play is offered only up to the stored UnlockedOpenLevels value: with 5 stored,
            // moving to 5 shows Play and moving to 6 hides it.
            if (PlayerPrefs.GetInt("UnlockedOpenLevels") >= currentLevel)
            {
                PlayButton.SetActive(true);
            }
            else
            {
                PlayButton.SetActive(false);
            }

            allStages.GetChild(currentLevel).gameObject.SetActive(true);
			parkPoint();
        }

        if (currentLevel > 0)
        {
            PreviousButton.SetActive(true);
        }

		

        if (currentLevel + 1 >= 49)
        {
            NextButton.SetActive(false);
        }

        // Static flag that collision_dead sets on touching an openDead collider; clearing it keeps
        // Update from hiding the next stage's parking point.
        GameManager.player_dead = false;

        // Hidden so that Update's return-to-selector check stays off.
        if (levelClearPanel.activeInHierarchy)
        {
            levelClearPanel.SetActive(false);
        }

    }

    /// <summary>
    /// Mirrors NextStage one child down, without the background sound or the save. At index 0 the
    /// stage stays as is, but the buttons and marker are still refreshed.
    /// </summary>
    public void PeviousStage()
    {

        sound.PlayOneShot(button_click);

        DestroyParticles();

        ground.GetComponent<MeshCollider>().enabled = false;
        ground.GetComponent<BoxCollider>().enabled = true;

        if (manager.currentCar != null)
        {
            Destroy(manager.currentCar);
        }


        if (currentLevel > 0)
        {
            allStages.GetChild(currentLevel).gameObject.SetActive(false);

            currentLevel--;

            if (PlayerPrefs.GetInt("UnlockedOpenLevels") >= currentLevel)
            {
                PlayButton.SetActive(true);
            }
            else
            {
                PlayButton.SetActive(false);
            }

            allStages.GetChild(currentLevel).gameObject.SetActive(true);

        }

        if (currentLevel <= 0)
        {

            PreviousButton.SetActive(false);
        }

        // Next returns whenever currentLevel + 1 is under 49, for example when stepping from 48 to
        // 47.
        if (currentLevel + 1 < 49)
        {
            NextButton.SetActive(true);
        }

        parkPoint();
    }

    /// <summary>
    /// Passes currentLevel on as SelectedLevel, shows the controllers and hides the selector's
    /// first child and its button panel.
    /// </summary>
    public void Play()
    {
        sound.PlayOneShot(button_click);
        MainObjectScript.instance.SelectedLevel = currentLevel;
        GameControllers.SetActive(true);
       

        // Invoke runs on scaled time, so the timeScale of 1 set below in this same call lets
        // OnCanvas fire one second later.
        Invoke("OnCanvas", 1f);

        transform.GetChild(0).gameObject.SetActive(false);

        mainpanelclearlevel.SetActive(false);

        Time.timeScale = 1;
    }

    void OnCanvas()
    {
		GamePlayCanvas.SetActive(true);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Reverses Play. The Play button stays hidden until a stage change re-evaluates it.
    /// </summary>
    public void Clear()
    {
        GameControllers.SetActive(false);
        GamePlayCanvas.SetActive(false);

        transform.GetChild(0).gameObject.SetActive(true);

        mainpanelclearlevel.SetActive(true);

        PlayButton.SetActive(false);
    }

    public void MainMenuBtn()
    {
		sound.PlayOneShot (button_click);
        Application.LoadLevel(0);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Toggles the global listener volume between 0 and 1; any level above 0 counts as on and
    /// becomes 0. Unlike the menu's SoundonOff, nothing is stored in PlayerPrefs.
    /// </summary>
    public void allSoundOff()
    {
        AudioListener.volume = AudioListener.volume == 0 ? 1 : 0;

        if (AudioListener.volume == 0)
        {
            SoundOn.gameObject.SetActive(false);
            SoundOff.gameObject.SetActive(true);

        }
        else
        {
            SoundOff.gameObject.SetActive(false);
            SoundOn.gameObject.SetActive(true);
        }

    }






}
