/*
 * Builds single game components by hand on new objects and drives them through the base Game
 * helpers. Do runs scripted steps such as waits and key presses. Move shifts a named object. Set
 * writes a member by name. The asserts then read object state or search the text collected in
 * output. The constructor calls Blank, so each test sets up its own objects instead of using a
 * level's scene. Box is the shared helper for the colliders that sensors and triggers must hit.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

/// <summary>Components that no scene of the host holds, put on objects by hand.</summary>
public class HandTests : Game
{
    public HandTests() => Blank();

    /// <summary>
    /// Each box gets a BoxCollider at its position, so raycasts and triggers in the tested
    /// component have something to meet. The tag and layer default to untagged and layer 0, and
    /// callers pass their own where a component filters by tag or by layer mask.
    /// </summary>
    static GameObject Box(string name, Vector3 at, string tag = "Untagged", int layer = 0)
    {
        var made = new GameObject(name) { tag = tag, layer = layer };
        made.transform.position = at;
        made.AddComponent<BoxCollider>();
        return made;
    }

    [Fact]
    public void GearPracticeAsksForGearZeroThenParkingThenGearOne()
    {
        // The practice component and its scrollbar share one holder. The holder is switched on
        // only after every reference below has been wired.
        var holder = Off("gear practice");
        var practice = holder.AddComponent<gear_change>();
        practice.gear = holder.AddComponent<Scrollbar>();
        var panels = new[] { "gear panel", "good", "park panel", "congratulations" };
        var made = new List<GameObject>();
        foreach (var p in panels) made.Add(new GameObject(p));
        practice.gear_pannl = made[0];
        practice.good = made[1];
        practice.park_pannl = made[2];
        practice.congrates_pannl = made[3];
        // Only the gear panel starts visible. Each later assert tracks which of the four panels is
        // on after a step.
        made[1].SetActive(false);
        made[2].SetActive(false);
        made[3].SetActive(false);
        // The sensor starts 4 units up and 20 units ahead of the spot at (0,-5,0). A mask of 1
        // admits layer 0, which is the layer Box gave the spot.
        var sensor = new GameObject("sensor").AddComponent<PARKING>();
        sensor.transform.position = new Vector3(0, 4, 20);
        sensor.mask = 1;
        sensor.yellow_circle = new GameObject("yellow");
        practice.PARK = new[] { sensor };
        Box("spot", new Vector3(0, -5, 0), "parkpoint");
        holder.SetActive(true);
        Do("wait 0.1");
        Assert.True(sensor.yellow_circle.activeSelf);

        practice.gear.value = 0;
        Do("wait 0.1");
        Assert.True(!made[0].activeSelf && made[1].activeSelf);
        // Moving the sensor to x and z of zero puts it straight above the spot, 9 units over it.
        // That counts as parked, so the park panel opens and the yellow circle hides.
        sensor.transform.position = new Vector3(0, 4, 0);
        Do("wait 0.1");
        Assert.True(made[2].activeSelf && !sensor.yellow_circle.activeSelf);
        // Choosing gear 1 only after parking ends the practice with the congratulations panel.
        practice.gear.value = 1;
        Do("wait 0.1");
        Assert.True(made[3].activeSelf && !made[2].activeSelf);
        practice.scenes_btn();
        Do("wait 0.1");
        // scenes_btn leads to scene 2, the open area.
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void ScreenshotNumbersGoOnAcrossRuns()
    {
        // Two different screenshot components answer the same F key. The file number comes from
        // the PlayerPrefs key Screen, and that key survives the Blank call between them. So the
        // second capture is named Screenshot (1).png and leaves the counter at 2.
        new GameObject("camera").AddComponent<takSnapShot>();
        Do("key F");
        Assert.Contains("screenshot: Screenshot (0).png at 4x", output.ToString());
        Blank();
        new GameObject("camera").AddComponent<takesceenshot>();
        Do("key F");
        Assert.Contains("screenshot: Screenshot (1).png at 4x", output.ToString());
        Assert.True(File.Exists("Screenshot (1).png"));
        Assert.Equal(2, PlayerPrefs.GetInt("Screen"));
    }

    [Fact]
    public void AudioScriptPlaysAgainEveryDelay()
    {
        var speaker = Off("speaker");
        speaker.AddComponent<AudioSource>().clip = new AudioClip("horn");
        speaker.AddComponent<audioScript>().Playdelay = 0.5f;
        speaker.SetActive(true);
        Do("wait 1.6");
        // Three whole 0.5 s delays fit in 1.6 s, so the clip should be logged three times. Split
        // returns one more piece than there are matches, hence the minus one.
        Assert.Equal(3, output.ToString().Split("sound: horn on speaker").Length - 1);
    }

    [Fact]
    public void SmoothFollowTrailsItsTargetAndLooksAtIt()
    {
        var target = new GameObject("target");
        target.transform.position = new Vector3(3, 0, 7);
        var follow = new GameObject("camera").AddComponent<SmoothFollow>();
        Set(follow, "target", target.transform);
        // A heightDamping of 100 lets the height settle within a single 0.1 s wait.
        Set(follow, "heightDamping", 100f);
        Do("wait 0.1");
        // The camera ends 10 back and 5 up from the target at (3,0,7), which gives (3,5,-3).
        // Comparing ToString output ignores float error below the printed precision.
        Assert.Equal(new Vector3(3, 5, -3).ToString(), follow.transform.position.ToString());
        // Looking down at the target from 5 up and 10 back gives a pitch of atan(5/10), about
        // 26.57 degrees.
        Assert.Equal(new Vector3(26.57f, 0, 0).ToString(), follow.transform.eulerAngles.ToString());
    }

    [Fact]
    public void ActivatorMenuLeavesOneObjectOnInTurn()
    {
        var holder = Off("menu");
        var menu = holder.AddComponent<SimpleActivatorMenu>();
        menu.objects = new[] { new GameObject("first"), new GameObject("second") };
        menu.camSwitchButton = holder.AddComponent<GUIText>();
        holder.SetActive(true);
        // Switching the holder on already labels the button with the first object's name.
        Assert.Equal("first", menu.camSwitchButton.text);
        menu.NextCamera();
        Assert.True(!menu.objects[0].activeSelf && menu.objects[1].activeSelf);
        Assert.Equal("second", menu.camSwitchButton.text);
        // A second NextCamera wraps from the last object back to the first.
        menu.NextCamera();
        Assert.True(menu.objects[0].activeSelf && !menu.objects[1].activeSelf);
    }

    [Fact]
    public void TimedObjectsActivateDeactivateDestroyAndReload()
    {
        var holder = Off("timed");
        var activator = holder.AddComponent<TimedObjectActivator>();
        GameObject shown = Off("shown"), hidden = new GameObject("hidden"), doomed = new GameObject("doomed");
        // Three entries fire at 1 s and the reload fires at 2 s. The reload entry needs no target.
        activator.entries.entries = new[]
        {
            new TimedObjectActivator.Entry { target = shown, action = TimedObjectActivator.Action.Activate, delay = 1 },
            new TimedObjectActivator.Entry { target = hidden, action = TimedObjectActivator.Action.Deactivate, delay = 1 },
            new TimedObjectActivator.Entry { target = doomed, action = TimedObjectActivator.Action.Destroy, delay = 1 },
            new TimedObjectActivator.Entry { action = TimedObjectActivator.Action.ReloadLevel, delay = 2 },
        };
        var timed = Off("short lived");
        var destructor = timed.AddComponent<TimedObjectDestructor>();
        // With m_DetachChildren set, the child is unparented before its parent is destroyed, so
        // the child outlives timed.
        Set(destructor, "m_DetachChildren", true);
        var child = new GameObject("child");
        child.transform.parent = timed.transform;
        holder.SetActive(true);
        timed.SetActive(true);
        Do("wait 0.9");
        // At 0.9 s nothing has fired yet. Unity's overloaded == makes a destroyed object compare
        // equal to null, and these checks rely on that.
        Assert.True(doomed != null && timed != null && !shown.activeSelf);
        Do("wait 0.2");
        Assert.True(shown.activeSelf && !hidden.activeSelf && doomed == null);
        Assert.True(timed == null && child != null && child.transform.parent == null);
        // By 2.1 s the reload has run. It removes the holder and the freed child and leaves scene
        // 9 loaded.
        Do("wait 1");
        Assert.True(holder == null && child == null);
        Assert.Equal(9, Application.loadedLevel);
    }

    [Fact]
    public void CarInTheTriggerSwapsCamerasAtHalfSpeedForOneGameSecond()
    {
        var zone = Box("zone", Vector3.zero);
        zone.GetComponent<BoxCollider>().isTrigger = true;
        var swap = zone.AddComponent<my_camera>();
        swap.rcc = new GameObject("rcc");
        swap.myCamera = Off("my camera");
        var car = Box("car", new Vector3(0, 0, 10));
        car.AddComponent<Rigidbody>();
        // The car starts 10 units away with a Rigidbody. Moving it to the origin puts it inside
        // the trigger zone.
        Move("car", Vector3.zero);
        Assert.True(!swap.rcc.activeSelf && swap.myCamera.activeSelf);
        Assert.Equal(0.5f, Time.timeScale);
        // The one-second wait runs at the halved time scale. Afterward both cameras and the time
        // scale are back to normal.
        Do("wait 1");
        Assert.True(swap.rcc.activeSelf && !swap.myCamera.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ReverseGearCueShowsForTwoSeconds()
    {
        var car = Box("car", new Vector3(0, 0, 10));
        car.AddComponent<Rigidbody>();
        var reverse = car.AddComponent<reverse_gear>();
        reverse.reverse_cube = Off("cue");
        // Only the cube's tag marks it. The car carries the Rigidbody and the component, so the
        // car's own collider enters the trigger.
        Box("cube", Vector3.zero, "revers_gear_cube").GetComponent<BoxCollider>().isTrigger = true;
        Move("car", Vector3.zero);
        Assert.True(reverse.reverse_cube.activeSelf);
        Do("wait 2");
        Assert.False(reverse.reverse_cube.activeSelf);
    }

    [Fact]
    public void CheckParkingRemovesItsRootOverOrIntoAParkpoint()
    {
        // The spot is on layer 3, which matches the mask 1 << 3 = 8 given to the first check.
        Box("spot", new Vector3(0, -1, 0), "parkpoint", 3);
        var car = new GameObject("car");
        var check = new GameObject("check");
        check.transform.parent = car.transform;
        check.AddComponent<checkParking>().mask = 1 << 3;
        // With the car 9 units ahead, nothing lies under the check. At the origin it finds the
        // spot 1 unit below and removes the whole car, which is its root, not just itself.
        car.transform.position = new Vector3(0, -0.2f, 9);
        Do("wait 0.1");
        Assert.True(car != null);
        car.transform.position = Vector3.zero;
        Do("wait 0.1");
        Assert.True(car == null);

        // This second case uses a trigger sensor with the default mask on a car that has a
        // Rigidbody.
        var other = new GameObject("other car");
        other.AddComponent<Rigidbody>();
        var sensor = Box("sensor", new Vector3(0, 0, 9));
        sensor.transform.parent = other.transform;
        sensor.AddComponent<checkParking>();
        sensor.GetComponent<BoxCollider>().isTrigger = true;
        // The sensor sits 9 ahead of its parent. Moving the root to (0,-1,-9) therefore puts the
        // sensor at (0,-1,0), inside the spot.
        Move("other car", new Vector3(0, -1, -9));
        Assert.True(other == null);
    }

    [Fact]
    public void TransformMovesForwardOneUnitAGameSecond()
    {
        var mover = new GameObject("mover");
        mover.transform.rotation = Quaternion.Euler(0, 90, 0);
        mover.AddComponent<transform>();
        Do("wait 2");
        // Turned 90 degrees about y, forward points along +x. Two game seconds at one unit a
        // second leave x near 2, and the last argument is the number of decimal places compared.
        Assert.Equal(2, mover.transform.position.x, 1);
    }

    [Fact]
    public void CubeAnimationSwitchesCanvasesAndFreesItsChild()
    {
        var cube = new GameObject("cube").AddComponent<cube_script>();
        cube.levl_manager = Off("level manager");
        cube.canvs_ORG = Off("canvas");
        cube.CANVES_TEMP = new GameObject("temporary canvas");
        var child = new GameObject("child");
        child.transform.parent = cube.transform;
        // animation is called directly, with no wait, so the canvases swap and the child is freed
        // within the call.
        cube.animation();
        Assert.True(cube.levl_manager.activeSelf && cube.canvs_ORG.activeSelf && !cube.CANVES_TEMP.activeSelf);
        Assert.Null(child.transform.parent);
    }

    [Fact]
    public void ShareAndMarketLinksGoOutWithAClick()
    {
        var panel = new GameObject("rate panel");
        panel.AddComponent<AudioSource>();
        var links = panel.AddComponent<RateUsShareUs>();
        links.click = new AudioClip("click");
        // SendMessage reaches each public method by name, and each one plays the click once.
        panel.SendMessage("share");
        panel.SendMessage("MoreGames");
        panel.SendMessage("RateUs");
        var said = output.ToString();
        Assert.Equal(3, said.Split("sound: click on rate panel").Length - 1);
        // The share is a send intent of plain text wrapped in a chooser titled Share Via. Its text
        // is this app's store page, built from the bundle identifier.
        Assert.Contains("started android.content.Intent {createChooser: android.content.Intent {setAction: android.content.Intent.ACTION_SEND; setType: text/plain;", said);
        Assert.Contains("EXTRA_TEXT: https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier + "}, Share Via}", said);
        // More games searches the market by company name, and rate us opens this app's own market
        // page.
        Assert.Contains("url: market://search?q=pub:" + Application.companyName, said);
        Assert.Contains("url: market://details?id=" + Application.bundleIdentifier, said);
    }

    [Fact]
    public void BrakeZonesAreDrawnAsTranslucentRedCubes()
    {
        var zone = Box("zone", new Vector3(1, 2, 3));
        zone.GetComponent<BoxCollider>().size = new Vector3(4, 1, 2);
        var container = new GameObject("zones").AddComponent<RCC_AIBrakeZonesContainer>();
        container.brakeZones.Add(zone.transform);
        container.gameObject.SendMessage("OnDrawGizmos");
        // The zone is drawn at its position, unrotated, with its collider size and red at alpha
        // 0.25.
        Assert.Contains("gizmo: cube at (1.00, 2.00, 3.00) turned (0.00, 0.00, 0.00) size (4.00, 1.00, 2.00) RGBA(1.000, 0.000, 0.000, 0.250)", output.ToString());
    }
}
