// Host: registers the scene builders by the names the scripts load.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Intro", IntroScene.Build);
        Engine.RegisterScene("SolarSystem", SolarSystemScene.Build);
        Engine.RegisterScene("SampleScene", SampleScene.Build);
    }
}
