// Test helper: starts the game through the host's scene builders and plays host commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static void Start(string scene = "Intro")
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(scene);
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.Frame();
        }
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public static void ToMap()
    {
        Start();
        Do("frames 2", "button play ButtonDo.Click", "frames 2");
    }

    public static void ToRun(string planet = "Terra")
    {
        ToMap();
        Do("click " + planet, "frames 3", "button buy TravelUI.BuyOrTravel", "frames 80");
    }

    public static string Errors(Action a)
    {
        TextWriter err = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            a();
        }
        finally
        {
            Console.SetError(err);
        }
        return string.Join("\n", log.ToString().Split('\n').Where(l => l.Contains("Exception")));
    }
}
