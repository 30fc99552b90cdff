// The host: does Unity's part for the game. It builds each scene's objects in code as the editor's
// scene files would, runs the frames, and turns typed commands into clicks, keys and touches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the game without Unity. The constructor registers one builder per scene name with Engine
/// and loads the menu. Command applies one typed command to the static Engine and Input state, then
/// advances one frame. Frame carries held touches from one frame to the next. All game state lives
/// in static Engine, Input, Time and GUI fields, so a second Host would share it and reset it.
/// </summary>
public class Host
{
    /// <summary>
    /// Seconds per frame, copied into Time.deltaTime. Engine.Frame sets Time.time to frameCount
    /// times this, so frame 50 falls at 1.0 s.
    /// </summary>
    public const float FrameTime = 0.02f;
    private readonly TextWriter output;
    /// <summary>
    /// Touches that persist between frames, keyed by fingerId. A touch command writes its finger
    /// here, and Frame publishes these to Input.touches. Afterwards each one is demoted to
    /// Stationary, or dropped once it has Ended.
    /// </summary>
    private readonly Dictionary<int, Touch> fingers = new Dictionary<int, Touch>();

    /// <summary>
    /// Reads commands from standard input until the input ends or a quit command arrives. A command
    /// that throws prints one error line and the loop goes on with the next line, so a bad command
    /// does not end the session.
    /// </summary>
    public static void Main()
    {
        Host host = new Host(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!host.Command(line))
                    break;
            }
            catch (Exception e)
            {
                // GetBaseException unwraps the TargetInvocationException that reflection puts
                // around an exception thrown inside a script method called by SendMessage or by a
                // frame, so the script's own message is printed.
                Console.WriteLine("error: " + e.GetBaseException().Message);
            }
        }
    }

    public Host(TextWriter output)
    {
        this.output = output;
        // Engine's lists and dictionaries are static, so they are cleared before anything is
        // built.
        Engine.Reset();
        // The screen size has to be set before the first load, since PlayerCar_Script lays out its
        // controls from Screen.width and Screen.height in Start.
        Screen.width = 1280;
        Screen.height = 720;
        Time.deltaTime = FrameTime;
        Engine.onEvent = output.WriteLine;
        // Keys are scene names as Engine.Load receives them. A name with no entry makes the
        // dictionary indexer in Load throw KeyNotFoundException.
        Engine.builders["main-menu"] = MainMenu;
        Engine.builders["vehicle-selection"] = VehicleSelection;
        Engine.builders["levels-sceen"] = Levels;
        Engine.builders["main-sceen"] = MainScene;
        Engine.Load("main-menu");
        // One frame right away runs every script's Start and first OnGUI, so the first show
        // command already lists the menu.
        Frame();
    }

    /// <summary>
    /// Sets parent before localPosition. The parent setter keeps the world pose, so assigning
    /// localPosition afterwards makes the given offset relative to the parent. With parent null,
    /// the offset is the world position.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, Vector3 localPosition = default(Vector3), bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = localPosition;
        g.SetActive(active);
        return g;
    }

    static void MainMenu()
    {
        GameObject menu = Make("MainMenu");
        menu.AddComponent<AudioSource>();
        menu.AddComponent<MainMenuScript>();
    }

    static void VehicleSelection()
    {
        Make("VehiclePicker").AddComponent<CarSelection>();
        GameObject showroom = Make("Showroom");
        showroom.AddComponent<AudioSource>();
        Vechicle_Selection selection = showroom.AddComponent<Vechicle_Selection>();
        selection.mVehicles = new[] { "ArmyTruck", "Vego", "GunTruck", "DosserTruck" }.Select(n => Make(n, showroom.transform)).ToArray();
        selection.lockVehicle = Make("Lock", showroom.transform);
    }

    static void Levels()
    {
        GameObject levels = Make("Levels");
        levels.AddComponent<AudioSource>();
        levels.AddComponent<LevelsScript>();
    }

    static void MainScene()
    {
        GameObject skidMark = Make("SkidMark");
        // The prefab is not destroyed, only taken out of Engine.scene. It still counts as existing
        // for the implicit bool test, gets no Start or Update from Engine.Run and is not listed by
        // show, while each wheel keeps it as SlipPrefab.
        Engine.scene.Remove(skidMark); // a prefab: an asset, not an object of the scene
        // The order here fixes the indices read below: 0 Vego, 1 DosserTruck, 2 ArmyTruck, 3
        // GunTruck. All four share the start position (0, 1, 0).
        GameObject[] vehicles = new[] { "Vego", "DosserTruck", "ArmyTruck", "GunTruck" }.Select(tag => Vehicle(tag, skidMark)).ToArray();
        GameObject camera = Make("MainCamera", null, new Vector3(0, 6, -10));
        camera.AddComponent<Camera>();
        SmoothFollow follow = camera.AddComponent<SmoothFollow>();
        follow.vego = vehicles[0];
        follow.dosser = vehicles[1];
        follow.armyTruck = vehicles[2];
        follow.gunTruck = vehicles[3];
        GameObject countdown = Make("Countdown");
        goScriptjs go = countdown.AddComponent<goScriptjs>();
        // The countdown pieces start inactive, so Engine.Run skips any script on them and show
        // omits them until something calls SetActive(true).
        go.three = Make("3", countdown.transform, default(Vector3), false);
        go.two = Make("2", countdown.transform, default(Vector3), false);
        go.one = Make("1", countdown.transform, default(Vector3), false);
        go.go = Make("Go", countdown.transform, default(Vector3), false);
        go.timer = Make("Timer", countdown.transform, default(Vector3), false);
        // The parking spot sits 60 units ahead on Z. The trigger command looks it up by its Finish
        // tag, and PlayerCar_Script.OnTriggerEnter checks that tag before completing the level.
        GameObject parking = Make("ParkingSpot", null, new Vector3(0, 0, 60));
        parking.tag = "Finish";
        parking.AddComponent<Collider>();
        // The guide arrow rides with the camera and turns toward the parking spot.
        GameObject arrow = Make("Arrow");
        arrow.AddComponent<FollowTransform>().targetTransform = camera.transform;
        arrow.AddComponent<SmoothLookAt>().target = parking.transform;
    }

    static GameObject Vehicle(string tag, GameObject skidMark)
    {
        GameObject vehicle = Make(tag, null, new Vector3(0, 1, 0));
        vehicle.tag = tag;
        vehicle.AddComponent<Rigidbody>();
        PlayerCar_Script car = vehicle.AddComponent<PlayerCar_Script>();
        // A disabled controller gets neither Start nor Update from Engine.Run. Driven picks out
        // whichever one has been enabled.
        car.enabled = false;
        // Wheel offsets from the body: x of -1 is left and z of 1.5 is front. Indices 0 and 1 are
        // therefore the front pair and 2 and 3 the rear pair, as assigned to frontWheels and
        // rearWheels below.
        Vector3[] corners = { new Vector3(-1, -0.4f, 1.5f), new Vector3(1, -0.4f, 1.5f), new Vector3(-1, -0.4f, -1.5f), new Vector3(1, -0.4f, -1.5f) };
        WheelCollider[] colliders = new WheelCollider[4];
        for (int i = 0; i < 4; i++)
        {
            colliders[i] = Make("WheelCollider" + i, vehicle.transform, corners[i]).AddComponent<WheelCollider>();
            // Each visual wheel sits at the same corner as its collider and is linked to it by
            // index.
            WheelAlignment_Script wheel = Make("Wheel" + i, vehicle.transform, corners[i]).AddComponent<WheelAlignment_Script>();
            wheel.CorrespondingCollider = colliders[i];
            wheel.SlipPrefab = skidMark;
        }
        car.frontWheels = new[] { colliders[0], colliders[1] };
        car.rearWheels = new[] { colliders[2], colliders[3] };
        return vehicle;
    }

    /// <summary>The vehicle whose controller SmoothFollow enabled.</summary>
    public PlayerCar_Script Driven()
    {
        // Returns the first enabled controller in scene order; c && c.enabled skips objects
        // without the component. The result is null when none is enabled, and then trigger,
        // collide and move throw a NullReferenceException, which Main prints as an error line.
        return Engine.scene.Select(g => g.GetComponent<PlayerCar_Script>()).FirstOrDefault(c => c && c.enabled);
    }

    void Frame()
    {
        // Input.touches gets a fresh array, so the loop below can change fingers while walking it.
        Input.touches = fingers.Values.ToArray();
        string scene = Engine.sceneName;
        Engine.Frame();
        // Load runs at the end of Engine.Frame, after that frame's Start, Update and OnGUI, so the
        // new scene's scripts have not run yet. The extra frame runs their Start and first OnGUI,
        // and show then reflects the new scene.
        if (Engine.sceneName != scene)
            Engine.Frame(); // the new scene's first frame, so that it shows
        // Each touch is seen once in its own phase. Began or Moved becomes Stationary for later
        // frames, and Ended is dropped after its one frame. Example: touch 0 down 100 200 gives
        // Began in that frame, then Stationary in every frame until touch 0 up.
        foreach (Touch touch in Input.touches)
        {
            Touch held = touch;
            held.phase = TouchPhase.Stationary;
            if (touch.phase == TouchPhase.Ended)
                fingers.Remove(touch.fingerId);
            else
                fingers[touch.fingerId] = held;
        }
    }

    static float Number(string text)
    {
        // The invariant culture makes 0.5 parse the same under any system locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>Runs one command line; false once it says quit.</summary>
    public bool Command(string line)
    {
        // Repeated spaces are ignored, and a blank line does nothing and runs no frame.
        string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (a.Length == 0 ? "" : a[0])
        {
            case "":
                return true;
            case "click":
                // The click lasts one frame, because Engine.Frame clears it after OnGUI.
                Engine.click = new Vector2(Number(a[1]), Number(a[2]));
                break;
            case "key":
                // The name must match a KeyCode member exactly, case included, or Enum.Parse
                // throws and Main prints the error. Like click, keyDown is cleared at the end of
                // the frame.
                Input.keyDown = (KeyCode)Enum.Parse(typeof(KeyCode), a[1]);
                break;
            case "touch":
                int id = int.Parse(a[1]);
                // Arguments are finger id, phase word, x and y. The word down gives Began, up
                // gives Ended, and any other word gives Moved.
                fingers[id] = new Touch { fingerId = id, position = new Vector2(Number(a[3]), Number(a[4])), phase = a[2] == "down" ? TouchPhase.Began : a[2] == "up" ? TouchPhase.Ended : TouchPhase.Moved };
                break;
            case "wait":
                // Rounds seconds to frames and runs one fewer here, since the Frame after the
                // switch runs the last one. Example: wait 1 gives 50 frames, 49 here and 1 below.
                // Wait 0 rounds to 0 and still runs that one frame.
                for (int i = (int)Math.Round(Number(a[1]) / FrameTime); i > 1; i--)
                    Frame();
                break;
            case "send":
                // First throws when no object has that name. SendMessage calls the method on every
                // script of that object.
                Engine.scene.First(g => g.name == a[1]).SendMessage(a[2]);
                break;
            case "trigger":
                // Hands the tagged object's Collider to the driven vehicle's scripts, as physics
                // would on entering that trigger; with tag Finish this completes the level.
                // FindGameObjectWithTag gives null when no active object has the tag.
                Driven().gameObject.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag(a[1]).GetComponent<Collider>());
                break;
            case "collide":
                Driven().gameObject.SendMessage("OnCollisionEnter", new Collision());
                break;
            case "move":
                Transform body = Driven().transform;
                // Keeps the body's height, takes x and z from the first two arguments, and takes
                // the heading from the third, in degrees about Y.
                body.position = new Vector3(Number(a[1]), body.position.y, Number(a[2]));
                body.rotation = Quaternion.Euler(0, Number(a[3]), 0);
                break;
            case "show":
                // Show, blank, unknown and quit commands return early and run no frame, so they do
                // not advance time.
                Show();
                return true;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command: " + line);
                return true;
        }
        // Every other command is followed by one frame, so the scripts see its input once.
        Frame();
        return true;
    }

    void Show()
    {
        // GUI.drawn is cleared and refilled on each OnGUI, so this lists what the latest frame
        // drew.
        output.WriteLine("scene " + Engine.sceneName);
        foreach (string element in GUI.drawn)
            output.WriteLine("  gui " + element);
        // Lists only objects active in their hierarchy, with world position and Euler angles each
        // in 0..360.
        foreach (GameObject g in Engine.scene.Where(g => g.activeInHierarchy))
            output.WriteLine("  object " + g.name + " at " + g.transform.position + " turned " + g.transform.eulerAngles);
        PlayerCar_Script car = Driven();
        // Wheel torque and steering are listed only for the enabled vehicle, and nothing when no
        // controller is enabled.
        if (car)
            foreach (WheelCollider wheel in car.frontWheels.Concat(car.rearWheels))
                output.WriteLine("  wheel " + wheel.gameObject.name + ": motor " + wheel.motorTorque + ", brake " + wheel.brakeTorque + ", steer " + wheel.steerAngle.ToString("F1"));
        foreach (KeyValuePair<string, int> pref in Engine.storedPrefs)
            output.WriteLine("  pref " + pref.Key + " = " + pref.Value);
    }
}
