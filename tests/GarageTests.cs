using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene 1, the garage levels.</summary>
public class GarageTests : Game
{
    static timer Clock => Object.FindObjectsOfType<timer>().Single();

    [Theory]
    [InlineData(0, 0)]
    [InlineData(7, 1)]
    public void LevelShowsOneLayoutTheCarAndParkedCarsOfItsFloor(int level, int floor)
    {
        Level(level);
        Assert.Single(Get("floor " + floor).GetComponentsInChildren<BoxCollider>(), b => b.tag == "parkpoint");
        Assert.Equal(Get("place " + floor).transform.position, Object.FindObjectsOfType<health>().Single().transform.position);
        var parked = Object.FindObjectsOfType<Transform>().Where(t => t.name == "parked car(Clone)").Select(t => t.position).ToList();
        Assert.Equal(5, parked.Distinct().Count());
        Assert.All(parked, p => Assert.Equal(floor * 10, p.y));
    }

    [Fact]
    public void TutorialRunsOnceThenIsSkipped()
    {
        Level(0, false);
        Assert.True(Active("step 1"));
        Assert.False(Active("timer"));
        Do("click score step1");
        Assert.True(Active("dummy camera") && Active("step 2"));
        Do("click score step2", "click score step3");
        Assert.False(Active("dummy camera"));
        Do("click score step4");
        Assert.True(PlayerPrefs.HasKey("FirstRun"));
        Assert.True(Active("timer") && Active("manager") && Active("gear"));

        Do("click level_manager play_again");
        Assert.False(Active("step 1"));
        Assert.True(Active("timer") && Get<timer>("timer").enabled);
    }

