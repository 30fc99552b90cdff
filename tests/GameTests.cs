/*
 * Plays the game end to end through text commands sent to a Host (clicks, touches, key presses,
 * waits, sends, triggers and collisions), then checks scene names, recorded engine events, GUI
 * draws, stored prefs and the state of the driven car. Each test walks the real screen flow: main
 * menu, vehicle showroom, level picker, countdown, then driving. The tests read and write static
 * state (Engine, GUI.drawn, PlayerPrefs and static fields of the game scripts), so the assembly
 * attribute below turns off parallel runs to keep them from interfering. Event and counter checks
 * therefore use Contains or a before/after difference rather than exact totals.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as its player does, through the host's commands and scenes. Touches are in
/// touch coordinates on the 1280x720 screen: steering wheel pivot (200, 198), forward (1150, 120),
/// brake (970, 120), gear (790, 90).
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new GameTests for each test, so each test starts with its own Host writing
    /// into a discarded StringWriter.
    /// </summary>
    private Host host = new Host(new StringWriter());

    private void Run(params string[] lines)
    {
        foreach (string line in lines)
            host.Command(line);
    }

    private GameObject Object(string name)
    {
        // Only objects active in the hierarchy count, so an inactive object of the same name is
        // skipped; First throws when none matches.
        return Engine.scene.First(g => g.name == name && g.activeInHierarchy);
    }

    private bool Drawn(string text)
    {
        // The quotes match a whole label as GUI.Draw records it, so "R" does not match a longer
        // label that contains R.
        return GUI.drawn.Any(e => e.Contains("\"" + text + "\""));
    }

    /// <summary>Main menu's Play, then level 1, past the countdown's Go.</summary>
    private PlayerCar_Script DriveLevelOne()
    {
        // The five-second wait passes the countdown's Go at 4.5 seconds, so the returned car
        // already takes input.
        Run("click 300 150", "click 300 220", "wait 5");
        return host.Driven();
    }

    [Fact]
    public void MainMenuButtonsOpenTheirScreensAndTheStore()
    {
        Run("click 300 150");
        Assert.Equal("levels-sceen", Engine.sceneName);
        // A new Host starts a fresh run, so the same click positions land on the main menu again.
        host = new Host(new StringWriter());
        Run("click 300 260");
        Assert.Equal("vehicle-selection", Engine.sceneName);
        host = new Host(new StringWriter());
        Run("click 300 370");
        Assert.Contains("URL opened: https://play.google.com/store/search?q=examplegames&c=apps", Engine.events);
        Assert.Equal("main-menu", Engine.sceneName);
    }

    [Fact]
    public void EscapeOpensTheExitDialogWhoseNoClosesAndYesQuits()
    {
        Run("key Escape");
        Assert.True(Drawn("Are You Want to Exit ?"));
        // The short wait runs another frame, whose draws no longer include the dialog after No.
        Run("click 700 460", "wait 0.02");
        Assert.False(Drawn("Are You Want to Exit ?"));
        Assert.DoesNotContain("quit", Engine.events);
        Run("key Escape", "click 500 460");
        Assert.Contains("quit", Engine.events);
    }

    [Fact]
    public void TheAdModuleCallbackAsksForADisplayAd()
    {
        // The counter is static and survives earlier tests, so only the increase of one is
        // checked.
        int before = AdService.displayAdRequests;
        Run("send MainMenu onModuleFailedEvent");
        Assert.Equal(before + 1, AdService.displayAdRequests);
    }

    [Fact]
    public void TheVehiclePickedOnTheVehicleScreenIsTheOneDriven()
    {
        // Starting from the showroom goes to the level picker; level 1 then drives DosserTruck
        // with the other three vehicles inactive.
        Run("click 300 260", "click 600 500");
        Assert.Equal("levels-sceen", Engine.sceneName);
        Run("click 300 220");
        Assert.Equal("DosserTruck", host.Driven().gameObject.tag);
        Assert.True(Object("DosserTruck").activeSelf);
        Assert.DoesNotContain(Engine.scene, g => g.activeSelf && (g.name == "ArmyTruck" || g.name == "Vego" || g.name == "GunTruck"));
    }

    [Fact]
    public void VehicleScreenBackReturnsToTheMenu()
    {
        Run("click 300 260", "click 200 660");
        Assert.Equal("main-menu", Engine.sceneName);
    }

    [Fact]
    public void ShowroomWrapsShowsOneVehicleAndHonoursTheLock()
    {
        // Even with unlockVehicles at 1, index 3 stays locked: next wraps 3 to 0 (ArmyTruck, no
        // lock), back wraps 0 to 3 (DosserTruck, lock shown), start on 3 writes nothing, and start
        // after another next writes 0.
        PlayerPrefs.SetInt("unlockVehicles", 1);
        Vechicle_Selection.vehicle_index = 3;
        Run("click 300 260", "send Showroom nextBtnClick");
        Assert.Equal(0, Vechicle_Selection.vehicle_index);
        Assert.Equal(new[] { "ArmyTruck" }, new[] { "ArmyTruck", "Vego", "GunTruck", "DosserTruck" }.Where(n => Engine.scene.Any(g => g.name == n && g.activeSelf)));
        Assert.False(Engine.scene.First(g => g.name == "Lock").activeSelf);
        Run("send Showroom backBtnClick");
        Assert.Equal(3, Vechicle_Selection.vehicle_index);
        Assert.True(Object("DosserTruck").activeSelf);
        Assert.True(Object("Lock").activeSelf);
        Run("send Showroom startBtnClick");
        Assert.DoesNotContain("pref written: SelectedVehicle = 3", Engine.events);
        Run("send Showroom nextBtnClick", "send Showroom startBtnClick");
        Assert.Contains("pref written: SelectedVehicle = 0", Engine.events);
    }

    [Fact]
    public void LevelPickerStoresOneAndOpensOnlyUnlockedLevels()
    {
        // Opening the level picker stores 1; level 2 at (600, 220) is then refused and the picker
        // stays open, while after storing 3 the level at (900, 220) opens as level 3.
        Run("click 300 150");
        Assert.Contains("pref written: HighestLevelAchieved = 1", Engine.events);
        Run("click 600 220");
        Assert.Equal("levels-sceen", Engine.sceneName);
        Run("click 150 670");
        Assert.Equal("main-menu", Engine.sceneName);
        PlayerPrefs.SetInt("HighestLevelAchieved", 3);
        Run("click 300 150", "click 900 220");
        Assert.Equal(3, PlayerCar_Script.mCurrentLevel);
        Assert.Equal("main-sceen", Engine.sceneName);
    }

    [Fact]
    public void CountdownHoldsTheCarUntilGoAt4Point5Seconds()
    {
        // Forward is held from the start: at 4.3 seconds no torque reaches the rear wheels, at 4.5
        // Go shows and torque appears, and by 6.0 Go is hidden again.
        Run("click 300 150", "click 300 220", "touch 1 down 1150 120", "wait 4.3");
        PlayerCar_Script car = host.Driven();
        Assert.Equal(0f, car.rearWheels[0].motorTorque);
        Run("wait 0.2");
        Assert.True(Object("Go").activeSelf);
        Assert.True(car.rearWheels[0].motorTorque > 0);
        Run("wait 1.5");
        Assert.DoesNotContain(Engine.scene, g => g.name == "Go" && g.activeSelf);
    }

    [Fact]
    public void CameraEndsBehindAndAboveTheMovedVehicleAndTheArrowFacesTheParkingSpot()
    {
        DriveLevelOne();
        // After the move and three seconds for the camera to settle, it should sit at (-5, 6, 10),
        // looking along (10, -5, 0) normalised, and the arrow sits at the camera pointing at the
        // parking spot.
        Run("move 5 10 90", "wait 3");
        Transform camera = Object("MainCamera").transform;
        Assert.True((camera.position - new Vector3(-5, 6, 10)).magnitude < 0.1f);
        Assert.True((camera.forward - new Vector3(10, -5, 0) * (1 / new Vector3(10, -5, 0).magnitude)).magnitude < 0.01f);
        Transform arrow = Object("Arrow").transform;
        Vector3 toParking = Object("ParkingSpot").transform.position - arrow.position;
        Assert.True((arrow.position - camera.position).magnitude < 0.01f);
        Assert.True((arrow.forward - toParking * (1 / toParking.magnitude)).magnitude < 0.01f);
    }

    [Fact]
    public void WheelsHangWithoutGroundRestOnItFollowTheSteerAngleAndLeaveSkidMarks()
    {
        PlayerCar_Script car = DriveLevelOne();
        // The wheel is the car's child named Wheel0; raised to y 5 it hangs 0.7 below the car at y
        // 4.3, and at car height 0.8 it rests at y 0.5.
        Transform wheel = Engine.scene.First(g => g.name == "Wheel0" && g.transform.parent == car.transform).transform;
        car.transform.position = new Vector3(0, 5, 0);
        Run("touch 2 down 200 320", "touch 2 move 260 300");
        Assert.True((wheel.position - new Vector3(-1, 4.3f, 1.5f)).magnitude < 0.01f);
        car.transform.position = new Vector3(0, 0.8f, 0);
        Run("wait 0.02");
        Assert.True((wheel.position - new Vector3(-1, 0.5f, 1.5f)).magnitude < 0.01f);
        Assert.True(car.frontWheels[0].steerAngle > 1);
        Assert.Equal(car.frontWheels[0].steerAngle, wheel.eulerAngles.y, 1);
        // A sideways slip of 1.9 leaves no skid mark but -2.5 leaves one at the hit point, so the
        // mark depends on the slip's size, not its sign; positions are compared as strings to
        // match at printed precision.
        car.frontWheels[0].groundHit.sidewaysSlip = 1.9f;
        Run("wait 0.02");
        Assert.DoesNotContain(Engine.scene, g => g.name == "SkidMark(Clone)");
        car.frontWheels[0].groundHit = new WheelHit { sidewaysSlip = -2.5f, point = new Vector3(1, 0, 2) };
        Run("wait 0.02");
        Assert.Equal(new Vector3(1, 0, 2).ToString(), Engine.scene.Single(g => g.name == "SkidMark(Clone)").transform.position.ToString());
    }

    [Fact]
    public void SteeringWheelTurnsTheFrontWheelsBothWaysAndStraightensOnRelease()
    {
        PlayerCar_Script car = DriveLevelOne();
        // Dragging the touch on the steering wheel right of its pivot's x of 200 steers past 10
        // degrees, left of it past -10, and lifting the finger straightens the wheels to 0.
        Run("touch 2 down 200 320", "touch 2 move 260 300");
        Assert.True(car.frontWheels[0].steerAngle > 10);
        Run("touch 2 move 140 300");
        Assert.True(car.frontWheels[0].steerAngle < -10);
        Run("touch 2 up 140 300");
        Assert.Equal(0f, car.frontWheels[0].steerAngle);
    }

    [Fact]
    public void ForwardDrivesInDriveAndReversesInReverseAndBrakeHolds()
    {
        PlayerCar_Script car = DriveLevelOne();
        Run("touch 1 down 1150 120");
        Assert.True(car.rearWheels[0].motorTorque > 0);
        // Touching the gear at (790, 90) switches to reverse, drawn as R, so forward then gives
        // negative torque; with no pedal held both torques return to 0.
        Run("touch 1 up 1150 120", "touch 3 down 790 90", "touch 3 up 790 90", "touch 1 down 1150 120");
        Assert.True(Drawn("R"));
        Assert.True(car.rearWheels[0].motorTorque < 0);
        Run("touch 1 up 1150 120");
        Assert.Equal(0f, car.rearWheels[0].motorTorque);
        Assert.Equal(0f, car.rearWheels[0].brakeTorque);
        // Holding brake with forward gives brake torque, and releasing brake clears it even though
        // forward is still held.
        Run("touch 4 down 970 120", "touch 1 down 1150 120");
        Assert.True(car.BrakeButtonPressed);
        Assert.True(car.rearWheels[0].brakeTorque > 0);
        Run("touch 4 up 970 120");
        Assert.Equal(0f, car.rearWheels[0].brakeTorque);
    }

    [Fact]
    public void LiftingTheSteeringFingerKeepsTheForwardFingerDriving()
    {
        PlayerCar_Script car = DriveLevelOne();
        // Lifting the steering finger resets its stored id to -1 while the forward finger keeps id
        // 1 and keeps driving.
        Run("touch 1 down 1150 120", "touch 2 down 200 320", "touch 2 up 200 320");
        Assert.True(car.rearWheels[0].motorTorque > 0);
        Assert.Equal(-1, PlayerCar_Script.fingureIdStairing);
        Assert.Equal(1, PlayerCar_Script.fingureIdRace);
    }

    [Fact]
    public void FinishCompletesTheLevelAndUnlocksTheNextButNeverLowersIt()
    {
        DriveLevelOne();
        // Finishing level 1 raises the stored level from 1 to 2, and the button at (640, 400)
        // returns to the picker; with 5 stored, finishing level 1 again leaves 5.
        Run("trigger Finish");
        Assert.True(PlayerCar_Script.IS_Level_Completed);
        Assert.Equal(2, PlayerPrefs.GetInt("HighestLevelAchieved"));
        Run("click 640 400");
        Assert.Equal("levels-sceen", Engine.sceneName);
        PlayerPrefs.SetInt("HighestLevelAchieved", 5);
        Run("click 300 220", "wait 5", "trigger Finish");
        Assert.Equal(5, PlayerPrefs.GetInt("HighestLevelAchieved"));
    }

    [Fact]
    public void ACrashStopsTheCarAndRefusesTheGearToggle()
    {
        PlayerCar_Script car = DriveLevelOne();
        // A collision while forward is held zeroes motor torque and brakes; a later gear touch
        // leaves isParkingGear true and the Crashed label is drawn.
        Run("touch 1 down 1150 120", "collide");
        Assert.True(PlayerCar_Script.IS_CRASHED);
        Assert.Equal(0f, car.rearWheels[0].motorTorque);
        Assert.True(car.rearWheels[0].brakeTorque > 0);
        Run("touch 3 down 790 90");
        Assert.True(PlayerCar_Script.isParkingGear);
        Assert.True(Drawn("Crashed"));
    }
}
