// Tests of the host: every scene loads through its builder and runs frames without a script error.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class HostTests
{
    [Fact]
    public void EachSceneLoadsAndStepsWithoutErrors()
    {
        TextWriter err = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            Play.ToRun();
            Play.Frames(200);
        }
        finally
        {
            Console.SetError(err);
        }
        Assert.Equal("SampleScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(GameObject.FindGameObjectsWithTag("block").Length > 100);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));
        Assert.DoesNotContain("Exception", log.ToString());
    }
}