    [Fact]
    public void CountdownWarnsAtTenSecondsAndTimesOut()
    {
        Level(0);
        Assert.Equal("00:59", Text("countdown"));
        Do("wait 49");
        Assert.Equal(10, Clock.TimeLeft);
        Assert.Equal(Color.red, Get<Text>("sec").color);
        Assert.True(Get<Animator>("battery").enabled && Get<AudioSource>("battery").enabled);

        Do("wait 10.5");
        Assert.True(Active("timeout panel"));
        Assert.False(Active("game play") || Active("steering") || Active("gear"));
        Assert.True(AdCallerScript.showInterstitial && RCC_CameraOrbit.Gamover);
        Assert.False(Get<AudioSource>("background sound").enabled);
        Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>("player car(Clone)").constraints);
        Do("wait 2");
        Assert.True(Get<Rigidbody>("player car(Clone)").constraints.HasFlag(RigidbodyConstraints.FreezeRotationZ));
    }

    [Fact]
    public void TwoWallHitsApartKillAndOpenDeadKillsAtOnce()
    {
        Level(0);
        var car = "player car(Clone)";
        Move(car, new Vector3(0, 0.5f, 15));
        Move(car, Vector3.zero);
        Move(car, new Vector3(0, 0.5f, 15));
        Assert.Equal(50, health.phealth);
        Assert.Equal(0.5f, Get<Image>("health bar").fillAmount);
        Move(car, Vector3.zero);
        Do("wait 2");
        Move(car, new Vector3(0, 0.5f, 15));
        Assert.True(Active("dead panel"));
        Assert.Equal(Clock.TimeLeft * 5, calculateScore.scoreScript.SCORE);
        int left = Clock.TimeLeft;
        Do("wait 2");
        Assert.Equal(left, Clock.TimeLeft);

        Do("click level_manager play_again");
        Move(car, new Vector3(-20, 0.5f, 0));
        Assert.True(Active("dead panel"));
    }

    [Fact]
    public void ParkingWithTheGearAtOneClearsTheLevel()
    {
        Level(1);
        Do("set \"gear stick\" 0");
        Park();
        Assert.True(Active("green marker"));
        Assert.False(Active("level clear panel"));
        Do("set \"gear stick\" 1");
        Assert.True(Active("level clear panel"));
        int left = Clock.TimeLeft;
        Assert.Equal(left * 5 + 300, calculateScore.scoreScript.SCORE);
        Assert.True(Active("star 3"));
        Assert.Equal(60 - left, PlayerPrefs.GetInt("bbesttime1"));
        Assert.Equal(3, PlayerPrefs.GetInt("buildlevelsunlocked"));
        Do("wait 1");
        Assert.Equal(left, Clock.TimeLeft);
        Do("wait 2.5");
        Assert.Equal("MISSION 2", Text("mission"));
        Assert.True(AdCallerScript.showVideo);

        Do("click level_manager play_again", "wait 5");
        Park();
        Assert.Equal(60 - left, PlayerPrefs.GetInt("bbesttime1"));
        Assert.Equal("00:" + (60 - left), Text("best time"));

        // A sensor in another scene, the circles never found there: the cast goes on without them.
        Blank();
        parking.yellow_circle = parking.green_circle = null;
        var log = new StringWriter();
        System.Console.SetError(log);
        new GameObject("sensor").AddComponent<parking>();
        Do("wait 0.1");
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void ShownScoreEasesTowardTheScore()
    {
        Level(0);
        Park();
        float score = calculateScore.scoreScript.SCORE;
        int early = int.Parse(Text("score text"));
        Do("wait 3");
        int late = int.Parse(Text("score text"));
        Assert.InRange(early, 0, score - 100);
        Assert.Equal(score, late);
    }

    [Fact]
    public void PauseStopsGameTimeUntilResume()
    {
        Level(0);
        Do("click level_manager pause_btn");
        Assert.True(Active("pause panel"));
        Assert.False(Active("game play") || Active("pause button"));
        int left = Clock.TimeLeft;
        Do("wait 3");
        Assert.Equal(left, Clock.TimeLeft);
        Do("click level_manager resume_btn");
        Assert.False(Active("pause panel"));
        Assert.True(Active("game play") && Active("pause button"));
        Do("wait 2");
        Assert.True(Clock.TimeLeft < left);
    }

    [Fact]
    public void LevelButtonsAndTheRKeyMoveBetweenLevelsAndScenes()
    {
        Level(3);
        Do("click level_manager next_level_btn");
        Assert.Equal(4, MainObjectScript.instance.SelectedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("OpenAreaUnlock"));
        Do("click level_manager previous_level_btn");
        Assert.Equal(3, Get<level_manager>("level_manager").Level);

        var before = Get("level_manager");
        Do("key R");
        Assert.True(before == null && Get("level_manager") != null);
        Park();
        Move("player car(Clone)", Vector3.zero);
        Do("click \"clear buttons\" levels_btn");
        Assert.False(Active("level clear panel"));
        Get("level clear panel").SetActive(true);
        Do("click \"clear buttons\" mainMenu_btn");
        Assert.False(Active("level clear panel"));
        Do("click \"clear buttons\" play_again");
        Assert.Equal(3, Get<level_manager>("level_manager").Level);
        Do("click \"clear buttons\" main_menu_btn");
        Assert.Equal(0, Application.loadedLevel);
        Level(34);
        Do("click level_manager next_level_btn");
        Assert.Equal(34, MainObjectScript.instance.SelectedLevel);
        Do("click level_manager main_menu_btn");
        Assert.Equal(0, Application.loadedLevel);
        Level(0);
        Do("click level_manager previous_level_btn");
        Assert.Equal(0, MainObjectScript.instance.SelectedLevel);
    }

    [Fact]
    public void SoundButtonsMuteAndFlipEverySource()
    {
        Level(0);
        Do("click score allSoundOff");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Active("sound off") && !Active("sound on"));
        Do("click score allSoundOff");
        Assert.Equal(1, AudioListener.volume);
        Do("click score allSoundOn");
        Assert.False(Get<AudioSource>("background sound").enabled || Get<AudioSource>("level_manager").enabled);
    }
}
