using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes on the stand-in engine as the game loads them.
/// </summary>
static class Game
{
    static Game()
    {
        Scenes.Register();
    }

    // A fresh install: no saved values and the static state back at its start, then the scene.
    public static void Start(string scene)
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Global.TrainSelect = 0;
        Load(scene);
    }

    // Loads the scene and runs its first frame.
    public static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Host.Frame(0);
        Host.Frame(0);
    }

    // Starts level n from the main menu, as its level button does.
    public static void StartLevel(int n)
    {
        Start("MainMenu");
        Find<tgGame>().btnLevel(n);
        Host.Frame(0);
        Host.Frame(0);
    }

    // Drives the player's car through the race, the first `ahead` AI cars passing each checkpoint
    // before it.
    public static CheckpointReached Drive(int ahead)
    {
        CheckpointReached car = Find<CheckpointReached>();
        Transform checkpoints = Obj("Checkpoints").transform;
        for (int lap = 0; lap < car.LapsToWin; lap++)
        {
            for (int i = 0; i < checkpoints.childCount; i++)
            {
                for (int k = 0; k < ahead; k++) Scenes.Pass(car.AIOLOLOS[k].gameObject, checkpoints.GetChild(i));
                Frames(5);
                Scenes.Pass(car.gameObject, checkpoints.GetChild(i));
            }
        }
        return car;
    }

    public static void Frames(int n, float seconds = 0.1f)
    {
        for (int i = 0; i < n; i++) Host.Frame(seconds);
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    public static GameObject Obj(string name)
    {
        return GameObject.Find(name);
    }

    // What the scripts log while action runs.
    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
