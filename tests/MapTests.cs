// Tests of the intro, the solar-system map, buying and travel, challenges, settings, tutorial, achievements and UI helpers (J1-J4, J17-J20).
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Engine.Objects holds inactive objects too, since tests read a false activeSelf through this
    /// helper; First throws if no object has the name.
    /// </summary>
    static GameObject Obj(string name) => Engine.Objects.First(g => g.name == name);

    /// <summary>
    /// Reads the text of a direct child of the info panel by its name, such as name, size or
    /// fuelcost.
    /// </summary>
    static string Text(string name) => Obj("info").transform.Cast<Transform>().First(t => t.name == name).GetComponent<TMP_Text>().text;

    static string Scene() => SceneManager.GetActiveScene().name;

    [Fact]
    public void IntroGrowsThePlanetSteersTheShipAndPlayLoadsTheMap()
    {
        Play.Start();
        // The intro sets 120 frames a second and keeps the tutorial panel hidden.
        Assert.Equal(120, Application.targetFrameRate);
        Assert.False(Play.Find<tutorialstarter>().itdo.activeSelf);
        Play.Frames(5);
        // The intro planet grows, so more blocks exist at frame 15 than at frame 5.
        int rings = GameObject.FindGameObjectsWithTag("block").Length;
        Play.Frames(10);
        Assert.True(GameObject.FindGameObjectsWithTag("block").Length > rings);
        menumovement ship = Play.Find<menumovement>();
        // A pushes the ship against the anchor's up direction, and D pushes it along that
        // direction.
        Play.Do("hold A", "frames 5");
        Assert.True(Vector3.Dot(ship.rb.velocity, ship.anchor.up) < 0);
        Play.Do("release A", "hold D", "frames 10");
        Assert.True(Vector3.Dot(ship.rb.velocity, ship.anchor.up) > 0);
        Play.Do("release D");
        bool shook = false;
        // Waits at most 150 frames for some block to gain a Shaking component.
        for (int i = 0; i < 150 && !shook; i++)
        {
            Play.Frames(1);
            shook = Engine.Objects.Any(g => g.tag == "block" && g.GetComponent<Shaking>() != null);
        }
        Assert.True(shook);
        // Play switches to the map at once and records that the intro is done.
        Play.Do("button play ButtonDo.Click", "frames 1");
        Assert.Equal("SolarSystem", Scene());
        Assert.Equal(1, PlayerPrefs.GetFloat("INTROISDONE"));
    }

    [Fact]
    public void MapClickFillsThePanelCentresAndFreesTheCameraDragAndScroll()
    {
        Play.ToMap();
        // Terra's position is taken before anything moves, to show later that it orbits.
        Vector3 start = Obj("Terra").transform.position;
        Play.Do("click Rubble", "frames 3");
        // Rubble's panel shows its name with a level in brackets, its size and a price of $100.
        Assert.Equal("Rubble[1]", Text("name"));
        Assert.Equal("Size: 24", Text("size"));
        Assert.Equal("buy: $100", Obj("buy").transform.GetChild(0).GetComponent<TMP_Text>().text);
        Play.Do("click Terra", "frames 60");
        Transform terra = Obj("Terra").transform;
        Assert.NotEqual(start, terra.position);
        Assert.Equal("Terra[1]", Text("name"));
        Assert.Equal("fuel per second: 1", Text("fuelcost"));
        Camera cam = Camera.main;
        // After 60 frames the camera sits within 0.5 of Terra at z = -10, and the selection circle
        // is on Terra.
        Assert.True(Vector3.Distance(new Vector3(terra.position.x, terra.position.y, -10), cam.transform.position) < 0.5f);
        Assert.Equal(terra.position, Play.Find<PlanetGeneratorManager>().circle.position);
        // A press on empty screen space clears the selection.
        Play.Do("mouse 100 100", "press Mouse0", "frames 2");
        Assert.Null(Play.Find<SolarSystemGizmo>().selected);
        Vector3 before = cam.transform.position;
        // Dragging 100 pixels to the right moves the camera more than 3 units to the left, so the
        // map follows the pointer.
        Play.Do("mouse 500 500", "hold Mouse0", "frames 1", "mouse 600 500", "frames 2", "release Mouse0", "frames 1");
        Assert.True(cam.transform.position.x < before.x - 3);
        // Each scroll step changes the orthographic size by 1: in to 18, then back out to 19.
        Play.Do("scroll 1", "frames 1");
        Assert.Equal(18, cam.orthographicSize, 3);
        Play.Do("scroll -1", "frames 1");
        Assert.Equal(19, cam.orthographicSize, 3);
    }

    [Fact]
    public void BoughtPlanetShowsTravelAndLoadsItsRunAfterTheLoadingScreen()
    {
        Play.ToMap();
        Play.Find<ResourceManager>().coins = 150;
        // 150 coins cover the $100; once the planet is bought the button reads travel.
        Play.Do("click Rubble", "frames 3", "button buy TravelUI.BuyOrTravel", "frames 1");
        Assert.Equal("travel", Obj("buy").transform.GetChild(0).GetComponent<TMP_Text>().text);
        PlanetGeneratorManager gen = Play.Find<PlanetGeneratorManager>();
        // At 70 frames the map is still loaded, the last animation played is bloade and a tip from
        // the list is shown; 8 frames later the run scene is up with Rubble's generation and its
        // meteors.
        Play.Do("button buy TravelUI.BuyOrTravel", "frames 70");
        Assert.Equal("bloade", gen.anim.played.Last());
        Assert.Contains(gen.tipsT.text, gen.tips);
        Assert.Equal("SolarSystem", Scene());
        Play.Frames(8);
        Assert.Equal("SampleScene", Scene());
        Generation run = Play.Find<Generation>();
        Assert.Equal("Rubble", run.ID);
        Assert.True(run.meteors);
    }

    [Fact]
    public void ChosenChallengesReachTheRunAndABrokenCoreScoresThem()
    {
        Play.Start();
        PlayerPrefs.SetFloat("Terraprestige", 3);
        // Challenges 1 and 3 are toggled, which are indices 0 and 2, with Terra's prestige at 3.
        Play.Do("frames 2", "button play ButtonDo.Click", "frames 2", "click Terra", "frames 3", "toggle challenge1 on", "toggle challenge3 on", "frames 2");
        Challenges chal = Obj("Terra").GetComponent<Challenges>();
        Assert.Equal("block drops x 1", chal.boostT[0].text);
        Play.Do("button buy TravelUI.BuyOrTravel", "frames 80");
        Generation gen = Play.Find<Generation>();
        Drill drill = Play.Find<Drill>();
        // In the run, challenge 1 shows as healthboostC and challenge 3 as a fuel take of 2.
        Assert.True(gen.healthboostC);
        Assert.Equal(2, drill.fueltakeC);
        // A core below zero health ends the run; back on the map, time runs at 1 again.
        gen.core.health = -5;
        Play.Do("frames 3", "button settings SettingsManager.changescene SolarSystem", "frames 80", "click Terra", "frames 3");
        Assert.Equal(1, Time.timeScale);
        chal = Obj("Terra").GetComponent<Challenges>();
        // Both chosen challenges score the prestige 3 and the unchosen one stays 0; the first name
        // greys to (150,150,150,150) and its block-drop boost rises from x 1 to x 2.7.
        Assert.Equal(new float[] { 3, 0, 3 }, chal.completed);
        Assert.Equal(new Color32(150, 150, 150, 150), (Color32)chal.nameT[0].color);
        Assert.Equal(new Color32(255, 255, 255, 255), (Color32)chal.nameT[1].color);
        Assert.Equal("block drops x 2.7", chal.boostT[0].text);
    }

    [Fact]
    public void SettingsAreStoredAppliedOnTheNextStartAndThePauseKeyWorks()
    {
        Play.ToMap();
        SettingsManager s = Play.Find<SettingsManager>();
        // Escape pauses the map by setting timeScale to 0.
        Play.Do("press Escape", "frames 1");
        Assert.Equal(0, Time.timeScale);
        Play.Do("button opensettings ButtonDo.On");
        Assert.True(s.settingse.activeSelf);
        // Each setting is changed in the menu; the second Escape closes the menu and resumes time,
        // and key bind 9 is stored as Escape.
        Play.Do("slider framerate 60", "slider music 0.6", "toggle particles off", "toggle vsync on", "slider camshake 0.5",
            "button settings SettingsManager.ChangeResStyle windowed", "dropdown resolution 2", "button settings SettingsManager.SetResolution",
            "press Escape", "frames 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(s.menu.activeSelf);
        Assert.Equal((int)KeyCode.Escape, PlayerPrefs.GetInt("settingkeybind9"));
        // Loading the intro again applies the stored settings: 60 fps, music 0.6, particles off,
        // vsync 1, camshake 0.5, windowed, and resolution index 2 at 720 pixels high.
        Engine.LoadScene("Intro");
        Play.Frames(1);
        s = Play.Find<SettingsManager>();
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(0.6f, s.MUSICE.value);
        Assert.False(s.particalsT.isOn);
        Assert.Equal(1, QualitySettings.vSyncCount);
        Assert.Equal(0.5f, s.camshake);
        Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
        Assert.Equal(2, s.RESE.value);
        Assert.Equal(720, Screen.height);
        Play.Do("button play ButtonDo.Click", "frames 2", "button settings SettingsManager.changescene SampleScene", "frames 80");
        Assert.Equal("SampleScene", Scene());
        // DeleteSave returns to the map and puts the frame rate back to 120, both in the prefs and
        // in the application.
        Play.Do("button settings SettingsManager.DeleteSave", "frames 80");
        Assert.Equal("SolarSystem", Scene());
        Assert.Equal(120, PlayerPrefs.GetFloat("FRAMERATE"));
        Assert.Equal(120, Application.targetFrameRate);
    }

    [Fact]
    public void ReboundKeysStayStoredAsKeyCodes()
    {
        Play.ToMap();
        // A rebound key is stored as its KeyCode number under settingkeybind9.
        Play.Find<SettingsManager>().keybinds[9] = (int)KeyCode.P;
        Play.Do("button settings SettingsManager.updatekeybinds");
        Assert.Equal((int)KeyCode.P, PlayerPrefs.GetInt("settingkeybind9"));
        // With settingkeybind set to 1, the reloaded scenes must take P from the prefs as bind 9,
        // and P must then pause.
        PlayerPrefs.SetInt("settingkeybind", 1);
        Engine.LoadScene("SolarSystem");
        Engine.LoadScene("SolarSystem");
        Play.Do("frames 1", "press P", "frames 1");
        Assert.Equal((int)KeyCode.P, Play.Find<SettingsManager>().keybinds[9]);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AfterDeleteSaveTheMapKeepsItsSlidersAndARunPauses()
    {
        Play.ToRun();
        // After DeleteSave the map's music slider must still respond.
        Play.Do("button settings SettingsManager.DeleteSave", "frames 80", "slider music 0.9", "frames 2");
        Assert.Equal(0.9f, Play.Find<SettingsManager>().MUSICS.value);
        Play.Do("click Terra", "frames 3", "button buy TravelUI.BuyOrTravel", "frames 80");
        // The pause label starts inactive in the run, and Escape then pauses without leaving the
        // scene.
        Assert.Equal("paused: inactive", Play.Output(() => Play.Do("show pausemenu/paused")).Trim());
        Play.Do("press Escape", "frames 1");
        Assert.Equal("SampleScene", Scene());
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("paused: PAUSED", Play.Output(() => Play.Do("show pausemenu/paused")).Trim());
    }

    [Fact]
    public void TutorialWalksItsStepsAndIsSkippedNextStart()
    {
        Play.ToRun();
        tutorialstarter tut = Play.Find<tutorialstarter>();
        // Each step is given 55 frames after its goal is met: being in a run, 30 stone, 30 coins,
        // then damage 2.
        Play.Frames(55);
        Assert.Equal(1, tut.level);
        Play.Find<ResourceManager>().resourceamount[0] = 30;
        Play.Frames(55);
        Play.Find<ResourceManager>().coins = 30;
        Play.Frames(55);
        Play.Find<Stats>().stat[0] = 2;
        Play.Frames(55);
        // After the last step the panel hides, tutorialdone is stored and the tutorial achievement
        // is set through the manager under Managers.
        Assert.Equal(4, tut.level);
        Assert.False(tut.itdo.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetFloat("tutorialdone"));
        Assert.Contains("tutorial", Steamworks.SteamUserStats.Unlocked);
        Assert.Same(Obj("Managers").GetComponentInChildren<steamachievementmanager>(), tut.steamy);
        // A fresh engine with tutorialdone already 1 must start the map at level 4 with the panel
        // hidden.
        Engine.Reset();
        PlayerPrefs.SetFloat("tutorialdone", 1);
        Scenes.Register();
        Engine.LoadScene("Intro");
        Play.Do("frames 2", "button play ButtonDo.Click", "frames 3");
        Assert.Equal(4, Play.Find<tutorialstarter>().level);
        Assert.False(Play.Find<tutorialstarter>().itdo.activeSelf);
    }

    [Fact]
    public void AchievementsAreSetOncePerTier()
    {
        Play.ToMap();
        // Vision 6, 2e7 blocks, 500 cores and 2e15 coins reach every tier up to vision 5, 10M
        // blocks, 500 core and 1Q coins; comparing the whole list checks that each is set once and
        // in this order.
        Play.Find<Stats>().stat[7] = 6;
        Play.Find<MilestoneManager>().blocksbroken = 2e7f;
        Play.Find<ResourceManager>().corestotal = 500;
        Play.Find<ResourceManager>().coins = 2e15f;
        Play.Frames(3);
        Assert.Equal(new[] { "vision", "vision 2", "vision 3", "vision 4", "vision 5", "1000 blocks", "100K blocks", "1M blocks", "10M blocks",
            "1 core", "10 core", "50 core", "500 core", "1M coins", "1B coins", "1T coins", "1Q coins" }, Steamworks.SteamUserStats.Unlocked);
        // Each achievement also leaves a flag in the prefs named after it.
        Assert.Equal(1, PlayerPrefs.GetInt("1Q coinsachievment"));
        Play.Do("button buy TravelUI.BuyOrTravel", "frames 80");
        // Showing the credits panel in the run unlocks the last achievement.
        Obj("creditspanel").SetActive(true);
        Play.Frames(1);
        Assert.Equal("beat the game", Steamworks.SteamUserStats.Unlocked.Last());
    }

    [Fact]
    public void TabsSwapPanelsF2HidesTheHudRecenterAndRunZoom()
    {
        Play.ToMap();
        // Opening one tab closes the other.
        Play.Do("button masterytab ButtonDo.On");
        Assert.True(Obj("mastery").activeSelf);
        Play.Do("button craftingtab ButtonDo.On");
        Assert.False(Obj("mastery").activeSelf);
        Assert.True(Obj("crafting").activeSelf);
        // Recenter puts the camera back at (0, 0, -10) after the drag.
        Play.Do("mouse 500 500", "hold Mouse0", "frames 1", "mouse 700 500", "frames 2", "release Mouse0", "button Main Camera recenter.Recenter");
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
        // F2 in the run hides the HUD, and a second press shows it again.
        Play.Do("click Terra", "frames 3", "button buy TravelUI.BuyOrTravel", "frames 80", "press F2", "frames 1");
        Assert.False(Obj("hud").activeSelf);
        Play.Do("press F2", "frames 1");
        Assert.True(Obj("hud").activeSelf);
        // In the run, zoom moves the camera along z: one step out over 100 frames ends at -11.
        Play.Do("scroll -1", "frames 100");
        Assert.Equal(-11, Camera.main.transform.position.z, 1);
    }

    /// <summary>
    /// Vision 1 shows Cinder with its question mark but closed and hides Glacier; 2 opens Cinder
    /// and shows Glacier; 3 opens both, while the black hole's collider stays off throughout.
    /// </summary>
    [Theory]
    [InlineData(1, false, false, false)]
    [InlineData(2, true, true, false)]
    [InlineData(3, true, true, true)]
    public void VisionLevelHidesShowsOrOpensPlanets(int vision, bool cinderOpen, bool glacierSeen, bool glacierOpen)
    {
        Play.ToMap();
        Play.Find<Stats>().stat[7] = vision;
        Play.Frames(2);
        PlanetInfo cinder = Obj("Cinder").GetComponent<PlanetInfo>(), glacier = Obj("Glacier").GetComponent<PlanetInfo>();
        Assert.Equal(cinderOpen, cinder.selectable);
        Assert.True(cinder.GetComponent<SpriteRenderer>().enabled && cinder.questionarl.activeSelf);
        Assert.Equal(glacierOpen, glacier.selectable);
        Assert.Equal(glacierSeen, glacier.GetComponent<SpriteRenderer>().enabled && glacier.questionarl.activeSelf);
        // Glacier's collider is on only when Glacier can be selected.
        Assert.Equal(glacierOpen, glacier.GetComponent<BoxCollider>().enabled);
        Assert.False(Obj("Blackhole").GetComponent<BoxCollider>().enabled);
        Play.Do("click Cinder", "frames 3");
        // The info panel opens on Cinder only when Cinder is selectable.
        Assert.Equal(cinderOpen, Obj("info").activeSelf);
    }

    [Fact]
    public void BoughtPlanetStaysOpenAndClicksOverThePanelAreIgnored()
    {
        Play.Start();
        // A stored purchase makes Rubble's button read travel and removes its question mark, while
        // Cinder keeps its own.
        PlayerPrefs.SetFloat("Rubblebought", 1);
        Play.Do("frames 2", "button play ButtonDo.Click", "frames 2", "click Rubble", "frames 3");
        Assert.Equal("travel", Obj("buy").transform.GetChild(0).GetComponent<TMP_Text>().text);
        Assert.False(Obj("Rubble").GetComponent<PlanetInfo>().questionarl.activeSelf);
        Assert.True(Obj("Cinder").GetComponent<PlanetInfo>().questionarl.activeSelf);
        Transform terra = Obj("Terra").transform;
        Play.Find<SolarSystemGizmo>().selected = null;
        // With the camera 27 units to Terra's left, Terra lies under the open info panel, so the
        // click must not select it and the panel keeps Rubble.
        Camera.main.transform.position = new Vector3(terra.position.x - 27, terra.position.y, -10);
        Play.Do("click Terra", "frames 3");
        Assert.Equal("Rubble[1]", Text("name"));
    }

    [Fact]
    public void ChallengeScoreIsKeptAtItsBestAndOnlyForChosenChallenges()
    {
        Play.Start();
        // The stored best of 5 for challenge 0 greys its name before the run, and prestige is 2.
        PlayerPrefs.SetFloat("Terraprestige", 2);
        PlayerPrefs.SetFloat("Challengeblockhealth0Terra", 5);
        Play.Do("frames 2", "button play ButtonDo.Click", "frames 2", "click Terra", "frames 3", "toggle challenge1 on", "toggle challenge2 on", "frames 1");
        Assert.Equal(new Color32(150, 150, 150, 150), (Color32)Obj("Terra").GetComponent<Challenges>().nameT[0].color);
        Play.Do("button buy TravelUI.BuyOrTravel", "frames 80");
        Play.Find<Generation>().core.health = -5;
        Play.Frames(3);
        // The run scores 2: challenge 0 keeps its better 5, challenge 1 gets 2, and challenge 2,
        // not chosen, gets no key; the key joins Challenge, the challenge's name, its index and
        // the planet.
        Assert.Equal(5, PlayerPrefs.GetFloat("Challengeblockhealth0Terra"));
        Assert.Equal(2, PlayerPrefs.GetFloat("Challengefrozen1Terra"));
        Assert.False(PlayerPrefs.HasKey("Challengefueltake2Terra"));
    }

    [Fact]
    public void StoredSettingsWaitForTheIntroFlagAndNewGameKeepsThem()
    {
        // Without INTROISDONE the intro shows default settings (120 fps, music 0.2, particles on),
        // not the stored 45 and 0.9.
        Engine.Reset();
        PlayerPrefs.SetFloat("FRAMERATE", 45);
        PlayerPrefs.SetFloat("MUSICVOLUMEE", 0.9f);
        PlayerPrefs.SetFloat("Rubblebought", 1);
        Scenes.Register();
        Engine.LoadScene("Intro");
        SettingsManager s = Play.Find<SettingsManager>();
        Assert.Equal(120, s.framerate);
        Assert.Equal(0.2f, s.MUSICS.value);
        Assert.True(s.particalsT.isOn);
        // The music slider set in the intro outlives New game, which clears Rubble's purchase, and
        // the frame rate stays 120.
        Play.Do("slider musicend 0.7", "frames 1", "button new game ButtonDo.Click", "frames 2");
        Assert.Equal(0, PlayerPrefs.GetFloat("Rubblebought"));
        Play.Do("frames 2");
        Assert.False(Obj("Rubble").GetComponent<PlanetInfo>().bought);
        s = Play.Find<SettingsManager>();
        Assert.Equal(0.7f, s.MUSICS.value);
        Assert.Equal(120, Application.targetFrameRate);
        Play.Do("press Escape", "frames 1");
        // Escape on the map opens the menu.
        Assert.True(s.menu.activeSelf);
    }

    [Fact]
    public void TutorialStepWaitsForItsGoalThenASecond()
    {
        Play.ToMap();
        tutorialstarter tut = Play.Find<tutorialstarter>();
        // On the map the first step stays at 0 with the panel showing.
        Play.Frames(100);
        Assert.Equal(0, tut.level);
        Assert.True(tut.itdo.activeSelf);
        Play.Do("click Terra", "frames 3", "button buy TravelUI.BuyOrTravel", "frames 80");
        Assert.Equal("SampleScene", Scene());
        // In the run the step waits: it is still 0 after 40 frames and 1 by 55, showing the next
        // goal's text.
        Play.Frames(40);
        Assert.Equal(0, tut.level);
        Play.Frames(15);
        Assert.Equal(1, tut.level);
        Assert.Equal("collect 30 stone", tut.tutorialT.text);
    }
}
