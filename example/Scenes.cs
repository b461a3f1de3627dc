// The game's five scenes, built in code from the real scripts with their public fields wired as
// Unity's scene files would wire them. There is no art: objects are names, widgets and colliders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each builder runs at the end of the frame in which LoadScene names it, so the names here
    /// must match the ones the scripts pass to LoadScene.
    /// </summary>
    public static void Register()
    {
        Engine.Register("MainMenu", MainMenu);
        Engine.Register("LevelSelection", LevelSelection);
        Engine.Register("CarSelection", CarSelection);
        Engine.Register("GamePlay", GamePlay);
        Engine.Register("GameOver", GameOver);
    }

    /// <summary>
    /// Creating the GameObject adds it to the engine's object list, so every call puts an object in
    /// the scene being built; the parent is set before SetActive so that the child's state in the
    /// hierarchy follows its parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Makes a new child object of the given name that carries one component of type T, and returns
    /// that component for wiring.
    /// </summary>
    static T Add<T>(GameObject parent, string name) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static void MainMenu()
    {
        // Menu and NextScene are separate roots, each owning its own Loading object and panels,
        // which start inactive and stay off the screen until a script shows them.
        GameObject root = Obj("Menu");
        Menu menu = root.AddComponent<Menu>();
        menu.Loading = Obj("Loading", root, false);
        menu.PanelCongrats = Obj("PanelCongrats", root, false);
        menu.PanelNotAvailable = Obj("PanelNotAvailable", root, false);
        // The coin and experience labels start empty; the scripts fill them in.
        menu.TotalCoins = Add<Text>(root, "TotalCoins");

        root = Obj("NextScene");
        NextScene next = root.AddComponent<NextScene>();
        next.Loading = Obj("Loading", root, false);
        next.NoAd = Obj("NoAd", root, false);
        next.Congrats = Obj("Congrats", root, false);
        next.Xp = Add<Text>(root, "Xp");

        // Ads, Music and GameVariables are roots with a single script each and no fields wired
        // here.
        Obj("Ads").AddComponent<MyAds>();
        root = Obj("Music");
        root.AddComponent<AudioSource>();
        root.AddComponent<BGSoundScript>();
        Obj("GameVariables").AddComponent<GameVariables>();
    }

    static void LevelSelection()
    {
        GameObject root = Obj("Levels");
        Levels levels = root.AddComponent<Levels>();
        levels.Loading = Obj("Loading", root, false);
        levels.TotalCoins = Add<Text>(root, "TotalCoins");
        // Ten buttons named Level1 to Level10, held in order, so index 0 is Level1.
        levels.LevelButton = Enumerable.Range(1, 10).Select(i => Add<Button>(root, "Level" + i)).ToArray();
    }

    static void CarSelection()
    {
        GameObject root = Obj("Cars");
        Cars cars = root.AddComponent<Cars>();
        cars.Loading = Obj("Loading", root, false);
        // PlayerCarsParent is a root of its own, not a child of Cars, and its Rotation has isClock
        // set to true.
        cars.PlayerCarsParent = Obj("PlayerCarsParent");
        cars.PlayerCarsParent.AddComponent<Rotation>().isClock = true;
        // Six inactive car objects under PlayerCarsParent; index i holds Car(i + 1).
        cars.PlayerCars = Enumerable.Range(1, 6).Select(i => Obj("Car" + i, cars.PlayerCarsParent, false)).ToArray();
        cars.PanelLessCoins = Obj("PanelLessCoins", root, false);
        cars.PanelNotAvailable = Obj("PanelNotAvailable", root, false);
        cars.PanelCongrats = Obj("PanelCongrats", root, false);
        // BuyPanel is the one panel that starts active.
        cars.BuyPanel = Obj("BuyPanel", root);
        cars.Spec1 = Add<Image>(root, "Spec1");
        cars.Spec2 = Add<Image>(root, "Spec2");
        cars.Spec3 = Add<Image>(root, "Spec3");
        cars.Spec4 = Add<Image>(root, "Spec4");
        cars.PlayBtn = Add<Button>(root, "PlayBtn");
        cars.NextBtn = Add<Button>(root, "NextBtn");
        cars.PreviousBtn = Add<Button>(root, "PreviousBtn");
        cars.TotalCoins = Add<Text>(root, "TotalCoins");
        cars.CarPrice = Add<Text>(root, "CarPrice");
        cars.CarName = Add<Text>(root, "CarName");
    }

    static void GamePlay()
    {
        GameObject root = Obj("GamePlay");
        GamePlay game = root.AddComponent<GamePlay>();
        game.Loading = Obj("Loading", root, false);
        game.PauseScreen = Obj("PauseScreen", root, false);
        game.TextTime = Add<Text>(root, "TextTime");
        game.TextLaps = Add<Text>(root, "TextLaps");
        game.TextCheckPoints = Add<Text>(root, "TextCheckPoints");
        game.TextPosition = Add<Text>(root, "TextPosition");
        game.TextProgress = Add<Text>(root, "TextProgress");
        // Select passes 1 to 10 to Level, giving ten inactive level roots in order, so index 0 is
        // Level1.
        game.Levels = Enumerable.Range(1, 10).Select(Level).ToArray();
        // The six player car prefabs are inactive roots tagged PlayerCar, outside the GamePlay
        // root.
        game.PlayerCarsPrefabs = Enumerable.Range(1, 6).Select(i => Car("Car" + i, "PlayerCar", null, false)).ToArray();

        // This is the only object built with the tag gameplaysound, so a tag search for it finds
        // this object.
        Obj("GameplaySound", null, true, "gameplaysound").AddComponent<AudioSource>();
        Obj("Windmill").AddComponent<rotate>().speed = 2;

        BikeSwitch bikes = Obj("BikeSwitch").AddComponent<BikeSwitch>();
        bikes.MyCamera = Obj("BikeCamera").AddComponent<BikeCamera>().transform;
        // Two bikes, each a root with one view child in cameraSwitchView and a rider child, share
        // the single BikeCamera.
        bikes.Bikes = Enumerable.Range(1, 2).Select(i => {
            GameObject bike = Obj("Bike" + i);
            BikeControl control = bike.AddComponent<BikeControl>();
            control.bikeSetting.cameraSwitchView = new[] { Obj("View" + i, bike).transform };
            control.bikeSetting.bikerMan = Obj("Rider" + i, bike).transform;
            return bike.transform;
        }).ToArray();
        root = Obj("BikeCheck");
        // The BoxCollider is not a trigger, so an enter command aimed at BikeCheck delivers
        // OnCollisionEnter to its script.
        root.AddComponent<BoxCollider>();
        root.AddComponent<bikecheck>();
    }

    static GameObject Level(int number)
    {
        // The level root starts inactive, while everything under it is active, so the whole level
        // appears at once when the root is activated.
        GameObject level = Obj("Level" + number, null, false);
        RacingTrack track = level.AddComponent<RacingTrack>();
        track.Laps = 2;
        // Three AI cars under the level fill indexes 0 to 2, and the fourth slot is left null.
        track.RacingCars = new[] { Car("AICar1", "AICar", level), Car("AICar2", "AICar", level), Car("AICar3", "AICar", level), null };
        // Four trigger gates in order, the last named Goal with IfGoal set; each refers back to
        // this level's track.
        track.CheckPoints = new[] { "CheckPoint1", "CheckPoint2", "CheckPoint3", "Goal" }.Select(name => {
            GameObject gate = Obj(name, level);
            gate.AddComponent<BoxCollider>().isTrigger = true;
            CarEntersCheckPoint checkPoint = gate.AddComponent<CarEntersCheckPoint>();
            checkPoint.RacingTrack = track;
            checkPoint.IfGoal = name == "Goal";
            return gate;
        }).ToArray();
        // The spawn point's z is 100 times the level number, so Level3 spawns at (0, 0, 300).
        Obj("SpawnPoint", level, true, "SpawnPoint").transform.position = new Vector3(0, 0, number * 100);
        GameObject nitrous = Obj("Nitrous", level);
        nitrous.AddComponent<Renderer>();
        // As a trigger, Nitrous gets OnTriggerEnter with the entering car's collider when the
        // enter command targets it.
        nitrous.AddComponent<BoxCollider>().isTrigger = true;
        nitrous.AddComponent<Nitrous>();
        return level;
    }

    /// <summary>
    /// Each car carries a non-trigger BoxCollider, a controller whose rigid is the Rigidbody on the
    /// same object, and fixed figures of 200 maximum speed, 1000 rpm and 1500 torque.
    /// </summary>
    static GameObject Car(string name, string tag, GameObject parent, bool active = true)
    {
        GameObject car = Obj(name, parent, active, tag);
        car.AddComponent<BoxCollider>();
        RCC_CarControllerV3 controller = car.AddComponent<RCC_CarControllerV3>();
        controller.rigid = car.AddComponent<Rigidbody>();
        controller.maxspeed = 200;
        controller.engineRPM = 1000;
        controller.engineTorque = 1500;
        return car;
    }

    static void GameOver()
    {
        GameObject root = Obj("GameOver");
        GameOver over = root.AddComponent<GameOver>();
        over.Loading = Obj("Loading", root, false);
        // Both result panels start active, each holding its own Position, TimeTaken and
        // EarnedCoins labels.
        over.Panel_GameOver = Obj("Panel_GameOver", root);
        over.Panel_NextLevel = Obj("Panel_NextLevel", root);
        over.Position = Add<Text>(over.Panel_GameOver, "Position");
        over.TimeTaken = Add<Text>(over.Panel_GameOver, "TimeTaken");
        over.EarnedCoins = Add<Text>(over.Panel_GameOver, "EarnedCoins");
        over.Position1 = Add<Text>(over.Panel_NextLevel, "Position1");
        over.TimeTaken1 = Add<Text>(over.Panel_NextLevel, "TimeTaken1");
        over.EarnedCoins1 = Add<Text>(over.Panel_NextLevel, "EarnedCoins1");
    }
}
