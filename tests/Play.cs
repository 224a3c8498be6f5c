// Test helper: starts the game through the host's scene builders and plays host commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Shared by every test class; all of its members act on the one static engine and on the
/// process-wide console.
/// </summary>
static class Play
{
    /// <summary>
    /// Steps run in a fixed order: reset the engine, register the scene builders, then load the
    /// named scene, which defaults to "Intro".
    /// </summary>
    public static void Start(string scene = "Intro")
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(scene);
    }

    /// <summary>
    /// Each line is split into words and run as one host command, in the order given.
    /// </summary>
    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(Program.Words(line));
        }
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Unity's FindObjectOfType gives the first live object of that type, or null when there is
    /// none.
    /// </summary>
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

    /// <summary>
    /// Standard output and error both go to one log, so their lines interleave. The finally block
    /// restores both writers even when the action throws, but the exception then propagates and no
    /// log is returned.
    /// </summary>
    public static string Output(Action a)
    {
        TextWriter output = Console.Out, err = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Console.SetError(log);
        try
        {
            a();
        }
        finally
        {
            Console.SetOut(output);
            Console.SetError(err);
        }
        return log.ToString();
    }

    /// <summary>
    /// Only lines containing "Exception" are kept. An empty result means nothing was logged, which
    /// is what the tests assert against "".
    /// </summary>
    public static string Errors(Action a) => string.Join("\n", Output(a).Split('\n').Where(l => l.Contains("Exception")));
}
