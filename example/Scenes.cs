/*
 * Builds every scene of the session in code and stands in for physics. Register hands each scene
 * name and its builder method to Host. Each builder creates game objects, adds the script
 * components and fills the fields those scripts read, wiring them to one another. Pass moves a car
 * onto a checkpoint and sends it the trigger message a physics engine would send. Several lookups
 * go by object name or GameObject.Find, so renaming an object here can break a script that finds
 * it by name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds each scene's objects with the inspector values that the scripts read,
/// and moves cars and delivers their trigger and collision messages. Art is blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Scenes given an index are build scenes 0 to 3, so LoadLevel(0) in Program opens Loading.
    /// level1 to level3 and game1 to game3 get no index and reuse the race builder, so they load
    /// only by name.
    /// </summary>
    public static void Register()
    {
        Host.AddScene("Loading", Loading, 0);
        Host.AddScene("MainMenu", MainMenu, 1);
        Host.AddScene("Game", Race, 2);
        Host.AddScene("Locations", Locations, 3);
        for (int i = 1; i <= 3; i++)
        {
            Host.AddScene("level" + i, Race);
            Host.AddScene("game" + i, Race);
        }
    }

    // The physics' part: the car reaches a checkpoint and enters its collider.
    public static void Pass(GameObject car, Transform checkpoint)
    {
        // The position moves first so the handler sees the car at the checkpoint. The collider
        // sent is the checkpoint's trigger child, whose parent name the counters compare, for
        // example checkpoint1 or finish.
        car.transform.position = checkpoint.position;
        car.SendMessage("OnTriggerEnter", checkpoint.GetChild(0).GetComponent<Collider>());
    }

    static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        // SetParent also accepts null, which leaves the object at the root.
        go.transform.SetParent(parent);
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        // Each call makes a new object carrying only T, so two components never share an object
        // through this helper.
        return Obj(name, parent, typeof(T)).GetComponent<T>();
    }

    static GameObject Hidden(string name, Transform parent)
    {
        GameObject go = Obj(name, parent);
        // Built, then switched off; anything later parented under it stays under an inactive
        // parent.
        go.SetActive(false);
        return go;
    }

    static GameObject[] Objs(string name, int n, Transform parent)
    {
        GameObject[] all = new GameObject[n];
        // Numbering starts at 1: Objs("star", 3, …) gives star1, star2, star3.
        for (int i = 0; i < n; i++) all[i] = Obj(name + (i + 1), parent);
        return all;
    }

    static Slider NewSlider(string name, Transform parent, float max)
    {
        Slider s = Add<Slider>(name, parent);
        s.maxValue = max;
        return s;
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static void Loading()
    {
        Add<tgFakeLoading>("Loading", null).fakeLoadingTime = 2;
    }

    // The popups, scene names and services that both tgGame scenes have.
    static tgGame NewGame(Transform canvas)
    {
        tgGame game = Add<tgGame>("tgGame", null);
        // levelMax 6 matches the six level buttons that MainMenu builds; the race scene gets the
        // same value but no buttons.
        game.levelMax = 6;
        game.strSceneMainMenu = "MainMenu";
        game.strSceneGame = "Game";
        // Only the main-menu popup starts active; the rest are built hidden.
        game.popupMainMenu = Obj("popupMainMenu", canvas);
        game.popupLevels = Hidden("popupLevels", canvas);
        game.popupOptions = Hidden("popupOptions", canvas);
        game.popupPause = Hidden("popupPause", canvas);
        game.popupTournamentWillBeDeleted = Hidden("popupTournamentWillBeDeleted", canvas);
        game.popupWin = Hidden("popupWin", canvas);
        game.popupLose = Hidden("popupLose", canvas);
        game.popupLoading = Hidden("popupLoading", canvas);
        // The object's name must stay GBNHZshow: its Instance getter finds it with GameObject.Find
        // by that name and calls GetComponent on the result.
        Obj("GBNHZshow", null, typeof(GBNHZshow));
        // LANRIDORFlurry's getter finds it by type, so its name is free.
        Obj("LANRIDORFlurry", null, typeof(LANRIDORFlurry));
        return game;
    }

    static void MainMenu()
    {
        Transform canvas = Obj("Canvas", null).transform;
        tgGame game = NewGame(canvas);
        game.imgSoundBtn = Add<Image>("btnSound", game.popupOptions.transform);
        game.spSoundOn = Art("soundOn");
        game.spSoundOff = Art("soundOff");
        Obj("click", null, typeof(AudioSource));
        game.tournamentCostText = Add<Text>("tournamentCost", game.popupMainMenu.transform);
        game.tournamentCostText2 = Add<Text>("tournamentCost2", game.popupMainMenu.transform);
        game.tournamentCostText3 = Add<Text>("tournamentCost3", game.popupMainMenu.transform);
        game.moneySign = Obj("moneySign", game.popupMainMenu.transform);

        // The vehicle shop, with its main and tournament panels.
        GameObject shopGo = Obj("popupShop", canvas, typeof(TrainSelect));
        Transform shopT = shopGo.transform;
        TrainSelect shop = shopGo.GetComponent<TrainSelect>();
        game.popupShop = shopGo;
        game.trainSelect = shop;
        shop.Score = Add<Text>("score", shopT);
        // Eight vehicles, as many as the player cars that Race builds and that AwakeInst indexes
        // by Global.TrainSelect.
        shop.trains = Objs("vehicle", 8, shopT);
        shop.panels = new GameObject[0];
        shop.title = new GameObject[0];
        shop.buttonNext = Obj("btnNext", shopT);
        shop.buttonPrev = Obj("btnPrev", shopT);
        shop.Play = Obj("btnPlay", shopT);
        shop.PlayTournament = Obj("btnPlayTournament", shopT);
        shop.Buy = Obj("btnBuy", shopT);
        shop.nameTrain = Add<Text>("vehicleName", shopT);
        shop.spent = Add<Text>("vehiclePrice", shopT);
        shop.sliders = new Slider[5];
        shop.money = new Text[5];
        shop.buybutton = new GameObject[5];
        // Five upgrades, each a slider with maximum 10, a price text and a buy button under the
        // same index; Program's buyUP(1) uses the second, upgrade2.
        for (int i = 0; i < 5; i++)
        {
            shop.sliders[i] = NewSlider("upgrade" + (i + 1), shopT, 10);
            shop.money[i] = Add<Text>("upgradePrice" + (i + 1), shopT);
            shop.buybutton[i] = Obj("btnUpgrade" + (i + 1), shopT);
        }
        shop.Health = NewSlider("health", shopT, 10);
        shop.Speed = NewSlider("speed", shopT, 10);
        shop.CountGun = NewSlider("guns", shopT, 10);
        shop.Agility = NewSlider("agility", shopT, 10);
        shop.Hardness = NewSlider("hardness", shopT, 10);
        shop.PanelMainMenu = Obj("panelMainMenu", shopT);
        // Hidden, so the tournament manager and the popups under it start inactive.
        shop.PanelTournament = Hidden("panelTournament", shopT);

        TournamentManager tm = Add<TournamentManager>("tournament", shop.PanelTournament.transform);
        tm.tournamentProgressLevels = new RectTransform[6];
        for (int i = 0; i < 6; i++)
        {
            tm.tournamentProgressLevels[i] = Add<RectTransform>("mark" + (i + 1), tm.transform);
            // Marks sit 100 apart along x, at 0, 100, …, 500, one for each of the six levels.
            tm.tournamentProgressLevels[i].anchoredPosition = new Vector2(100 * i, 0);
        }
        tm.tournamentCurrentLevelMark = Add<RectTransform>("currentMark", tm.transform);
        tm.buttStartNew = Add<Button>("btnStartNew", tm.transform);
        tm.buttContinue = Add<Button>("btnContinue", tm.transform);
        tm.buttContinue.interactable = false;
        tm.areYouSure = Hidden("popupAreYouSure", tm.transform);
        tm.areYouSure1 = Hidden("popupAreYouSure1", tm.transform);
        tm.youWinTournament = Hidden("popupYouWinTournament", tm.transform);

        game.levelBtns = new tgLevelBtn[6];
        for (int i = 0; i < 6; i++)
        {
            tgLevelBtn b = Obj("level" + (i + 1), game.popupLevels.transform, typeof(Image), typeof(tgLevelBtn)).GetComponent<tgLevelBtn>();
            b.nLevel = i + 1;
            // Prices rise by 200 per level: level 1 costs 0, level 2 costs 200 and level 6 costs
            // 1000.
            b.Cost = 200 * i;
            b.trainSelect = shop;
            b.text = Add<Text>("number", b.transform);
            b.bestTime = Add<Text>("bestTime", b.transform);
            b.stars = Objs("star", 3, b.transform);
            b.starsLocked = Objs("starLocked", 3, b.transform);
            b.imgBtn = Art("levelButton");
            b.imgBtnLocked = Art("levelButtonLocked");
            game.levelBtns[i] = b;
        }
    }

    static void Race()
    {
        // Timer and AwakeInst share the race canvas; AwakeInst keeps only the car at
        // Global.TrainSelect active.
        GameObject canvas = Obj("CanvasGame", null, typeof(Timer), typeof(AwakeInst));
        Transform canvasT = canvas.transform;
        Timer timer = canvas.GetComponent<Timer>();
        timer.timerLeft = Add<Text>("timer", canvasT);
        tgGame game = NewGame(canvasT);
        // The race has no shop, so a hidden empty object fills the field that NewGame leaves
        // unset.
        game.popupShop = Hidden("popupShop", canvasT);
        game.timerString = timer;
        // An empty array: the race shows no level buttons.
        game.levelBtns = new tgLevelBtn[0];
        game.bulletnumbertext = Add<Text>("bullets", canvasT);
        game.scoretext = Add<Text>("score", canvasT);
        game.nextlvl = Add<Button>("btnNext", game.popupWin.transform);
        game.starsOn = Objs("starOn", 3, game.popupWin.transform);
        game.starsOff = Objs("starOff", 3, game.popupWin.transform);

        // Three checkpoints and the finish, each entered through its child collider.
        Transform checkpoints = Obj("Checkpoints", null).transform;
        // The corners of a 100 by 100 square at height 12. The last one becomes finish, so the
        // counters see checkpoint1, checkpoint2, checkpoint3, finish in child order.
        Vector3[] at = { new Vector3(0, 12, 100), new Vector3(100, 12, 100), new Vector3(100, 12, 0), new Vector3(0, 12, 0) };
        for (int i = 0; i < at.Length; i++)
        {
            Transform cp = Obj(i == at.Length - 1 ? "finish" : "checkpoint" + (i + 1), checkpoints).transform;
            cp.position = at[i];
            // The trigger sits at its checkpoint's position; Pass sends this child, and the
            // counters read its parent's name.
            Obj("trigger", cp, typeof(Collider)).transform.position = at[i];
        }
        // Program's water fall sends a collision with this object, which it finds by the name
        // Water.
        Obj("Water", null).tag = "Water";
        Obj("terrain", Obj("Terrain", null).transform, typeof(Collider)).tag = "Terrain";
        Camera[] cams = { Add<Camera>("carCamera", null), Add<Camera>("outOfCarCamera", null) };
        // Index 0 is the in-car camera; AwakeInst.OnOfCar switches to index 1 when the player
        // leaves the car.
        cams[1].gameObject.SetActive(false);

        // The player's cars, one per vehicle, come first, so that the scene's lookups find them
        // before the AI cars.
        Type[] carParts = { typeof(Rigidbody), typeof(RCCCarControllerV2), typeof(RespawnFromUnderwater) };
        CheckpointReached[] cars = new CheckpointReached[8];
        for (int i = 0; i < cars.Length; i++)
        {
            GameObject car = Obj("car" + (i + 1), null, carParts);
            // Player cars start at (0, 12, -40); AI cars start beside them, 5 apart in x, at 5 to
            // 25.
            car.transform.position = new Vector3(0, 12, -40);
            cars[i] = car.AddComponent<CheckpointReached>();
        }
        GameObject[] ai = new GameObject[5];
        AICheckpointReached[] aiCounters = new AICheckpointReached[5];
        for (int i = 0; i < ai.Length; i++)
        {
            ai[i] = Obj("ai" + (i + 1), null, carParts);
            ai[i].transform.position = new Vector3(5 * (i + 1), 12, -40);
            aiCounters[i] = ai[i].AddComponent<AICheckpointReached>();
        }
        GameObject healthbar = Obj("healthbar", canvasT, typeof(Image));
        GameObject arrow = Obj("arrow", canvasT);
        Text laps = Add<Text>("laps", canvasT);
        Text place = Add<Text>("place", canvasT);
        GameObject controls = Obj("controls", canvasT);
        GameObject rccControls = Obj("rccControls", canvasT);
        Text result = Add<Text>("result", game.popupWin.transform);
        Text points = Add<Text>("points", game.popupWin.transform);
        Text time = Add<Text>("time", game.popupWin.transform);
        Text lose = Add<Text>("lose", game.popupLose.transform);
        GameObject restart = Obj("btnRestart", game.popupWin.transform);
        // Every player car is wired to the same HUD and popups, since only one of them stays
        // active.
        foreach (CheckpointReached cr in cars)
        {
            cr.healthbar = healthbar;
            cr.strelka = arrow;
            cr.lapsLabel = laps;
            cr.PlaceText = place;
            // Two laps to win, the number Program drives.
            cr.LapsToWin = 2;
            cr.tG = game;
            cr.aicars = ai;
            cr.AIOLOLOS = aiCounters;
            cr.WinOrLoseText = result;
            cr.Honey = points;
            cr.TimeWin = time;
            // One text serves as both the win time and the lose time.
            cr.TimeLose = time;
            cr.loser = lose;
            cr.upravlenie = controls;
            cr.RccUprav = rccControls;
            cr.Eto = cr.GetComponent<RCCCarControllerV2>();
            cr.cams = cams;
            cr.restartButton = restart;
        }
        AwakeInst inst = canvas.GetComponent<AwakeInst>();
        inst.Cars = new GameObject[8];
        inst.CarsRCC = new RCCCarControllerV2[8];
        for (int i = 0; i < 8; i++)
        {
            // Cars[i] is the (i+1)-th player car, so vehicle index 0 selects car1.
            inst.Cars[i] = cars[i].gameObject;
            inst.CarsRCC[i] = cars[i].GetComponent<RCCCarControllerV2>();
        }

        // Prefabs are kept under an inactive holder, so only their copies are live.
        Transform prefabs = Hidden("Prefabs", null).transform;
        Map map = Add<Map>("Map", canvasT);
        map.Kx = 0.5f;
        map.Ky = 0.5f;
        map.Dx = 10;
        map.Dy = 10;
        map.BackGround = Add<RectTransform>("mapBackground", map.transform);
        map.PlayersMark = Add<RectTransform>("playerMark", map.transform);
        map.objOnMap = Obj("marker", prefabs, typeof(RectTransform), typeof(Image));
        map.finishSprite = Art("finish");
        map.objectsOnTheMap = new List<Map.ObjectOnTheMap>();

        pSpawns spawns = Add<pSpawns>("pSpawns", null);
        spawns.maxCol = 3;
        spawns.goZombies = Obj("zombie", prefabs, typeof(Rigidbody), typeof(DestroyRagdoll), typeof(pelvisrig));
        Vector3[] spawnAt = { new Vector3(0, 12, 50), new Vector3(20, 12, 40) };
        foreach (Vector3 p in spawnAt)
        {
            pSpawn s = Obj("spawn", null, typeof(MeshRenderer), typeof(pSpawn)).GetComponent<pSpawn>();
            s.transform.position = p;
            s.tdelay = 5;
        }

        Add<F3DTurret>("turret", null);
        ForFuckingSliders tuning = Add<ForFuckingSliders>("tuning", canvasT);
        // The tuning sliders are bound to car1's controller, whichever vehicle is selected.
        tuning.rcc = inst.CarsRCC[0];
        // Slider maxima are 300 for speed, 60 for both steer angles and 3000 for engine torque.
        tuning.SpeedSlider = NewSlider("maxSpeed", canvasT, 300);
        tuning.SpeedSliderT = Add<Text>("maxSpeedLabel", canvasT);
        tuning.MaximSteerAngle = NewSlider("steerAngle", canvasT, 60);
        tuning.MaximSteerAngleT = Add<Text>("steerAngleLabel", canvasT);
        tuning.MaximSteerAngleAtSpeed = NewSlider("highSpeedSteerAngle", canvasT, 60);
        tuning.MaximSteerAngleAtSpeedT = Add<Text>("highSpeedSteerAngleLabel", canvasT);
        tuning.MaximEngineTorque = NewSlider("engineTorque", canvasT, 3000);
        tuning.MaximEngineTorqueT = Add<Text>("engineTorqueLabel", canvasT);

        Add<KnifeSpin>("knifeSpin", null).speed = 5;
        Add<KnifeRotate>("knifeRotate", null).speed = 5;
        Add<Inst>("decorSpawner", null).All = Obj("decor", prefabs);
        Add<Destroyer>("smoke", null).life = 1;
        Add<OnBreak>("barrel", null);
        TestActivator test = Add<TestActivator>("testActivator", null);
        // The engine fills serialized private fields.
        typeof(TestActivator).GetField("testGameObjects", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(test, new[] { Obj("testCube", null) });
    }

    static void Locations()
    {
        MenuManager mm = Add<MenuManager>("MenuManager", null);
        mm.MainMenu = Add<RectTransform>("mainMenu", null);
        mm.LocationsMenu = Add<RectTransform>("locationsMenu", null);
        mm.LevelMenu = Add<RectTransform>("levelMenu", null);
        mm.blocked = Art("blocked");
        mm.unlocked = Art("unlocked");
        mm.star = new Sprite[5];
        // Sprites 0 to 3 are stars0 to stars3, and index 4 is lock.
        for (int i = 0; i < 5; i++) mm.star[i] = Art(i == 4 ? "lock" : "stars" + i);
        mm.lvlButtons = new GameObject[10];
        // Ten buttons, each with an Image child and a Text child showing 1 to 10, enough for the
        // largest LevelsMax of 10.
        for (int i = 0; i < 10; i++)
        {
            GameObject b = Obj("level" + (i + 1), mm.LevelMenu, typeof(Image));
            Obj("Image", b.transform, typeof(Image));
            Add<Text>("Text", b.transform).text = (i + 1).ToString();
            mm.lvlButtons[i] = b;
        }
        mm.locationButtons = Objs("location", 3, mm.LocationsMenu);
        mm.textLoading = Hidden("textLoading", null);
        // Only LevelsMax is set, one entry per location button: 10, 8 and 6 levels; the other
        // arrays stay null.
        mm.playerInfo = new PlayerData { LevelsMax = new[] { 10, 8, 6 } };
    }
}
