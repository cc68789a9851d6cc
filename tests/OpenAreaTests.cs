/*
 * Drives the open area, scene 2. Each test first sets UnlockedOpenLevels and clicks through from
 * the main menu, then browses stages, plays one, parks, and uses the in-stage buttons. Open is the
 * shared entry point. The unlocked count decides the stage the browser starts on and the highest
 * stage that can be played.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Scene 2, the open area.</summary>
public class OpenAreaTests : Game
{
    static void Open(int unlocked)
    {
        PlayerPrefs.SetInt("UnlockedOpenLevels", unlocked);
        Do("click Canvas open_levels_btn");
    }

    [Fact]
    public void BrowserMovesOneStageAtATimeAndMarksItsParkingBox()
    {
        Open(2);
        Assert.Equal("Level 2", Text("LevelName"));
        var marker = Get("yellow marker").transform;
        // The marker sits on stage 2's parking box. Its heading grows by 45 degrees per stage: 45
        // at stage 1, 90 at stage 2 and 135 at stage 3.
        Assert.Equal(new Vector3(0, 1, 10), marker.position);
        Assert.Equal(90, marker.eulerAngles.y, 2);
        Assert.True(Active("Previous") && Active("Next") && Active("Play"));

        Do("click SceneSelector NextStage");
        Assert.Equal("Level 3", Text("LevelName"));
        Assert.False(Active("Play"));
        Assert.Equal(135, marker.eulerAngles.y, 2);
        // Stage 3 is past the unlocked 2, so Play hides there. Two steps back reach stage 1,
        // inside the unlocked range, so Play shows again.
        Do("click SceneSelector PeviousStage", "click SceneSelector PeviousStage");
        Assert.True(Active("Play"));
        Assert.Equal(45, marker.eulerAngles.y, 2);
        Do("click SceneSelector PeviousStage");
        Assert.Equal("Level 0", Text("LevelName"));
        Assert.False(Active("Previous"));

        Do("click SceneSelector allSoundOff");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Active("sound off"));
        Do("click SceneSelector MainMenuBtn");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void PlayClonesTheCarAtTheStageAndStartsTheClock()
    {
        Open(1);
        Do("click SceneSelector Play");
        Assert.True(Active("GameControllers"));
        Assert.False(Active("browser") || Active("play canvas"));
        // The cloned car starts at stage 1's spot. The game manager receives the car's own parking
        // sensors.
        Assert.Equal(new Vector3(0, 0.5f, -10), Get("open car(Clone)").transform.position);
        Assert.Equal(Get("open car(Clone)").GetComponentsInChildren<parking>(), GameManager.gamemangr_script.PARK);
        Do("wait 1");
        Assert.True(Active("play canvas"));
        // The play canvas appears after 1 s, and the clock reads 3 after 3 s in all.
        Do("wait 2");
        Assert.Equal(3, Get<calculateScore>("calculateScore").TimeTaken);
    }

    [Fact]
    public void ParkingClearsTheStageAndBringsTheBrowserBack()
    {
        Open(0);
        // The car reaches the point after 4.5 s of play, so the stored best time is 4 and the
        // asserted score is 4500/4 = 1125.
        Do("click SceneSelector Play", "wait 4.5");
        var point = Get("parking point").transform.position;
        // The car parks, then hits a rock as the clear panel shows: it dies as the stage clears.
        var rock = new GameObject("rock") { tag = "openDead" };
        rock.AddComponent<BoxCollider>().transform.position = point + new Vector3(0, 0.5f, 2.8f);
        Do(FormattableString.Invariant($"move \"open car(Clone)\" {point.x} 0.5 {point.z}"));
        Move("open car(Clone)", point + new Vector3(0, 0.5f, 0.5f));
        Assert.Equal(4500 / 4, calculateScore.scoreScript.SCORE);
        Assert.True(Active("star 1") && Active("star 2") && Active("star 3"));
        Assert.Equal(4, PlayerPrefs.GetInt("bbesttime0"));
        // Clearing stage 0 raises UnlockedOpenLevels from 0 to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedOpenLevels"));
        Assert.True(Active("level clear panl") && Active("browser"));
        Assert.False(Active("GameControllers") || Active("Play"));
        // Stepping away and back restores stage 0's parking point.
        Do("click SceneSelector NextStage", "click SceneSelector PeviousStage");
        Assert.True(Active("parking point"));
    }

    [Fact]
    public void StageButtonsPauseResumeReplayAndMoveOn()
    {
        Open(1);
        // The pause check runs after 1.5 s of play, past the 1 s the play canvas takes to appear.
        Do("click SceneSelector Play", "wait 1.5", "click openLevelManager pause_btn");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("pause panel"));
        Do("click openLevelManager resume_btn");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("pause panel"));

        Do("click openLevelManager play_again");
        Assert.True(Active("GameControllers"));
        Assert.True(Active("stage 1") && Get("open car(Clone)") != null);
        Do("click openLevelManager restart_btn");
        Assert.False(Active("GameControllers"));
        Assert.True(Active("browser"));
        Do("click SceneSelector Play", "click openLevelManager next_stage");
        // next_stage raises SelectedLevel from 1 to 2 and leaves the stage.
        Assert.Equal(2, MainObjectScript.instance.SelectedLevel);
        Assert.False(Active("GameControllers"));

        Do("click SceneSelector Play", "click openLevelManager play_again", "wait 1.5");
        // Parking stage 1 brings the browser back with Previous showing.
        Move("open car(Clone)", Get("parking point").transform.position + new Vector3(0, 0.5f, 0));
        Assert.True(Active("browser") && Active("Previous"));
    }
}
