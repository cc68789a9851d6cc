/*
 * Spawns the player's car for the current floor. It takes the floor index from level_manager,
 * picks a car prefab whose range widens with the floor, wires the health component to the HUD,
 * timer and score scripts, and places the car at that floor's spawn point. It then hands the car's
 * parking sensors to GameManager, retrying each frame until the list is filled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class car_instantiation : MonoBehaviour
{
    public GameObject HEALTH;
    public timer TIMER_SCRIPT;
    public calculateScore SCORE_SCRIPT;
    public GameObject[] CAR;
    public Transform[] dummy_places;
    public int LevelIndex;
    public int Level;
    int selectedCar;
    int selectedPlace;
    public UnityEngine.UI.Scrollbar gear;
    public level_manager levelManager;
    public bool test;
    public int carnumber;
    public int LevelsOnEachFloor = 5;
    GameObject car;

    void Start()
    {

    }

    public void InstantiateCar()
    {

      
		LevelIndex = levelManager.LevelIndex;

        if (!test)
        {
            // Random.Range with ints excludes the upper bound. Floor 2 picks from prefabs 0–3, and
            // floor 0 gives Range(0,0), which returns 0.
            selectedCar = Random.Range(0, Mathf.Clamp(((LevelIndex) * 2), 0,CAR.Length));
        }

        else {
            selectedCar = carnumber;
        }
        // One spawn point per floor, so dummy_places needs an entry for every LevelIndex used.
        selectedPlace = LevelIndex;

        // The fields are set on the prefab's component before Instantiate, so the spawned copy
        // carries the same references.
        health h = CAR[selectedCar].GetComponent<health>();
        h.healthOBJ = HEALTH;
        h.timer_script = TIMER_SCRIPT;
        h.score_script = SCORE_SCRIPT;
        car = Instantiate(CAR[selectedCar], dummy_places[selectedPlace].position,dummy_places[selectedPlace].rotation) as GameObject;
        if (GameManager.gamemangr_script != null)
        {
            GameManager.gamemangr_script.PARK = car.GetComponentsInChildren<parking>();
        }
        Invoke("freezePark", 1);

    }
    void Update()
    {
        if (GameManager.gamemangr_script != null && car != null)
        {
            // Covers the case where GameManager was not ready when the car spawned or the list
            // came back empty.
            if (GameManager.gamemangr_script.PARK == null || GameManager.gamemangr_script.PARK.Length == 0)
            {
                GameManager.gamemangr_script.PARK = car.GetComponentsInChildren<parking>();
            }
        }
    }

    /// <summary>
    /// Runs one second after spawning and puts the gear scrollbar at 1.
    /// </summary>
    void freezePark(){
        gear.value = 1;
    }
}
