// Each test plays a level through the example's scene and actions, as the program joins the parts.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds a Scene for one level, drives it through Act and Play, and checks active flags,
/// poses and the counters on GameManager.Instance.
/// </summary>
public class LevelTests
{
    static readonly string[] Vehicles = { "Crane", "Truck", "Cement_emiter", "Truck_2", "Buldozer", "Maker" };

    /// <summary>
    /// Reads activeSelf, not activeInHierarchy, so an object counts as on even while one of its
    /// parents is off.
    /// </summary>
    static bool On(Scene scene, string path) => scene.Find(path).activeSelf;

    /// <summary>
    /// A vehicle counts as stopped only when its controller refuses input and its Rigidbody is
    /// kinematic; either alone fails.
    /// </summary>
    static void AssertStopped(GameObject vehicle)
    {
        Assert.False(vehicle.GetComponent<RCC_CarControllerV3>().canControl);
        Assert.True(vehicle.GetComponent<Rigidbody>().isKinematic);
    }

    /// <summary>
    /// Level 1 expects none of the listed vehicles, and levels 7 and 8 both expect Maker; only
    /// level 2 expects slide_1 shown.
    /// </summary>
    [Theory]
    [InlineData(1, null)]
    [InlineData(2, "Crane")]
    [InlineData(3, "Truck")]
    [InlineData(4, "Cement_emiter")]
    [InlineData(5, "Truck_2")]
    [InlineData(6, "Buldozer")]
    [InlineData(7, "Maker")]
    [InlineData(8, "Maker")]
    public void LevelStartTurnsOnItsVehicleAndHidesTheSlidesButAtLevel2(int level, string vehicle)
    {
        Scene scene = new Scene(level);

        // Every vehicle is checked, so a level passes only if its own vehicle is on and the other
        // five are off.
        foreach(string name in Vehicles)
        {
            Assert.Equal(name == vehicle, On(scene, name));
        }
        Assert.Equal(level == 2, On(scene, "Canvas/slide_1"));
    }

    [Fact]
    public void CranePicksEachItemAndDropsItOnItsTarget()
    {
        Scene scene = new Scene(2);
        // Each round counts one task for the pick and one for the drop, so round i reads 2i+1
        // after the pick and 2i+2 after the drop; for i = 1, that is 3 and then 4.
        for(int i = 0; i < 3; i++)
        {
            scene.Act("Item");
            scene.Act("pick");
            scene.Play();

            GameObject item = scene.Find("Crane/sack_" + i);
            // Once picked, a sack loses its marker, its tag and its minimap item, so it cannot be
            // picked again.
            Assert.False(On(scene, "Crane/sack_" + i + "/marker"));
            Assert.Equal("Untagged", item.tag);
            Assert.True(item.GetComponent<bl_MiniMapItem>().hidden);
            Assert.Equal(2 * i + 1, GameManager.Instance.tasksDone);

            scene.Act("park");
            scene.Act("drop");
            scene.Play();

            // The drop detaches the sack and lands it within 0.5 of part_i, and the next sack is
            // shown, except after the third round (i = 2), when none is left.
            Assert.Null(item.transform.parent);
            Assert.True(Vector3.Distance(item.transform.position, scene.Find("Crane/part/part_" + i).transform.position) <= 0.5f);
            Assert.True(i == 2 || On(scene, "Crane/sack/sack_" + (i + 1)));
            Assert.Equal(2 * i + 2, GameManager.Instance.tasksDone);
        }
    }

    [Fact]
    public void CraneSlidersDriveEachPartBothWaysAndResetCentresItsOwnSlider()
    {
        Scene scene = new Scene(2);
        // Each setting is a slider name and value. Angles near 360 are small negative tilts, since
        // Unity reports Euler angles from 0 to 360, so 330 to 335 means about -30 to -25 degrees.
        foreach(string setting in new[] { "arm_sliding=0", "s=1", "s_1=1", "s_2=1", "s_3=1" })
        {
            scene.Act(setting);
        }
        scene.Play();

        Assert.InRange(scene.Find("Crane/based").transform.localRotation.eulerAngles.x, 330, 335);
        Assert.InRange(scene.Find("Crane/Truck/leg_2").transform.localRotation.eulerAngles.x, 320, 330);
        Assert.InRange(scene.Find("Crane/arm").transform.localRotation.eulerAngles.x, 330, 340);
        Assert.InRange(scene.Find("Crane/pil").transform.localPosition.y, 3, 4);
        Assert.InRange(scene.Find("Crane/rotater").transform.rotation.eulerAngles.y, 20, 45);
        Assert.InRange(scene.Find("Crane/hook").transform.position.y, 9, 10);

        // The opposite values drive each part back past its start, so the hook drops from 9 to 10
        // down to 1 to 1.2.
        foreach(string setting in new[] { "arm_sliding=1", "s=0", "s_1=0", "s_2=0", "s_3=0" })
        {
            scene.Act(setting);
        }
        scene.Play();

        Assert.InRange(scene.Find("Crane/based").transform.localRotation.eulerAngles.x, 359, 360);
        Assert.InRange(scene.Find("Crane/Truck/leg_2").transform.localRotation.eulerAngles.x, 355, 360);
        Assert.InRange(scene.Find("Crane/arm").transform.localRotation.eulerAngles.x, 345, 355);
        Assert.InRange(scene.Find("Crane/pil").transform.localPosition.y, 0.5f, 2);
        Assert.InRange(scene.Find("Crane/rotater").transform.rotation.eulerAngles.y, 315, 350);
        Assert.InRange(scene.Find("Crane/hook").transform.position.y, 1, 1.2f);

        // arm_sliding was left at 1 and must come back to its middle of 0.5; s was already set to
        // 0 and must still read 0.
        scene.Act("reset");
        Assert.Equal(0.5f, scene.resetter.arm_sliding.value);
        Assert.Equal(0, scene.resetter.s.value);
    }

