using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's start: the engine's part on the stand-in engine, with a short session as a player would
/// play it, printing what the screen shows after each step.
/// </summary>
public static class Program
{
    static void Frames(int n, float seconds = 0.1f)
    {
        for (int i = 0; i < n; i++) Host.Frame(seconds);
    }

    static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    static void Show(string step)
    {
        List<string> open = new List<string>();
        List<string> texts = new List<string>();
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (t.text != "") texts.Add(t.gameObject.name + "=\"" + t.text + "\"");
        }
        foreach (string name in new[] { "popupMainMenu", "popupLevels", "popupOptions", "popupPause", "popupShop",
            "popupWin", "popupLose", "popupLoading", "panelTournament", "popupYouWinTournament", "levelMenu" })
        {
            // A popup is listed only when GameObject.Find returns it; Scenes builds the hidden
            // popups inactive, and Unity's Find skips inactive objects.
            if (GameObject.Find(name) != null) open.Add(name);
        }
        Console.WriteLine("=== " + step + " [" + Application.loadedLevelName + "] score " + PlayerPrefs.GetInt("Score")
            + ", volume " + AudioListener.volume);
        Console.WriteLine("    open: " + string.Join(", ", open));
        Console.WriteLine("    " + string.Join(", ", texts));
    }

    public static void Main()
    {
        Scenes.Register();
        Application.LoadLevel(0);
        // LoadLevel only queues the scene; this zero-second frame carries the load out without
        // advancing the game clock.
        Host.Frame(0);
        Show("Loading screen");
        // 25 frames of 0.1 s give 2.5 s, past the 2 s fakeLoadingTime that Scenes gives the
        // loading screen.
        Frames(25);
        Host.Frame(0);
        Show("Main menu");

        tgGame game = Find<tgGame>();
        game.btnOptionsOnOff(true);
        game.btnSoundOnOff();
        Show("Sound off");
        // A second toggle undoes the first before the options popup closes.
        game.btnSoundOnOff();
        game.btnOptionsOnOff(false);
        Show("Sound on");

        game.btnShopOnOff(true);
        TrainSelect shop = game.trainSelect;
        shop.Next();
        Show("Shop: next vehicle");
        shop.Prev();
        Show("Shop: first vehicle");
        game.btnShopOnOff(false);

        game.btnStart();
        Show("Level select");
        // Button 0 is level 1, which Scenes prices at 200 × 0 = 0; button 1 used later costs 200 ×
        // 1 = 200.
        game.levelBtns[0].btnLoadLevel();
        Frames(2);
        Show("Race started");

        CheckpointReached car = Find<CheckpointReached>();
        AICheckpointReached[] ai = car.AIOLOLOS;
        Transform checkpoints = GameObject.Find("Checkpoints").transform;
        // Two passes over the four children (three checkpoints, then the finish) match LapsToWin =
        // 2. An AI counter adds a lap at the finish only after passing all three checkpoints, so
        // ai[0], which is not moved on the second lap, ends with one lap.
        for (int lap = 0; lap < 2; lap++)
        {
            for (int i = 0; i < checkpoints.childCount; i++)
            {
                // The first AI car keeps ahead on the first lap; the others follow the player.
                if (lap == 0) Scenes.Pass(ai[0].gameObject, checkpoints.GetChild(i));
                Frames(20);
                Scenes.Pass(car.gameObject, checkpoints.GetChild(i));
                for (int k = 1; k < ai.Length; k++) Scenes.Pass(ai[k].gameObject, checkpoints.GetChild(i));
                Frames(1);
                Show("Lap " + (lap + 1) + ", " + checkpoints.GetChild(i).gameObject.name);
                if (lap == 0 && i == 1)
                {
                    car.transform.position = new Vector3(50, 5, 100);
                    car.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Water") });
                    Show("Fell into water: put at " + car.transform.position + (car.outofcar ? ", out of the car" : ""));
                    // 35 frames of 0.1 s give 3.5 s, more than AwakeInst's 3 s outOfCarTime.
                    Frames(35);
                    Show(car.outofcar ? "Still out of the car" : "Back in the car");
                }
            }
        }

        game.btnNextLevel();
        Host.Frame(0);
        Frames(25);
        Host.Frame(0);
        Show("Next level: back to the menu");

        // The menu scene was built afresh, so the earlier game and shop references belong to the
        // previous scene.
        game = Find<tgGame>();
        shop = game.trainSelect;
        game.btnStart();
        game.levelBtns[1].btnLoadLevel();
        Show("Level 2 bought");
        game.btnLevelsOnOff(false);
        game.btnShopOnOff(true);
        shop.buyUP(1);
        Show("Speed upgrade bought");
        game.btnShopOnOff(false);
        Show("Tournament price");

        Application.LoadLevel("Locations");
        Host.Frame(0);
        Frames(1);
        MenuManager menu = Find<MenuManager>();
        menu.SelectLocation(0);
        Show("Locations");
        menu.LoadLevel(1);
        Frames(2);
        Show("Location 1, level 1");
    }
}
