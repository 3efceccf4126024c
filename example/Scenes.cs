// The start's scenes and prefabs: placeholder objects carrying the game's own components, wired as the
// scenes would wire them in the inspector. No art: an object is a name, a position and its components.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Type = MyVehicleProp.VehicleType;
using Destination = DestinationZone.DestinationName;

/// <summary>
/// Builds every scene in code: each scene is a method that creates named objects and fills the game
/// components' public fields the way the inspector would, and Register hands these methods and the
/// vehicle prefab factories to Host by name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.AddScene("SceneSplash", Splash);
        Host.AddScene("SceneHome", Home);
        Host.AddScene("SceneGarageLoading", () =>
        {
            LoadThisScene loader = Add<LoadThisScene>("Loading");
            loader.levelName = "SceneGarage";
            loader.pbLoadingBar = Add<Slider>("LoadingBar", loader.gameObject);
        });
        Host.AddScene("SceneGarage", Garage);
        Host.AddScene("SceneLevels", Levels);
        Host.AddScene("SceneLevelLoading", () =>
        {
            LevelLoader loader = Add<LevelLoader>("Loading");
            loader.pbLoadingBar = Add<Slider>("LoadingBar", loader.gameObject);
        });
        // The fifteen truck levels, ORA_SceneLevel1 to ORA_SceneLevel15, share one builder and
        // differ only in name; the three passenger stages do the same below.
        for (int i = 1; i <= 15; i++) Host.AddScene("ORA_SceneLevel" + i, TruckLevel);
        Host.AddScene("SceneInfLevels", () =>
        {
            InfLevelManager manager = Add<InfLevelManager>("InfLevelManager");
            manager.labelTotCash = Add<Text>("TotCash", manager.gameObject);
        });
        for (int i = 1; i <= 3; i++) Host.AddScene("SceneInfStage" + i, PassengerStage);
        Host.AddScene("SceneDeleteAll", () => Add<DeleteAll>("DeleteAll"));
        for (int i = 1; i <= 3; i++)
        {
            // The copy gives each lambda its own value: the for variable is shared by all
            // iterations, so without the copy all six factories would build vehicle 4.
            int id = i;
            Host.AddPrefab("Truck/PlayerTruck" + id, () => Vehicle(Type.Truck, id));
            Host.AddPrefab("Auto/PlayerAuto" + id, () => Vehicle(Type.Auto, id));
        }
    }

    /// <summary>
    /// The parent is set before localPosition, so `at` is relative to the parent, or world space
    /// for a root; activation is set last, after the tag and position.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true, Vector3 at = default)
    {
        GameObject g = new GameObject(name) { tag = tag };
        if (parent) g.transform.parent = parent.transform;
        g.transform.localPosition = at;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// A new object carrying just the one component T, at the parent's origin or the world origin.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// Every solid, including Ground and Wall, gets its collider marked as a trigger.
    /// </summary>
    static GameObject Solid(string name, Vector3 at, string tag = "Untagged", GameObject parent = null)
    {
        GameObject g = Obj(name, parent, tag, true, at);
        g.AddComponent<Collider>().isTrigger = true;
        return g;
    }

    /// <summary>
    /// A clip is only a name, which the show command prints for each AudioSource.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Buttons come in the order Touch, Tilt, SteeringWheel, so index 0 matches control id 1, as
    /// GameData's ids expect; each gets an Image before its Button.
    /// </summary>
    static Button[] Buttons(GameObject parent) => new[] { "Touch", "Tilt", "SteeringWheel" }.Select(n =>
    {
        GameObject g = Obj(n + "Button", parent);
        g.AddComponent<Image>();
        return g.AddComponent<Button>();
    }).ToArray();

    /// <summary>
    /// The first scene creates the three persistent managers on objects tagged "bgm", "sfx" and
    /// "plug", plus the splash that leads to SceneHome.
    /// </summary>
    static void Splash()
    {
        GameObject bgm = Obj("BGM", null, "bgm");
        bgm.AddComponent<AudioSource>();
        BGMManager music = bgm.AddComponent<BGMManager>();
        music.GameintroClip = Clip("GameIntro");
        music.GameintroLoopClip = Clip("GameIntroLoop");
        music.ChallengesLoopClip = Clip("ChallengesLoop");
        music.InfRaceLoopClip = Clip("InfRaceLoop");
        music.ResultClip = Clip("Result");
        GameObject sfx = Obj("SFX", null, "sfx");
        // The AudioSource goes on before SFXManager, because SFXManager's Awake sets the volume
        // through GetComponent<AudioSource>.
        sfx.AddComponent<AudioSource>();
        SFXManager sounds = sfx.AddComponent<SFXManager>();
        sounds.ButtonClip = Clip("Button");
        sounds.CrashClip = Clip("Crash");
        Obj("Plugin", null, "plug").AddComponent<MyPluginManager>();
        SplashScript splash = Add<SplashScript>("Splash");
        splash.imgSplash1 = Add<CanvasGroup>("Splash1", splash.gameObject);
        splash.imgSplash2 = Add<CanvasGroup>("Splash2", splash.gameObject);
        splash.LevelName = "SceneHome";
        splash.playIntroMusic = true;
    }

    /// <summary>
    /// All four panels start inactive; the sliders and control buttons are children of
    /// PanelSettings, so they stay hidden until that panel is shown, though the set command still
    /// reaches the sliders through their fields.
    /// </summary>
    static void Home()
    {
        HomeManager home = Add<HomeManager>("HomeManager");
        GameObject ui = home.gameObject;
        home.PanelExit = Obj("PanelExit", ui, active: false);
        home.PanelSettings = Obj("PanelSettings", ui, active: false);
        home.PanelCredits = Obj("PanelCredits", ui, active: false);
        home.PanelPurchase = Obj("PanelPurchase", ui, active: false);
        home.sfxVolumeSlider = Add<Slider>("SFXSlider", home.PanelSettings);
        home.bgmVolumeSlider = Add<Slider>("BGMSlider", home.PanelSettings);
        home.controlButtons = Buttons(home.PanelSettings);
        // Built directly with a RectTransform rather than through Obj, so it keeps its default tag
        // and position.
        GameObject credits = new GameObject("CreditsText", typeof(RectTransform));
        credits.transform.parent = home.PanelCredits.transform;
        credits.AddComponent<Text>().text = "Credits";
        credits.AddComponent<CreditsLoop>();
        GameObject showcase = Obj("Showcase");
        // The showcase faces backwards: 180 degrees about the y axis.
        showcase.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        showcase.AddComponent<Presentation>();
    }

    static void Garage()
    {
        // The garage shows trucks; the vehicle spot is a root at a fixed world position, and the
        // orbit camera is a separate root.
        SimGarageManager garage = Add<SimGarageManager>("GarageManager");
        GameObject ui = garage.gameObject;
        garage.vehicleType = Type.Truck;
        garage.playerVehRef = Obj("VehiclePosition", null, "Untagged", true, new Vector3(170f, -0.52f, 97f));
        garage.PanelUnlockPopup = Obj("PanelUnlockPopup", ui, active: false);
        garage.labelUnlockAmt = Add<Text>("UnlockText", garage.PanelUnlockPopup);
        garage.PanelNotEnoughPopup = Obj("PanelNotEnoughPopup", ui, active: false);
        garage.NextButton = Obj("NextButton", ui);
        garage.VehUnlockButton = Obj("UnlockButton", ui);
        garage.UnlockAllButton = Obj("UnlockAllButton", ui);
        garage.vehPrice = Add<Text>("Price", ui);
        garage.labelTotCash = Add<Text>("TotCash", ui);
        garage.LevelNo = Add<Text>("LevelNo", ui);
        garage.OrbitCam = Add<bl_CameraOrbit>("OrbitCamera");
        // One inactive spec panel for each vehicle id from 1 to 3, at indexes 0 to 2.
        garage.TruckSpecs = Enumerable.Range(1, 3).Select(i => Obj("TruckSpecs" + i, ui, active: false)).ToArray();
        garage.settingsPanel = Obj("PanelSettings", ui, active: false);
        garage.sfxVolumeSlider = Add<Slider>("SFXSlider", garage.settingsPanel);
        garage.bgmVolumeSlider = Add<Slider>("BGMSlider", garage.settingsPanel);
        garage.controlButtons = Buttons(garage.settingsPanel);
    }

    static void Levels()
    {
        LevelManager levels = Add<LevelManager>("LevelManager");
        GameObject ui = levels.gameObject;
        // One button for each level from 1 to TOTAL_LEVELS, each with an Image_Lock child and a
        // Text child, so Level1 sits at index 0.
        levels.levelButtons = Enumerable.Range(1, LevelManager.TOTAL_LEVELS).Select(i =>
        {
            GameObject button = Obj("Level" + i, ui);
            Obj("Image_Lock", button);
            Add<Text>("Text", button);
            return button;
        }).ToArray();
        levels.labelTotCash = Add<Text>("TotCash", ui);
        levels.LevelNo = Add<Text>("LevelNo", ui);
        levels.UnlockAllButton = Obj("UnlockAllButton", ui);
    }

    // What truck levels and passenger stages share: the manager with its panels, the cameras, the
    // passenger manager.
    static GameSimulationManager Level(Type type, int passengers, int goods)
    {
        // Both the manager and the passenger manager below are roots with their own tags, SimulM
        // and AutoM.
        GameSimulationManager manager = Obj("GameManager", null, "SimulM").AddComponent<GameSimulationManager>();
        GameObject ui = manager.gameObject;
        manager.vehicleType = type;
        // A truck level asks for 0 passengers and 1 load of goods, and a passenger stage for 2
        // passengers and no goods.
        manager.TargetPassengers = passengers;
        manager.TargetGoods = goods;
        manager.initPosRef = Obj("StartPosition");
        manager.PanelGame = Obj("PanelGame", ui, active: false);
        manager.labelPassengersDropped = Add<Text>("Loaded", manager.PanelGame);
        manager.unloadedGoods = Add<Text>("Delivered", manager.PanelGame);
        manager.labelTimer = Add<Text>("Timer", manager.PanelGame);
        manager.labelTotCoinsEarned = Add<Text>("TotCoins", manager.PanelGame);
        // Three life bars on the game panel and, below, three stars on the success panel.
        manager.LifeBars = Enumerable.Range(1, 3).Select(i => Obj("LifeBar" + i, manager.PanelGame)).ToArray();
        manager.PanelPause = Obj("PanelPause", ui, active: false);
        manager.controlButtons = Buttons(manager.PanelPause);
        manager.PanelResultSuccess = Obj("PanelResultSuccess", ui, active: false);
        manager.labelResCoinsEarned = Add<Text>("CoinsEarned", manager.PanelResultSuccess);
        manager.labelResTotCoinsEarned = Add<Text>("TotCoinsEarned", manager.PanelResultSuccess);
        manager.Stars = Enumerable.Range(1, 3).Select(i => Obj("Star" + i, manager.PanelResultSuccess)).ToArray();
        manager.PanelResultFailure = Obj("PanelResultFailure", ui, active: false);
        manager.labelFailureMsg = Add<Text>("FailureMsg", manager.PanelResultFailure);
        manager.PanelBlack = Obj("PanelBlack", ui, active: false);
        manager.PanelBlack.AddComponent<CanvasGroup>();
        manager.PanelControl = Obj("PanelControl", ui, active: false);
        // Two sets of control buttons: controlButtons under PanelPause and tutoControlButtons
        // under PanelControl.
        manager.tutoControlButtons = Buttons(manager.PanelControl);
        manager.PanelMsg = Obj("PanelMsg", ui, active: false);
        manager.labelMessage = Add<Text>("Message", manager.PanelMsg);
        // The follow camera starts inactive; the manager holds both the object and its RCC_Camera.
        manager.RCCCam = Obj("RCCCamera", active: false);
        manager.rccCamScript = manager.RCCCam.AddComponent<RCC_Camera>();
        Obj("PassengerManager", null, "AutoM").AddComponent<PassengerManager>();
        return manager;
    }

    /// <summary>
    /// A Destination-tagged trigger with its unload point 4 units along local x, so a zone at (0,
    /// 0, 200) unloads at (4, 0, 200).
    /// </summary>
    static void Zone(string name, Destination destination, Vector3 at)
    {
        DestinationZone zone = Solid(name, at, "Destination").AddComponent<DestinationZone>();
        zone.destiName = destination;
        zone.unloadPoint = Obj("UnloadPoint", zone.gameObject, at: new Vector3(4f, 0f, 0f)).transform;
    }

    /// <summary>
    /// The layout runs along z: parking lot at 30, jump start at 100, jump end at 140, destination
    /// zone at 200, with water to the left and a wall to the right near z 100.
    /// </summary>
    static void TruckLevel()
    {
        GameSimulationManager manager = Level(Type.Truck, 0, 1);
        GameObject lot = Obj("ParkingLot", at: new Vector3(0f, 0f, 30f));
        // Placed at the lot's local origin, so in world space it is at (0, 0, 30).
        ParkingArea area = Solid("ParkingArea", new Vector3(0f, 0f, 0f), "Untagged", lot).AddComponent<ParkingArea>();
        area.Goods = Add<PickupGoods>("Goods");
        // Add has no position argument, so the goods object is moved after creation, to beside the
        // parking area.
        area.Goods.transform.position = new Vector3(8f, 0f, 30f);
        area.Goods.goods = Enumerable.Range(1, 2).Select(i =>
        {
            // The boxes sit at local y 1 and 2 under Goods, so in world space at (8, 1, 30) and
            // (8, 2, 30); each one's Rigidbody fills the goods array.
            GameObject box = Solid("Box" + i, new Vector3(0f, i, 0f), "Goods", area.Goods.gameObject);
            box.AddComponent<GoodsElement>();
            return box.AddComponent<Rigidbody>();
        }).ToArray();
        // The goods go to the Hotel, the only zone in a truck level.
        area.Goods.destinationName = Destination.Hotel;
        Zone("Destination", Destination.Hotel, new Vector3(0f, 0f, 200f));
        GameObject holder = Obj("ArrowHolder", at: new Vector3(0f, 5f, 30f));
        holder.AddComponent<GoodsArrow>().Arrow = Obj("Arrow", holder);
        Solid("Water", new Vector3(-60f, -2f, 100f), "Water");
        Solid("Wall", new Vector3(20f, 0f, 100f));
        Solid("Ground", new Vector3(0f, -1f, 0f));
        // Both jump triggers share this inactive camera and the manager's follow camera.
        GameObject jumpCam = Obj("JumpCamera", active: false);
        JumpTriggerEnter jumpStart = Solid("JumpStart", new Vector3(0f, 0f, 100f)).AddComponent<JumpTriggerEnter>();
        jumpStart.JumpCam = jumpCam;
        jumpStart.PlayerCam = manager.RCCCam;
        JumpTriggerExit jumpEnd = Solid("JumpEnd", new Vector3(0f, 0f, 140f)).AddComponent<JumpTriggerExit>();
        jumpEnd.JumpCam = jumpCam;
        jumpEnd.PlayerCam = manager.RCCCam;
    }

    static void PassengerStage()
    {
        // Passengers wait at z 30 and 60, and their zones are at 120 and 200, so the drive command
        // can reach each in turn by name.
        Level(Type.Auto, 2, 0);
        Passenger("Passenger1", Destination.Hotel, new Vector3(0f, 0f, 30f));
        Passenger("Passenger2", Destination.Hospital, new Vector3(0f, 0f, 60f));
        Zone("Hotel", Destination.Hotel, new Vector3(0f, 0f, 120f));
        Zone("Hospital", Destination.Hospital, new Vector3(0f, 0f, 200f));
    }

    static void Passenger(string name, Destination destination, Vector3 at)
    {
        // A passenger is a root with a Glow child, a Body child carrying the Renderer, one dress
        // material, a trigger SphereCollider and an Animation.
        GameObject g = Obj(name, at: at);
        VehPassenger passenger = g.AddComponent<VehPassenger>();
        passenger.myDestination = destination;
        passenger.myGlow = Obj("Glow", g);
        passenger.myBody = Obj("Body", g);
        passenger.myBody.AddComponent<Renderer>();
        passenger.myDresses = new[] { new Material { name = "Dress1" } };
        g.AddComponent<SphereCollider>().isTrigger = true;
        g.AddComponent<Animation>();
    }

    static GameObject Vehicle(Type type, int id)
    {
        // Names come out as PlayerTruck2 or PlayerAuto1; the Player tag is what Program's
        // Find(null) looks for.
        GameObject v = Obj("Player" + type + id, null, "Player");
        MyVehicleProp prop = v.AddComponent<MyVehicleProp>();
        prop.vehicleType = type;
        prop.vehId = id;
        // The price rises by 1500 per id: ids 1, 2 and 3 cost 0, 1500 and 3000.
        prop.price = (id - 1) * 1500;
        if (type == Type.Truck)
        {
            // Only trucks set the camera height and distance; autos keep the MyVehicleProp
            // defaults.
            prop.camHeight = 3f;
            prop.camDistance = 9f;
        }
        prop.GoodsHolder = Obj("GoodsHolder", v, at: new Vector3(0f, 1.5f, -2f)).transform;
        prop.vehDoor = Obj("Door", v, at: new Vector3(1f, 1f, 0f)).transform;
        v.AddComponent<Rigidbody>();
        v.AddComponent<Collider>();
        v.AddComponent<RCC_CarControllerV3>();
        PickupVehicle pickup = v.AddComponent<PickupVehicle>();
        pickup.pickupCam = Obj("PickupCamera", v, active: false);
        // PickupVehicle is added to every vehicle but is enabled only on trucks.
        pickup.enabled = type == Type.Truck;
        Obj("All Audio Sources", v);
        // EnterPos and ExitPos share the same local point, 1.5 units to the side.
        Obj("EnterPos", v, at: new Vector3(1.5f, 0f, 0f));
        Obj("ExitPos", v, at: new Vector3(1.5f, 0f, 0f));
        // SP1 to SP3 line up behind the vehicle, at local z -1, -2 and -3.
        for (int i = 1; i <= 3; i++) Obj("SP" + i, v, at: new Vector3(0f, 1f, -i));
        Obj("TargetPos", v, at: new Vector3(6f, 0f, 0f));
        return v;
    }
}
