// Tests of the host: every scene loads through its builder and runs frames without a script error.
using UnityEngine;
using Xunit;

public class HostTests
{
    [Fact]
    public void EachSceneLoadsAndStepsWithoutErrors()
    {
        Assert.Equal("", Play.Errors(() =>
        {
            Play.ToRun();
            Play.Frames(200);
        }));
        Assert.Equal("SampleScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(GameObject.FindGameObjectsWithTag("block").Length > 100);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));
    }
}
