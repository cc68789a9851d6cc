/*
 * Runs the level's tutorial panels and end-of-level scoring. On later runs the saved "FirstRun"
 * key makes Start skip the tutorial. Scoring either weighs the timer's time left and the shared
 * health value (completed_time) or divides a fixed number by the seconds counted by LoseTime
 * (completed_time_open). Both paths store a per-level best time in PlayerPrefs and call star to
 * show 0–3 stars from SCORE. Sound buttons toggle the global listener volume or every
 * AudioSource's enabled flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class calculateScore : MonoBehaviour
{
    public int Total_T;

    public int levelCompleted_T;
    public float SCORE;
    public Image score_image;
    public Text score_t;
    public timer timer_script;
    public static calculateScore scoreScript;
    private float scoreText;
    public Text mission;
    public Text your_time;
    public float best_time;
    public Text bestTime;
    public Text total_time;
    public float totl_time;

    public CountScoreToUser scoreTextUser;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject step1_pannl;
    public GameObject step2_pannel;
    public GameObject step3_pannl;
    public GameObject step4_pannl;
    public GameObject manager;
    public GameObject timer;
    public GameObject gear;
    public Image SoundOn;
    public Image SoundOff;

    public int TimeTaken;
    /// <summary>
    /// Default weights: with 40 seconds left and 100 health, SCORE = 40*5 + 100*3 = 500, which star
    /// shows as three stars.
    /// </summary>
    public float Points_PerSecond = 5;
    public float Total_Health = 100;
    public float Damaged_Health = 33;
    public float Points_perHealthPercent = 3;
    public float timedelta = 30;

    private AudioSource[] AllSounds;

    // Use this for initialization
    void Start()
    {
        // In scene 1 the timer stays off until the tutorial's step4 or skipStep turns it back on.
        if (Application.loadedLevel == 1) {
            timer_script.enabled = false;
        }


        SoundOff.gameObject.SetActive(false);
        SoundOn.gameObject.SetActive(true);
        scoreScript = this;
        levelCompleted_T = 0;

        // The key only exists after step4 has run once, so returning players go straight to play.
        // Scene 4 always shows the steps.
        if(PlayerPrefs.HasKey("FirstRun") && Application.loadedLevel != 4){
            skipStep();
        }
    }
    void OnEnable()
    {
        if(Application.loadedLevel == 2){
            // Started by name so StopTime can stop it with the same string.
            StartCoroutine("LoseTime"); 
        }
    }
    void Update()
    {
    }


    /// <summary>
    /// step1 to step4 are chained by the panels' buttons. Each one hides its panel and shows the
    /// next. The dummy camera from level_manager is on only during step 2.
    /// </summary>
    public void step1()
    {
        level_manager.levlManagr.dummyCam.SetActive(true);
        step1_pannl.SetActive(false);		
        step2_pannel.SetActive(true);
    }

    public void step2()
    {
        level_manager.levlManagr.dummyCam.SetActive(false);
        step2_pannel.SetActive(false);
        step3_pannl.SetActive(true);
    }
    public void step3()
    {
        step3_pannl.SetActive(false);
        step4_pannl.SetActive(true);
    }
    public void step4()
    {
        step4_pannl.SetActive(false);
        timer_script.enabled = true;
        // Writing the key is what makes Start skip the tutorial on every later load.
        PlayerPrefs.SetInt("FirstRun",0);
        timer.SetActive(true);
        manager.SetActive(true);
        gear.SetActive(true);
        Invoke("freezePark", 1);
    }
    public void skipStep(){
        
        // Returns early when no tutorial panel is assigned, leaving the timer and HUD as they are.
        if(!step1_pannl) return;
        step1_pannl.SetActive(false);
        step2_pannel.SetActive(false);
        step3_pannl.SetActive(false);
        step4_pannl.SetActive(false);
        timer.SetActive(true);
        manager.SetActive(true);
        gear.SetActive(true);
        Invoke("freezePark", 1);
        timer_script.enabled = true;
    }

    /// <summary>
    /// Runs one second after the HUD appears. Setting 0 then 1 makes the scrollbar's value change
    /// even if it already reads 1, so it ends in the 1 position with a change registered.
    /// </summary>
    void freezePark(){
        gear.GetComponentInChildren<Scrollbar>().value = 0;
        gear.GetComponentInChildren<Scrollbar>().value = 1;
    }


    public void SCORE_F()
    {
    }

    public void mission_text()
    {
        if (Application.loadedLevel == 1)
        {
            mission.text = "MISSION " +  (MainObjectScript.instance.SelectedLevel + 1);
        }
    }

    public void completed_time()
    {
        // Example after one wall hit: 40 seconds left and health 50 give 40*5 + 50*3 = 350, which
        // is two stars.
        SCORE = timer_script.TimeLeft * Points_PerSecond + health.phealth * Points_perHealthPercent ;
        scoreTextUser.Scored = SCORE;

        levelCompleted_T = (timer_script.totalTime - timer_script.Remaining_T);
        totl_time = timer_script.totalTime;
        total_time.text = "00:"+totl_time;
        // The default of 100000 means the first completion of a level always counts as a new best.
        best_time = PlayerPrefs.GetInt ("bbesttime"+MainObjectScript.instance.SelectedLevel, 100000);

        // A slower run keeps the stored best. An equal or faster one overwrites it.
        if (levelCompleted_T > best_time)
        {
            bestTime.text = "00:" + best_time;
        }
        else
        {

            PlayerPrefs.SetInt ("bbesttime"+MainObjectScript.instance.SelectedLevel, levelCompleted_T);

            bestTime.text = "00:" + levelCompleted_T;

        }

        star ();

        your_time.text = "00:" + levelCompleted_T;
    }

    public void completed_time_open()
    {
        // Stops the seconds counter before reading it. LoseTime waits in scaled time, so seconds
        // spent paused at timeScale 0 are not counted.
        StopTime();

        levelCompleted_T = TimeTaken;
        print("time taken is"+ TimeTaken);
        // Integer division: 10 seconds gives 450 (two stars in star), 9 gives 500 (three stars), 7
        // gives 642. At zero seconds SCORE keeps its previous value.
        if(TimeTaken!= 0) SCORE = 4500/ TimeTaken;

        scoreTextUser.Scored = SCORE;
        best_time = PlayerPrefs.GetInt ("bbesttime"+MainObjectScript.instance.SelectedLevel, 100000);

        if (levelCompleted_T > best_time)
        {
            bestTime.text = "00:" + best_time;
        }
        else
        {
            PlayerPrefs.SetInt ("bbesttime"+MainObjectScript.instance.SelectedLevel, levelCompleted_T);

            bestTime.text = "00:" + levelCompleted_T;

        }
        // The star call below sets all three stars again from SCORE, so what these branches choose
        // is replaced.
        if (levelCompleted_T <= 20)
        {
            star1.SetActive(true);
            star2.SetActive(true);
            star3.SetActive(true);
        }
        else if (levelCompleted_T <= 35 && levelCompleted_T >= 26)
        {
            star1.SetActive(true);
            star2.SetActive(true);
            star3.SetActive(false);
        }
        else if (levelCompleted_T <= 50 && levelCompleted_T >= 36)
        {
            star1.SetActive(true);
            star2.SetActive(false);
            star3.SetActive(false);
        }

        star ();

        your_time.text = "00:" + levelCompleted_T;

        // Clears the counter so a later call starts from zero.
        TimeTaken = 0;

    }



    /// <summary>
    /// Thresholds on SCORE: above 450 is three stars, 301–450 two, 201–300 one, and 200 or below
    /// none.
    /// </summary>
    public void star()
    {
        print("Star Score is " + SCORE);
        if (SCORE > 450)
        {
            star1.SetActive(true);
            star2.SetActive(true);
            star3.SetActive(true);
        }
        else if (450 >= SCORE && SCORE > 300)
        {
            star1.SetActive(true);
            star2.SetActive(true);
            star3.SetActive(false);

        }
        else if (300 >= SCORE && SCORE > 200)
        {
            star1.SetActive(true);
            star2.SetActive(false);
            star3.SetActive(false);

        }
        else
        {
            star1.SetActive(false);
            star2.SetActive(false);
            star3.SetActive(false);
        }
    }

    public void StopTime(){
        StopCoroutine("LoseTime");
    }

    IEnumerator LoseTime(){
        while(true){
            yield return new WaitForSeconds(1.0f);
            TimeTaken ++;
        }

    }

    public void allSoundOff(){
        // Any volume other than 0, including values between 0 and 1, becomes 0. Only 0 becomes 1.
        AudioListener.volume = (AudioListener.volume == 0 ? 1 : 0);
        if(AudioListener.volume == 0){
            SoundOn.gameObject.SetActive(false);
            SoundOff.gameObject.SetActive(true);
        }else{
            SoundOff.gameObject.SetActive(false);
            SoundOn.gameObject.SetActive(true);
        }
    }

    public void allSoundOn(){
        // Only sources that exist at the time of the call are flipped. Each one's enabled state is
        // inverted, so pressing twice restores them.
        AllSounds = FindObjectsOfType<AudioSource>();
        for(int i = 0;i<AllSounds.Length;i++){
            AllSounds[i].enabled = (AllSounds[i].enabled ? false : true);
        }
    }
}