    [Fact]
    public void TruckDeliversTheSacksStopsAtTheCementAndParksAtTheBay()
    {
        Scene scene = new Scene(3);
        // Loading places each sack_i exactly on place_i, and the load counts as one task.
        scene.Act("Item");
        scene.Play();

        for(int i = 0; i < 3; i++)
        {
            Assert.Equal(scene.Find("Truck/sacks/place_" + i).transform.position, scene.Find("Truck/sack_2/sack_" + i).transform.position);
        }
        Assert.Equal(1, GameManager.Instance.tasksDone);

        // tasksDone is not checked between cem and park, so together they must bring it from 1 to
        // 3.
        scene.Act("cem");
        AssertStopped(scene.Find("Truck"));
        Assert.True(scene.Find("cem_zone_2").GetComponent<bl_MiniMapItem>().hidden);

        scene.Act("park");
        Transform truck = scene.Find("Truck").transform;
        // Parking snaps the truck to a fixed bay pose and pulls the camera back to 28.
        Assert.Equal(new Vector3(251, 0, 211), truck.position);
        Assert.Equal(28, scene.Find("Camera").GetComponent<RCC_Camera>().TPSDistance);
        Assert.True(On(scene, "Canvas/slide_0"));
        Assert.Equal(3, GameManager.Instance.tasksDone);
    }

    [Fact]
    public void CementEmitterThrowsACubeAndRevealsTheSandInOrder()
    {
        Scene scene = new Scene(4);
        // Both sand layers start hidden at level 4.
        Assert.False(On(scene, "sand_orignal"));
        Assert.False(On(scene, "Cement_emiter/sand/sand_0"));
        scene.Act("park");
        // After one unit of play the thrown cube must still sit on the dummy, while the zone's
        // collider is already off.
        scene.Play(1);

        Assert.Equal(scene.Find("Cement_emiter/dummy").transform.position, scene.Find("cube(Clone)").transform.position);
        Assert.False(scene.Find("park_zone_1").GetComponent<Collider>().enabled);
        Assert.Equal(40, scene.Find("Camera").GetComponent<RCC_Camera>().TPSDistance);

        scene.Play();
        Assert.True(On(scene, "Cement_emiter/sand/sand_0"));
        // Find throws InvalidOperationException when no object matches, so this shows the cube was
        // destroyed once the sand appeared.
        Assert.Throws<System.InvalidOperationException>(() => scene.Find("cube(Clone)"));

        // The late zone shows only the next sand piece, sand_1, and then stops the emitter.
        scene.Act("late");
        scene.Play();
        Assert.True(On(scene, "Cement_emiter/sand/sand_1"));
        Assert.False(On(scene, "Cement_emiter/sand/sand_2"));
        AssertStopped(scene.Find("Cement_emiter"));
        Assert.Equal(2, GameManager.Instance.tasksDone);
    }

    [Fact]
    public void MakerBuildsTheRoadAndTheSandAndStopsAtTheEnd()
    {
        // Two scenes in one test: the level 8 count reads 2 again, so the level 7 tasks are not
        // carried into the new Scene.
        Scene road = new Scene(7);
        road.Act("park");
        road.Act("last");

        Assert.True(On(road, "Maker/Road/Road_0") && On(road, "Maker/Road/Road_1"));
        Assert.False(road.Find("last_zone_2").GetComponent<Collider>().enabled);
        AssertStopped(road.Find("Maker"));
        Assert.Equal(2, GameManager.Instance.tasksDone);

        Scene sand = new Scene(8);
        sand.Act("cons");
        sand.Act("late");

        Assert.True(On(sand, "Maker/sand/sand_0") && On(sand, "Maker/sand/sand_1"));
        Assert.False(sand.Find("cons_zone_1").GetComponent<Collider>().enabled);
        AssertStopped(sand.Find("Maker"));
        Assert.Equal(2, GameManager.Instance.tasksDone);
    }

