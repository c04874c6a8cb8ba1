/*
 * Plays level races in the scene Game.StartLevel opens. Game.Drive takes the player's car through
 * every checkpoint of every lap, optionally after some AI cars, and Scenes.Pass is how a single
 * car passes one checkpoint. Collisions, triggers and mouse input arrive through SendMessage.
 * Results are read from the race scripts' fields, UI texts and PlayerPrefs, with Game.Frames
 * advancing time in steps of 0.1 s unless told otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests
{
    static Transform Checkpoint(int i)
    {
        return Game.Obj("Checkpoints").transform.GetChild(i);
    }

    [Fact]
    public void FirstPlaceGivesPointsStarsBestTimeAndTheWinPopup()
    {
        Game.StartLevel(1);
        CheckpointReached car = Game.Drive(0);
        tgGame game = car.tG;
        // Five AI cars and the player make six places. First place earns 300, saved as Score,
        // along with three stars, the race time saved as the best, and the clock stopped at
        // Time.timeScale 0.
        Assert.Equal("Place: 1/6", car.PlaceText.text);
        Assert.Equal("First Place!", car.WinOrLoseText.text);
        Assert.Equal("300", car.Honey.text);
        Assert.Equal(300, PlayerPrefs.GetInt("Score"));
        Assert.Equal(3, PlayerPrefs.GetInt("levelStars1"));
        Assert.True(game.popupWin.activeSelf);
        Assert.True(game.starsOn[2].activeSelf);
        Assert.False(game.starsOff[2].activeSelf);
        Assert.Equal(game.ftimer, PlayerPrefs.GetFloat("bestTime1"));
        Assert.Equal(game.timerString.timer, PlayerPrefs.GetString("bestTimeText1"));
        Assert.Equal("Your time:" + game.timerString.timer, car.TimeWin.text);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void WinShowsNextOnEveryLevelButTheLast()
    {
        Game.StartLevel(5);
        Assert.True(Game.Drive(0).tG.nextlvl.gameObject.activeSelf);
        Game.StartLevel(6);
        Assert.False(Game.Drive(0).tG.nextlvl.gameObject.activeSelf);
    }

    [Fact]
    public void FourthPlaceWinsWithoutStarsAndFifthLosesAndResetsTheTournament()
    {
        Game.StartLevel(1);
        PlayerPrefs.SetInt("tournament", 1);
        PlayerPrefs.SetFloat("bestTime1", 0.5f);
        // Three AI cars pass each checkpoint first, so the player finishes fourth. That is still a
        // finish worth 100, but it gives no stars and leaves the saved best time of 0.5 alone.
        // With the tournament flag set, the progress goes to 1.
        CheckpointReached car = Game.Drive(3);
        Assert.Equal("Finished!", car.WinOrLoseText.text);
        Assert.Equal(100, PlayerPrefs.GetInt("Score"));
        Assert.Equal(0, PlayerPrefs.GetInt("levelStars1"));
        Assert.False(car.tG.starsOn[0].activeSelf);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("bestTime1"));
        Assert.Equal(1, PlayerPrefs.GetInt("currentTournamentLevel"));

        Game.Load("Game");
        // Four cars ahead make fifth place, a loss that pays nothing and resets the tournament
        // progress.
        car = Game.Drive(4);
        Assert.Equal("Place: 5/6", car.PlaceText.text);
        Assert.True(car.tG.popupLose.activeSelf);
        Assert.False(car.tG.popupWin.activeSelf);
        Assert.Equal("You Lose!", car.loser.text);
        Assert.Equal(100, PlayerPrefs.GetInt("Score"));
        Assert.Equal(0, PlayerPrefs.GetInt("currentTournamentLevel"));
    }

    [Fact]
    public void PlaceCountsAICarsAheadOnTheSameLapOrOnALaterOne()
    {
        Game.StartLevel(1);
        CheckpointReached car = Game.Find<CheckpointReached>();
        foreach (int i in new[] { 0, 1, 2, 3 }) Scenes.Pass(car.gameObject, Checkpoint(i));
        // Each row is one AI car's laps and current checkpoint. Place 4/6 means three of the five
        // count as ahead of the player, who is at lap 1, checkpoint 1. A place is one past the
        // number of cars ahead: 1/6 with none, 5/6 with four.
        int[,] aiLapAndCheckpoint = { { 1, 2 }, { 2, 0 }, { 0, 3 }, { 1, 1 }, { 1, 0 } };
        for (int k = 0; k < 5; k++)
        {
            car.AIOLOLOS[k].laps = aiLapAndCheckpoint[k, 0];
            car.AIOLOLOS[k].currentCheckpoint = aiLapAndCheckpoint[k, 1];
        }
        Scenes.Pass(car.gameObject, Checkpoint(0));
        Game.Frames(1);
        Assert.Equal("Place: 4/6", car.PlaceText.text);
        Assert.Equal("Laps 2/2", car.lapsLabel.text);
        // The arrow's forward, stretched to the distance, must land within 0.01 of the vector to
        // checkpoint 1, the next one to pass.
        Vector3 toNext = Checkpoint(1).position - car.strelka.transform.position;
        Assert.True(Vector3.Distance(car.strelka.transform.forward * toNext.magnitude, toNext) < 0.01f);
        foreach (int i in new[] { 1, 2 }) Scenes.Pass(car.gameObject, Checkpoint(i));
        // Raising the first AI car to lap 2 before the player crosses the finish is expected to
        // give third place.
        car.AIOLOLOS[0].laps = 2;
        Scenes.Pass(car.gameObject, Checkpoint(3));
        Assert.Equal("Third Place!", car.WinOrLoseText.text);
    }

    [Fact]
    public void CheckpointsCountOnlyInOrderAndTheFinishOnlyAtTheLastIndex()
    {
        Game.StartLevel(1);
        CheckpointReached car = Game.Find<CheckpointReached>();
        AICheckpointReached ai = car.AIOLOLOS[0];
        foreach (GameObject c in new[] { car.gameObject, ai.gameObject })
        {
            // Both cars get 3, 1, 0, 0, 2, 1, 2, 3. The 3 and the 1 come out of order and are
            // ignored, and the 0 counts. The second 0 and the first 2 are ignored. Then 1, 2 and 3
            // count, and 3, the last index, ends the lap back at checkpoint 0.
            foreach (int i in new[] { 3, 1, 0, 0, 2, 1, 2, 3 }) Scenes.Pass(c, Checkpoint(i));
        }
        Assert.Equal(1, car.laps);
        Assert.Equal(0, car.currentCheckpoint);
        Assert.Equal(1, ai.CurrentLaps());
        Assert.Equal(0, ai.currentCheckpoint);
    }

    [Fact]
    public void RaceClockCountsScaledTimeAndStandsStillWhilePaused()
    {
        Game.StartLevel(1);
        Timer timer = Game.Find<Timer>();
        // 25 frames of 0.1 s make 2.5 s, shown as 00.02.50. Once paused, Time.timeScale 0 makes
        // every frame's deltaTime 0.
        Game.Frames(25);
        Assert.Equal("00.02.50", timer.timerLeft.text);
        Game.Find<tgGame>().btnPauseOnOff(true);
        Game.Frames(10);
        Assert.Equal("00.02.50", timer.timerLeft.text);
    }

    [Fact]
    public void WaterPutsThePlayerOutOfTheCarAtTheLastCheckpointUntilTheTimerRunsOut()
    {
        Game.StartLevel(1);
        CheckpointReached car = Game.Find<CheckpointReached>();
        RCCCarControllerV2 rcc = car.GetComponent<RCCCarControllerV2>();
        // With no checkpoint passed, the water puts the car at checkpoint 3, the last one; after
        // passing 0 and 1, it puts the car at checkpoint 1.
        car.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = Game.Obj("Water") });
        Assert.Equal(Checkpoint(3).position, car.transform.position);
        Scenes.Pass(car.gameObject, Checkpoint(0));
        Scenes.Pass(car.gameObject, Checkpoint(1));
        car.transform.position = new Vector3(50, 12, 50);
        car.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = Game.Obj("Water") });
        Assert.Equal(Checkpoint(1).position, car.transform.position);
        Assert.True(car.outofcar);
        // Out of the car, the second camera replaces the first, and the car controller is switched
        // off with drag applied.
        Assert.False(car.cams[0].gameObject.activeSelf);
        Assert.True(car.cams[1].gameObject.activeSelf);
        Assert.False(rcc.enabled);
        Assert.True(rcc.rigid.drag > 0);
        // The player is still out after 29 frames of 0.1 s, and back in after 31, with the first
        // camera, the controller on and drag 0.
        Game.Frames(29);
        Assert.True(car.outofcar);
        Game.Frames(2);
        Assert.False(car.outofcar);
        Assert.True(car.cams[0].gameObject.activeSelf);
        Assert.False(car.cams[1].gameObject.activeSelf);
        Assert.True(rcc.enabled);
        Assert.Equal(0f, rcc.rigid.drag);
    }

    [Fact]
    public void TerrainAndUnderwaterRespawnsPutCarsBackOnTheTrack()
    {
        Game.StartLevel(1);
        CheckpointReached car = Game.Find<CheckpointReached>();
        Collider terrain = Game.Obj("terrain").GetComponent<Collider>();
        // With no checkpoint passed, the terrain trigger puts the car at a fixed point; after
        // checkpoints 0 and 1, it puts the car at checkpoint 1.
        car.gameObject.SendMessage("OnTriggerEnter", terrain);
        Assert.Equal(new Vector3(241.9605f, 18.38f, 717.0368f), car.transform.position);
        Scenes.Pass(car.gameObject, Checkpoint(0));
        Scenes.Pass(car.gameObject, Checkpoint(1));
        car.transform.position = new Vector3(300, 12, 300);
        car.gameObject.SendMessage("OnTriggerEnter", terrain);
        Assert.Equal(Checkpoint(1).position, car.transform.position);

        GameObject ai = car.AIOLOLOS[0].gameObject;
        // One frame at these positions is expected to put the AI car 4 units above checkpoint 2
        // with its velocity cleared, and the player 4 units above checkpoint 0.
        ai.transform.position = new Vector3(95, 5, 5);
        ai.GetComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);
        car.transform.position = new Vector3(5, 5, 95);
        Game.Frames(1);
        Assert.Equal(Checkpoint(2).position + Vector3.up * 4, ai.transform.position);
        Assert.Equal(Vector3.zero, ai.GetComponent<Rigidbody>().velocity);
        Assert.Equal(Checkpoint(0).position + Vector3.up * 4, car.transform.position);
    }

    [Fact]
    public void MinimapMovesTheBackgroundAgainstThePlayerAndPlacesMarkers()
    {
        Game.StartLevel(1);
        Map map = Game.Find<Map>();
        Assert.Single(map.objectsOnTheMap);
        Assert.Same(Game.Obj("finish"), map.objectsOnTheMap[0].WorldGO);
        map.Player.position = new Vector3(100, 12, 40);
        map.Player.eulerAngles = new Vector3(0, 90, 0);
        GameObject ai = Game.Obj("ai1");
        ai.transform.eulerAngles = new Vector3(0, 30, 0);
        map.AddNew(ai, null);
        Game.Frames(1);
        Assert.Equal(new Vector2(-60, -30), map.BackGround.anchoredPosition);
        // Both mark angles are the negated yaw brought into 0 to 360: yaw 90 gives 270 and yaw 30
        // gives 330, each checked to one decimal place.
        Assert.Equal(270f, map.PlayersMark.eulerAngles.z, 1);
        RectTransform mark = map.objectsOnTheMap[1].MapTr;
        Assert.Same(map.BackGround, mark.parent);
        Assert.Equal(new Vector2(12.5f, -10), mark.anchoredPosition);
        Assert.Equal(330f, mark.localEulerAngles.z, 1);
        map.Remove(ai);
        Assert.Single(map.objectsOnTheMap);
    }

    [Fact]
    public void InRaceShopSpendsTheLevelsScoreOnAmmoAndHealthUpToItsCap()
    {
        Game.StartLevel(1);
        tgGame game = Game.Find<tgGame>();
        CheckpointReached car = Game.Find<CheckpointReached>();
        // Purchases come out of the level's score. 100 minus 60 leaves 40, too little for the
        // second 60 of ammo. Then 40 minus 30 leaves 10, too little for the second 30 of health.
        game.scoresOnCurrentLevel = 100;
        game.buyAmmo(60);
        game.buyAmmo(60);
        Assert.Equal(100, game.bulletnum);
        Assert.Equal("100", game.bulletnumbertext.text);
        Assert.Equal(40, game.scoresOnCurrentLevel);
        car.health = 60;
        game.buyHP(30);
        game.buyHP(30);
        Assert.Equal(70, car.health);
        // The bar fills to health over 100: 70 gives 0.7, and buying 10 at 95 stops at 100, a full
        // bar.
        Assert.Equal(0.7f, car.healthbar.GetComponent<Image>().fillAmount);
        Assert.Equal("SCORE: 10", game.scoretext.text);
        car.health = 95;
        game.buyHP(10);
        Assert.Equal(100, car.health);
        Assert.Equal(1f, car.healthbar.GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void EndOfRaceButtonsLoadTheirScenesAndKeepOrResetProgress()
    {
        Game.StartLevel(2);
        tgGame game = Game.Find<tgGame>();
        game.scoresOnCurrentLevel = 50;
        // Save stores the level's score under scores, and of four PauseAds calls exactly one
        // prints the ad line.
        game.Save();
        Assert.Equal(50, PlayerPrefs.GetInt("scores"));
        string log = Game.Log(() => { for (int i = 0; i < 4; i++) game.PauseAds(); });
        Assert.Single(log.Split('\n'), line => line.Trim() == "Ad shown now");

        Time.timeScale = 0;
        game.btnRestart();
        Game.Frames(1);
        // The restart destroys the old tgGame, and a destroyed engine object compares equal to
        // null.
        Assert.True(game == null);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);

        PlayerPrefs.SetInt("tournament", 1);
        PlayerPrefs.SetInt("currentTournamentLevel", 3);
        // The way back to the menu goes through Loading. With false the tournament progress 3 is
        // kept; with true it is reset to 0.
        Game.Find<tgGame>().btnMainMenu(false);
        Game.Frames(1);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal(3, PlayerPrefs.GetInt("currentTournamentLevel"));
        Game.Load("Game");
        Game.Find<tgGame>().btnMainMenu(true);
        Assert.Equal(0, PlayerPrefs.GetInt("currentTournamentLevel"));

        Game.Load("Game");
        Game.Find<tgGame>().btnNextLevel();
        Game.Frames(1);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal(3, PlayerPrefs.GetInt("levelCurrent"));
    }

    [Fact]
    public void SpawnersSpawnZombiesAheadOfThePlayerUpToTheSharedCap()
    {
        Game.StartLevel(1);
        pSpawns spawns = Game.Find<pSpawns>();
        pSpawn spawner = Game.Find<pSpawn>();
        Transform player = Game.Find<CheckpointReached>().transform;
        // The scene's first frame may already have spawned at the start.
        int spawned = spawner.Col;
        // At z -400 and at z 20, fifty one-second frames each spawn nothing. At z -40 this
        // spawner's count goes up by one and stays there for 4 s more.
        foreach (float z in new[] { -400f, 20f })
        {
            player.position = new Vector3(0, 12, z);
            Game.Frames(50, 1);
        }
        Assert.Equal(spawned, spawner.Col);
        Assert.Equal(0, spawns.ColFromOthers);
        player.position = new Vector3(0, 12, -40);
        for (int i = 0; i < 1000 && spawner.Col == spawned; i++) Game.Frames(1, 1);
        Game.Frames(4, 1);
        Assert.Equal(spawned + 1, spawner.Col);
        // The loop waits until the shared count reaches maxCol; 50 s later both that count and the
        // live zombies are 3.
        for (int i = 0; i < 1000 && spawns.ColFromOthers < spawns.maxCol; i++) Game.Frames(1, 1);
        Game.Frames(50, 1);
        DestroyRagdoll[] zombies = Object.FindObjectsOfType<DestroyRagdoll>();
        Assert.Equal(3, spawns.ColFromOthers);
        Assert.Equal(3, zombies.Length);

        // A zombie moved to z 500 is destroyed within a frame, and the shared count drops to 2. A
        // moving zombie has its velocity cleared and its drag set to 100000.
        zombies[0].transform.position = new Vector3(0, 12, 500);
        Rigidbody body = zombies[1].GetComponent<Rigidbody>();
        body.velocity = new Vector3(20, 0, 0);
        Game.Frames(1);
        Assert.True(zombies[0] == null);
        Assert.Equal(2, spawns.ColFromOthers);
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.Equal(100000f, body.drag);
    }

    [Fact]
    public void TurretFiresWhileTheMouseIsDownUnlessPaused()
    {
        Game.StartLevel(1);
        GameObject game = Game.Obj("tgGame");
        F3DTurret turret = Game.Find<F3DTurret>();
        game.SendMessage("OnMouseDown");
        Assert.True(turret.isFiring);
        // OnMouseUp while Time.timeScale is 0 leaves the turret firing; only an unpaused OnMouseUp
        // stops it.
        Time.timeScale = 0;
        game.SendMessage("OnMouseUp");
        Assert.True(turret.isFiring);
        Time.timeScale = 1;
        game.SendMessage("OnMouseUp");
        Assert.False(turret.isFiring);
    }

    [Fact]
    public void ControlButtonsSwitchTheControllerAndSlidersTuneIt()
    {
        Game.StartLevel(1);
        tgGame game = Game.Find<tgGame>();
        RCCCarControllerV2 rcc = Game.Find<CheckpointReached>().GetComponent<RCCCarControllerV2>();
        game.KnopkaStrelki();
        Assert.Equal(RCCCarControllerV2.ControlMode.Arrows, rcc.controlMode);
        game.knopkaAccel();
        Assert.Equal(RCCCarControllerV2.ControlMode.Accelerometer, rcc.controlMode);
        game.KnopkaWheel();
        Assert.Equal(RCCCarControllerV2.ControlMode.Wheel, rcc.controlMode);

        ForFuckingSliders sliders = Game.Find<ForFuckingSliders>();
        // Slider values are clamped to each slider's range, so these must lie within the ranges
        // the scene sets. One frame copies them into the controller, and the speed text rounds
        // 87.6 to 88.
        sliders.SpeedSlider.value = 87.6f;
        sliders.MaximSteerAngle.value = 30;
        sliders.MaximSteerAngleAtSpeed.value = 12;
        sliders.MaximEngineTorque.value = 1500;
        Game.Frames(1);
        Assert.Equal(87.6f, sliders.rcc.maxspeed);
        Assert.Equal(30f, sliders.rcc.steerAngle);
        Assert.Equal(12f, sliders.rcc.highspeedsteerAngle);
        Assert.Equal(1500f, sliders.rcc.engineTorque);
        Assert.Equal("MaxSpeed:88", sliders.SpeedSliderT.text);
        Assert.Equal("MaximEngineTorque:1500", sliders.MaximEngineTorqueT.text);
    }

    [Fact]
    public void SceneHelpersDoTheirOneThing()
    {
        Game.StartLevel(1);
        // An instantiated decor copy is live, and testCube is not found, as Find skips destroyed
        // and inactive objects.
        Assert.NotNull(Game.Obj("decor(Clone)"));
        Assert.Null(Game.Obj("testCube"));
        Transform spin = Game.Obj("knifeSpin").transform;
        Transform rotate = Game.Obj("knifeRotate").transform;
        float y = spin.eulerAngles.y;
        float x = rotate.eulerAngles.x;
        // Nine frames of 0.1 s turn one knife 45 degrees about y and the other 45 degrees about x.
        Game.Frames(9);
        Assert.Equal(y + 45, spin.eulerAngles.y, 1);
        Assert.Equal(x + 45, rotate.eulerAngles.x, 1);
        // The smoke is there after 9 frames of 0.1 s and gone after 11.
        Assert.NotNull(Game.Obj("smoke"));
        Game.Frames(2);
        Assert.Null(Game.Obj("smoke"));
    }
}
