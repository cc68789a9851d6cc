/*
 * Runs the main menu. Start restores the sound and music settings from PlayerPrefs, shows the lock
 * image unless OpenAreaUnlock is 1, and opens the level list at once when
 * MainObjectScript.instance.loadLevel is set. The buttons swap panels by activating one and
 * deactivating others, load scenes by build index, and flip the Soundon and Musicon preferences.
 * levelmaneger enables each level button tagged "levels" whose name number does not exceed
 * buildlevelsunlocked, and it runs again whenever the visible page of buttons changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class menu_pannl_manager : MonoBehaviour {

	public GameObject stage_pannl;
	public GameObject startMen_panl;
	public GameObject setting_panl;
    public GameObject levels_pannl;
    public GameObject[] allLevels;
    public GameObject levels_pannl_1;
    public GameObject levels_pannl_2;
    public GameObject levels_pannl_3;
    public GameObject LockImage;
    /// <summary>
    /// Set to the latest instance in Start.
    /// </summary>
    public static menu_pannl_manager menu_script;

    public AudioSource sound;
    public AudioClip buttonClick;

    public Toggle soundtogglecheck, musictogglecheck;
    public GameObject bgMusic;
   

    public Slider volumeScroll;

	// Use this for initialization
	void Start () {
        // GetInt returns 0 for a missing key, so the lock shows until OpenAreaUnlock is exactly 1.
        if(PlayerPrefs.GetInt("OpenAreaUnlock") == 1)
        {
            LockImage.SetActive(false);
        }
        else
        {
            LockImage.SetActive(true);
        }

		// The loadLevel read and the BGMusic write below both need MainObjectScript.instance, so
		// it is created first when none exists.
		if(MainObjectScript.instance == null)
		{
			new MainObjectScript();
		}

		// The flag is cleared after use so that later loads open on the start panel.
		if(MainObjectScript.instance.loadLevel)
		{
			levels_btn ();
			MainObjectScript.instance.loadLevel = false;
		}

        menu_script = this;

        MainObjectScript.instance.BGMusic = bgMusic;

        // On first run, build level 1 starts unlocked; levelmaneger compares button numbers
        // against this value.
        if (!PlayerPrefs.HasKey("buildlevelsunlocked"))
        {
            PlayerPrefs.SetInt("buildlevelsunlocked", 1);
        }

        
        //Sound

        if (!PlayerPrefs.HasKey("Soundon"))
        {
            PlayerPrefs.SetInt("Soundon", 1);
            AudioListener.volume = 1;
        }
        else
        {
            // Only a stored 1 counts as on; any other value mutes the listener.
            if (PlayerPrefs.GetInt("Soundon") == 1)
            {
                soundtogglecheck.isOn = true;
            }
            else
            {
                AudioListener.volume = 0;
                soundtogglecheck.isOn = false;
            }
        }

        //Music

        if (!PlayerPrefs.HasKey("Musicon"))
        {
            PlayerPrefs.SetInt("Musicon", 1);
        }

        // Music is a separate setting that activates or deactivates bgMusic instead of changing
        // the listener volume.
        if (PlayerPrefs.GetInt("Musicon") == 1)
        {
            musictogglecheck.isOn = true;
            bgMusic.SetActive(true);
        }
        else
        {
            musictogglecheck.isOn = false;
            bgMusic.SetActive(false);
        }

        // The slider starts at the volume just set and writes every change straight to
        // AudioListener.volume; slider values are not saved to PlayerPrefs.
        volumeScroll.value = AudioListener.volume;
        volumeScroll.onValueChanged.AddListener(delegate { AudioListener.volume = volumeScroll.value; });




    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void back_btn()
    {
        sound.PlayOneShot(buttonClick);
        startMen_panl.SetActive(true);
        levels_pannl.SetActive(false);
        setting_panl.SetActive(false);
    }

    /// <summary>
    /// Disables every tagged button, then re-enables the unlocked ones. Each name must split on a
    /// space with an integer second part, as in "level 4". With buildlevelsunlocked at 3, "level 2"
    /// becomes interactable and swaps its Image child for its Text child, while "level 4" stays
    /// disabled. FindGameObjectsWithTag returns only active objects, so only the visible page is
    /// updated.
    /// </summary>
    public void levelmaneger()
    {
        allLevels = GameObject.FindGameObjectsWithTag("levels");

        for (int i = 0; i < allLevels.Length; i++)
        {
            allLevels[i].GetComponent<Button>().interactable = false;
        }

        int unlocklevel = PlayerPrefs.GetInt("buildlevelsunlocked");

        for (int i = 0; i < allLevels.Length; i++)
        {
            string[] splitName = allLevels[i].name.Split(" ".ToCharArray());
            int splitnumber = int.Parse(splitName[1]);
            
            print("level " + PlayerPrefs.GetInt("buildlevelsunlocked"));

            if (splitnumber <= unlocklevel)
            {
                allLevels[i].GetComponent<Button>().interactable = true;
                allLevels[i].transform.FindChild("Image").gameObject.SetActive(false);
                allLevels[i].transform.FindChild("Text").gameObject.SetActive(true);
                
            }
            else
            {
                allLevels[i].GetComponent<Button>().interactable = false;
            }
        }
    }

    public void mainMenu_btn()
    {
		sound.PlayOneShot (buttonClick);
        Application.LoadLevel(0);
    }

    public void setting_btn()
    {
        sound.PlayOneShot(buttonClick);
        startMen_panl.SetActive(false);
        setting_panl.SetActive(true);
    }

    public void play_again()
    {
        sound.PlayOneShot(buttonClick);
        Application.LoadLevel(Application.loadedLevel);
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Loads the build index passed by the button, without a click sound.
    /// </summary>
    public void levels(int level)
	{
		
        Application.LoadLevel(level);

    }

    /// <summary>
    /// Steps the pages 1 to 2 to 3 and does nothing on page 3. levelmaneger runs after the swap so
    /// the newly shown buttons are found by tag.
    /// </summary>
    public void next_level_panl_btn()
    {
        sound.PlayOneShot(buttonClick);
        if (levels_pannl_1.activeInHierarchy)
        {
            levels_pannl_1.SetActive(false);
            levels_pannl_2.SetActive(true);
        }
        else
			if (levels_pannl_2.activeInHierarchy)
        {
            levels_pannl_2.SetActive(false);
            levels_pannl_3.SetActive(true);
        }
        levelmaneger();
    }

    /// <summary>
    /// Steps the pages 3 to 2 to 1 and stops at 1.
    /// </summary>
    public void previous_level_panl_btn()
    {
        sound.PlayOneShot(buttonClick);
        if (levels_pannl_2.activeInHierarchy)
        {
            levels_pannl_1.SetActive(true);
            levels_pannl_2.SetActive(false);
        }
        else
			if (levels_pannl_3.activeInHierarchy)
        {
            levels_pannl_2.SetActive(true);
            levels_pannl_3.SetActive(false);
        }
        levelmaneger();
    }

    public void levels_btn()
    {
        sound.PlayOneShot(buttonClick);
        levels_pannl.SetActive(true);
        startMen_panl.SetActive(false);
        levelmaneger();

    }

    public void open_levels_btn()
    {
        sound.PlayOneShot(buttonClick);
        // Build index 2 is the scene that parking gives its own rules through
        // Application.loadedLevel.
        Application.LoadLevel(2);
        
    }

    /// <summary>
    /// A stored 0 turns sound on and any other value turns it off; the listener volume and the
    /// toggle follow.
    /// </summary>
    public void SoundonOff()
    {
        sound.PlayOneShot(buttonClick);


        if (PlayerPrefs.GetInt("Soundon") == 0)
        {
            PlayerPrefs.SetInt("Soundon", 1);

            AudioListener.volume = 1;
            soundtogglecheck.isOn = true;
        }
        else
        {
            PlayerPrefs.SetInt("Soundon", 0);

            AudioListener.volume = 0;
            soundtogglecheck.isOn = false;
        }
    }

    /// <summary>
    /// The same flip for Musicon, applied by activating or deactivating bgMusic.
    /// </summary>
    public void MusiconOff()
    {

        sound.PlayOneShot(buttonClick);

        if (PlayerPrefs.GetInt("Musicon") == 0)
        {
            PlayerPrefs.SetInt("Musicon", 1);

            bgMusic.SetActive(true);
            musictogglecheck.isOn = true;
        }
        else
        {
            PlayerPrefs.SetInt("Musicon", 0);

            musictogglecheck.isOn = false;
            bgMusic.SetActive(false);
        }
    }
}
