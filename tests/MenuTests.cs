/*
 * Drives the main menu by clicking buttons named by holder and button. It checks panel visibility,
 * level locks, audio choices kept in PlayerPrefs and which scene gets loaded. Level and Park from
 * the base class enter a level and finish it, which is how a test earns an unlock. The last test
 * calls Blank, builds the older MENU component by hand and calls its methods directly.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene 0, the main menu.</summary>
public class MenuTests : Game
{
    [Fact]
    public void PanelsOpenAndCloseAndTheMenuReloads()
    {
        Do("click Canvas setting_btn");
        Assert.True(Active("settings"));
        Assert.False(Active("start menu"));
        Do("click Canvas back_btn");
        Assert.True(Active("start menu"));
        Assert.False(Active("settings"));
        Do("click Canvas levels_btn");
        Assert.True(Active("level list"));
        Do("click Canvas mainMenu_btn");
        Assert.False(Active("level list"));
        Assert.Contains("sound: button click on Canvas", output.ToString());
    }

    [Fact]
    public void LevelsUnlockAsTheyAreClearedOnEveryPage()
    {
        Do("click Canvas levels_btn");
        Assert.True(Get<Button>("Level 1").interactable);
        // An open button hides its Image child and shows its Text child.
        Assert.False(Get("Level 1").transform.FindChild("Image").gameObject.activeSelf);
        Assert.True(Get("Level 1").transform.FindChild("Text").gameObject.activeSelf);
        Assert.False(Get<Button>("Level 2").interactable);

        // Finishing Level(1) leaves Level 3 as the highest open button, while Level 4 stays
        // locked.
        Level(1);
        Park();
        Do("click level_manager main_menu_btn", "click Canvas levels_btn");
        Assert.True(Get<Button>("Level 3").interactable);
        Assert.False(Get("Level 3").transform.FindChild("Image").gameObject.activeSelf);
        Assert.False(Get<Button>("Level 4").interactable);
        Do("click Canvas next_level_panl_btn");
        // Level 13 is on page 2 and is still locked.
        Assert.True(Active("page 2"));
        Assert.False(Get<Button>("Level 13").interactable);
        Do("click Canvas previous_level_panl_btn");
        Assert.True(Active("page 1"));
        Assert.True(Get<Button>("Level 2").interactable);
    }

    [Fact]
    public void SoundAndMusicChoicesAreKeptForTheNextStart()
    {
        Do("click Canvas SoundonOff", "click Canvas MusiconOff");
        Assert.Equal(0, AudioListener.volume);
        Assert.False(Get<Toggle>("sound toggle").isOn);
        Assert.False(Active("music"));

        // Raising the volume by hand does not survive a reload. The menu reapplies the stored mute
        // when it comes back.
        AudioListener.volume = 1;
        Do("click Canvas mainMenu_btn");
        Assert.Equal(0, AudioListener.volume);
        Assert.False(Get<Toggle>("music toggle").isOn);
        Assert.False(Active("music"));

        // Turning sound on again and moving the slider sets the listener volume directly and
        // stores Soundon as 1.
        Do("click Canvas SoundonOff", "set \"volume slider\" 0.4");
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("Soundon"));
    }

    [Fact]
    public void OpenAreaIsLockedUntilUnlockedAndLoadsSceneTwo()
    {
        Assert.True(Active("LockImage"));
        PlayerPrefs.SetInt("OpenAreaUnlock", 1);
        // The menu reads OpenAreaUnlock only when it loads, so the reload is needed to hide the
        // lock.
        Do("click Canvas mainMenu_btn");
        Assert.False(Active("LockImage"));
        Do("click Canvas open_levels_btn");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void LevelButtonsLoadTheGarageOnTheirLevel()
    {
        // The trailing 4 is passed to the button's handler. It loads scene 1 with
        // level_manager.Level set to 4.
        Do("click Canvas butn_1 4");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(4, Get<level_manager>("level_manager").Level);
        Do("click level_manager main_menu_btn", "click Canvas levels 2");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void BackToTheListOpensItOnce()
    {
        Level(0);
        // The levels button inside a level returns to scene 0 with the list already open.
        Do("click level_manager levls_btn");
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Active("level list"));
        // The next visit to the main menu does not reopen the list.
        Do("click Canvas mainMenu_btn");
        Assert.False(Active("level list"));
    }

    [Fact]
    public void OlderMenuLocksSwitchesPanelsMutesLoadsAndQuits()
    {
        Blank();
        var holder = Off("menu");
        var menu = holder.AddComponent<MENU>();
        menu.sound = holder.AddComponent<AudioSource>();
        menu.menupanel = new GameObject("menu panel");
        menu.settingpanel = new GameObject("setting panel");
        menu.levelspanel = new GameObject("levels panel");
        menu.soundtogglecheck = holder.AddComponent<Toggle>();
        // These two tagged buttons, each with Image and Text children, are what MENU locks and
        // unlocks.
        foreach (var n in new[] { 1, 2 })
        {
            var level = new GameObject("Level " + n) { tag = "levels" };
            level.AddComponent<Button>();
            new GameObject("Image").transform.parent = level.transform;
            new GameObject("Text").transform.parent = level.transform;
        }
        holder.SetActive(true);
        // One frame after the holder is switched on, Level 1 alone is open and Soundon starts at
        // 1.
        Player.Frame(0.02f);
        Assert.Equal(1, PlayerPrefs.GetInt("Soundon"));
        Assert.True(Get<Button>("Level 1").interactable);
        Assert.False(Get<Button>("Level 2").interactable);

        menu.settingON();
        Assert.True(menu.settingpanel.activeSelf && !menu.menupanel.activeSelf);
        menu.returnBtn();
        menu.tstart();
        Assert.True(menu.levelspanel.activeSelf && !menu.menupanel.activeSelf);
        menu.back();
        Assert.True(menu.menupanel.activeSelf && !menu.levelspanel.activeSelf);
        menu.SoundonOff();
        Assert.Equal(0, AudioListener.volume);
        Assert.False(menu.soundtogglecheck.isOn);
        AudioListener.volume = 1;
        // Start reapplies the stored mute, so the volume drops back to 0.
        menu.Start();
        Assert.Equal(0, AudioListener.volume);
        menu.quit();
        Assert.True(Player.quitting);
        menu.level(2);
        // level loads its scene only on a later frame, hence the extra Frame before the check.
        Player.Frame(0.02f);
        Assert.Equal(2, Application.loadedLevel);
    }
}