    [Fact]
    public void BulldozerLaysTheTilesInOrderAndStopsAtTheLast()
    {
        // Each zone shows exactly one more tile, in order; the last zone also stops the bulldozer.
        Scene scene = new Scene(6);
        Assert.False(On(scene, "Buldozer/tiles/tile_0"));
        scene.Act("park");
        Assert.True(On(scene, "Buldozer/tiles/tile_0"));
        Assert.False(scene.Find("park_zone_1").GetComponent<Collider>().enabled);

        scene.Act("last");
        Assert.True(On(scene, "Buldozer/tiles/tile_1"));
        Assert.False(On(scene, "Buldozer/tiles/tile_2"));
        AssertStopped(scene.Find("Buldozer"));
        Assert.Equal(2, GameManager.Instance.tasksDone);
    }

    [Theory]
    [InlineData(1, "Truck_r1", "Truck_r2")]
    [InlineData(2, "Crane", "Crane_2")]
    [InlineData(3, "Truck", "Truck_wreck")]
    [InlineData(4, "Cement_emiter", "Cement_emiter_wreck")]
    [InlineData(6, "Buldozer", "Buldozer_wreck")]
    [InlineData(7, "Maker", "Maker_wreck")]
    public void WaterSwapsTheVehicleForItsWreckAndLosesTheLevel(int level, string vehicle, string wreck)
    {
        // Levels 5 and 8 are not covered; each case hides the driven vehicle, shows its wreck and
        // marks the level lost.
        Scene scene = new Scene(level);
        scene.Act("water");

        Assert.False(On(scene, vehicle));
        Assert.True(On(scene, wreck));
        Assert.True(GameManager.Instance.levelLost);
    }
}

/// <summary>
/// Checks guards and edge cases rather than whole level runs.
/// </summary>
public class RuleTests
{
    [Fact]
    public void CraneButtonsFollowTheZonesAndPickNeedsAnItem()
    {
        Scene scene = new Scene(2);
        // Picking with no item in reach changes nothing, so no task is counted.
        scene.crane.Pick();
        Assert.Equal(0, GameManager.Instance.tasksDone);

        scene.Act("Item");
        Assert.True(scene.crane.btn_pic.interactable);
        // Leaving a zone turns off the button that entering it turned on.
        scene.Act("exit");
        Assert.False(scene.crane.btn_pic.interactable);

        scene.Act("park");
        Assert.True(scene.crane.btn_drop.interactable);
        scene.Act("exit");
        Assert.False(scene.crane.btn_drop.interactable);
    }

    [Fact]
    public void SlidersAtTheMiddleHoldEveryPartStill()
    {
        Scene scene = new Scene(2);
        // The first Changes result is discarded as a baseline, so only what Play moves between the
        // two calls is measured.
        scene.Changes();
        scene.Play();
        Assert.Empty(scene.Changes());
    }

    [Fact]
    public void OriginalSandStaysAtOtherLevels()
    {
        Scene scene = new Scene(5);
        // The emitter is switched on by hand at level 5, but its sand stays hidden and the
        // original sand stays shown, so the sand swap belongs to level 4 alone.
        scene.Find("Cement_emiter").SetActive(true);
        scene.Play();

        Assert.False(scene.Find("Cement_emiter/sand/sand_0").activeSelf);
        Assert.True(scene.Find("sand_orignal").activeSelf);
    }

    [Fact]
    public void RoadAndSandShareOneIndex()
    {
        // Parking lays Road_0 and moves the shared index to 1, so cons shows sand_1 and skips
        // sand_0.
        Scene scene = new Scene(7);
        scene.Act("park");
        scene.Act("cons");

        Assert.False(scene.Find("Maker/sand/sand_0").activeSelf);
        Assert.True(scene.Find("Maker/sand/sand_1").activeSelf);
    }

    [Fact]
    public void LateZoneFadesInFreezesShowsTheCementFadesOutAndTurnsTheTruck()
    {
        // The Play calls add up to 0.8, 1.1, 2.9, 3.1 and 4.1, and each block of checks pins one
        // stage of the sequence to that point.
        Scene scene = new Scene(5);
        CanvasGroup overlay = Fader.Instance.overlay;
        Rigidbody body = scene.Find("Truck_2").GetComponent<Rigidbody>();
        scene.Act("late");
        GameObject zone = scene.Find("late_zone_1");

        scene.Play(0.8f);
        // Partway through the fade in, the zone is still active and the truck is not yet frozen.
        Assert.InRange(overlay.alpha, 0.2f, 0.4f);
        Assert.True(zone.activeSelf);
        Assert.False(body.isKinematic);

        scene.Play(0.3f);
        Assert.False(zone.activeSelf);
        Assert.True(body.isKinematic);

        scene.Play(1.8f);
        Assert.Equal(1, overlay.alpha);
        Assert.False(scene.Find("Truck_2/cement").activeSelf);
        Assert.Equal(0, GameManager.Instance.tasksDone);

        // The cement appears and the task is counted only after the overlay is fully opaque, and
        // the truck is turned to face 180 degrees before it is released.
        scene.Play(0.2f);
        Assert.True(scene.Find("Truck_2/cement").activeSelf);
        Assert.Equal(1, GameManager.Instance.tasksDone);
        Assert.Equal(180, body.transform.rotation.eulerAngles.y, 0.01f);
        Assert.False(body.isKinematic);

        scene.Play(1);
        Assert.Equal(0, overlay.alpha);
    }
}
