// Host: builds the Intro scene: camera, settings with the end screen, menu backdrop planet, menu ship, play and new game buttons, the tutorial.
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Assembles the intro menu scene from code: an orthographic camera and an event system, a settings
/// and pause object whose end-screen controls sit under the intro root, play and new game buttons
/// that both load SolarSystem, a MenuGen backdrop set up with a three-ore palette, and a ship
/// driven by menumovement around that backdrop. Build is the entry point. It calls Settings before
/// it adds the buttons, and it reuses an existing tutorialstarter, calling Tutorial only when none
/// is found. Settings can also run with a null end transform, and then it makes its own hidden
/// holder.
/// </summary>
public static class IntroScene
{
    public static void Build()
    {
        // The camera sits at z -10 with an orthographic half-height of 30. The same dark colour is
        // reused below as the backdrop's atmosphere.
        Camera camera = Managers.Cam(new Vector3(0, 0, -10), 30, new Color32(10, 10, 30, 255));
        Managers.Go("EventSystem").AddComponent<EventSystem>();

        GameObject introG = Managers.Go("intro");
        Transform end = Managers.Go("endscreen", introG.transform).transform;
        // Settings adds its end-screen sliders, dropdown and style objects to end first, so they
        // come before play and new game among end's children.
        Settings(introG, end);
        ButtonDo play = Managers.Add<ButtonDo>("play", end);
        play.scene = "SolarSystem";
        Managers.Text<TextMeshProUGUI>("label", play.transform, "play");
        // Both buttons load SolarSystem, and only this one sets save. That flag is the only
        // difference between new game and play here.
        ButtonDo fresh = Managers.Add<ButtonDo>("new game", end);
        fresh.scene = "SolarSystem";
        fresh.save = true;
        Managers.Text<TextMeshProUGUI>("label", fresh.transform, "new game");

        // MenuGen sits at the scene root. The block prototype below is tagged block, gets a 0.5
        // radius collider, and is passed to Engine.Prefab, whose result is stored as planet.block.
        MenuGen planet = Managers.Add<MenuGen>("MenuGen", null);
        GameObject block = Managers.Go("block", null, "block");
        block.AddComponent<SpriteRenderer>();
        block.AddComponent<SphereCollider>().radius = 0.5f;
        planet.block = Engine.Prefab(block);
        planet.size = 14;
        planet.strength = 2;
        planet.scale = 8;
        planet.amount = 40;
        planet.deepness = 2;
        planet.oremultiplier = 1;
        // changes, colore, resources and healthmultiplier are each built with three entries, in
        // the order stone, coal, copper. blocksprites holds only two sprites.
        planet.changes = new[] { 15, 9, 4 };
        planet.colore = new Color32[] { new Color32(110, 160, 90, 255), new Color32(120, 90, 60, 255), new Color32(90, 90, 100, 255) };
        planet.resources = new[] { "stone", "coal", "copper" };
        planet.blocksprites = Managers.Sprites("surface", "block");
        planet.healthmultiplier = new[] { 1f, 2f, 3f };
        planet.atmosphere = new Color32(10, 10, 30, 255);
        planet.music = planet.gameObject.AddComponent<AudioSource>();
        planet.music.clip = new AudioClip("menu theme");
        planet.ID = "menu";

        // The ship starts 24 units above the origin, inside the camera's 30-unit half-height. Its
        // trigger collider reports overlaps with blocks without pushing against them.
        GameObject ship = Managers.Go("ship");
        ship.transform.position = new Vector3(0, 24, 0);
        ship.AddComponent<SpriteRenderer>().sprite = new Sprite("ship");
        SphereCollider shell = ship.AddComponent<SphereCollider>();
        shell.radius = 0.5f;
        shell.isTrigger = true;
        menumovement move = ship.AddComponent<menumovement>();
        move.rb = ship.AddComponent<Rigidbody>();
        move.rb.drag = 1;
        // With gravity off, the body moves only when something gives it force or velocity, and
        // drag 1 bleeds that speed away.
        move.rb.useGravity = false;
        // anchor is a child of the ship at its local origin, rotat is the backdrop's transform,
        // and ram is the scene camera.
        move.anchor = Managers.Go("anchor", ship.transform).transform;
        move.rotat = planet.transform;
        move.ram = camera;
        move.speed = 1;

        // Tutorial marks its root DontDestroyOnLoad, so a tutorialstarter can survive an earlier
        // load of Intro. Reusing that one avoids stacking a new copy on each visit.
        tutorialstarter tut = Object.FindObjectOfType<tutorialstarter>();
        if (tut == null)
        {
            tut = Tutorial();
        }
        // uitoggle's UI list holds only the tutorial panel, and the IntroG added to the intro root
        // keeps a reference to uitoggle.
        disssabkle diss = Managers.Add<disssabkle>("uitoggle", null);
        diss.UI = new[] { tut.itdo };
        introG.AddComponent<IntroG>().diss = diss;
    }

    /// <summary>
    /// Creates the persistent tutorial. The root outlives scene loads, and the panel gets an
    /// Animator and two text fields. tutorialS and tutorialmainS are parallel five-entry arrays
    /// that pair a short goal with a longer hint and end on a completion entry.
    /// </summary>
    static tutorialstarter Tutorial()
    {
        GameObject root = Managers.Go("tutorial");
        Object.DontDestroyOnLoad(root);
        tutorialstarter tut = root.AddComponent<tutorialstarter>();
        tut.itdo = Managers.Go("tutorialpanel", root.transform);
        tut.anim = tut.itdo.AddComponent<Animator>();
        tut.tutorialT = Managers.Add<TextMeshProUGUI>("tutorialT", tut.itdo.transform);
        tut.tutorialmainT = Managers.Add<TextMeshProUGUI>("tutorialmainT", tut.itdo.transform);
        tut.tutorialS = new[] { "travel to a planet", "collect 30 stone", "have 30 coins", "reach damage 2", "done" };
        tut.tutorialmainS = new[] { "pick your planet on the map and press travel", "drill the surface: stone is the first ore", "sell ore in the mastery list for coins", "block milestones raise your damage", "tutorial complete" };
        steamachievementmanager steam = root.AddComponent<steamachievementmanager>();
        // This achievement manager starts disabled. If Managers.Ensure runs later, it finds this
        // tutorialstarter and points steamy at the manager Ensure builds instead.
        steam.enabled = false;
        tut.steamy = steam;
        return tut;
    }

    /// <summary>
    /// Builds the SettingsManager tree: a pause menu holding the settings and delete-save panels,
    /// buttons whose on arrays name those panels, the full control set under the settings panel,
    /// and a smaller set (sfx, music, resolution, style) under end. The pause menu and both panels
    /// end up inactive.
    /// </summary>
    public static SettingsManager Settings(GameObject introG, Transform end)
    {
        SettingsManager s = Managers.Add<SettingsManager>("settings", null);
        Transform t = s.transform;
        s.menu = Managers.Go("pausemenu", t);
        s.settingse = Managers.Go("settingspanel", s.menu.transform);
        s.deleteasva = Managers.Go("deletesave", s.menu.transform);
        Managers.Text<TextMeshProUGUI>("paused", s.menu.transform, "PAUSED");
        Managers.Add<ButtonDo>("opensettings", s.menu.transform).on = new[] { s.settingse };
        Managers.Add<ButtonDo>("opendelete", s.menu.transform).on = new[] { s.deleteasva };
        Transform p = s.settingse.transform;
        // Volume bars run 0 to 1 and start at 0.2. Frame rate runs 30 to 240 and starts at 120.
        // Camera shake runs 0 to 2 and starts at 1.
        s.SFXS = Bar("sfx", p, 0, 1, 0.2f);
        s.MUSICS = Bar("music", p, 0, 1, 0.2f);
        s.FrameRateS = Bar("framerate", p, 30, 240, 120);
        s.camshakeS = Bar("camshake", p, 0, 2, 1);
        s.framerateT = Managers.Add<TextMeshProUGUI>("fps", p);
        s.particalsT = Managers.Add<Toggle>("particles", p);
        s.vsyncT = Managers.Add<Toggle>("vsync", p);
        s.RES = Managers.Add<TMP_Dropdown>("resolution", p);
        s.RESOPTIONS = Styles("style", p);
        // With no end screen given, the end-screen controls still get a parent: an inactive
        // endsettings child. Because that parent is inactive, those controls start hidden too.
        if (end == null)
        {
            end = Managers.Go("endsettings", t).transform;
            end.gameObject.SetActive(false);
        }
        s.SFXE = Bar("sfxend", end, 0, 1, 0.2f);
        s.MUSICE = Bar("musicend", end, 0, 1, 0.2f);
        s.RESE = Managers.Add<TMP_Dropdown>("resolutionend", end);
        s.RESOPTIONSE = Styles("styleend", end);
        s.introG = introG;
        // All three resolutions are 16:9. keybinds stores KeyCode values as ints, and keybindsS
        // holds matching labels in the same order, ten each.
        s.resoptions = new[] { new Vector2(1920, 1080), new Vector2(1600, 900), new Vector2(1280, 720) };
        s.keybinds = new[] { (int)KeyCode.A, (int)KeyCode.W, (int)KeyCode.D, (int)KeyCode.S, (int)KeyCode.Q, (int)KeyCode.Space, (int)KeyCode.E, (int)KeyCode.R, (int)KeyCode.T, (int)KeyCode.Escape };
        s.keybindsS = new[] { "A", "W", "D", "S", "Q", "Space", "E", "R", "T", "Escape" };
        Ui.Fill(s);
        s.menu.SetActive(false);
        s.settingse.SetActive(false);
        s.deleteasva.SetActive(false);
        return s;
    }

    /// <summary>
    /// Makes one object per window style, named by appending fullscreen, windowed or borderless to
    /// name (for example stylefullscreen). Each gets a box child whose check child starts inactive.
    /// The array keeps that order.
    /// </summary>
    static GameObject[] Styles(string name, Transform parent)
    {
        string[] kinds = { "fullscreen", "windowed", "borderless" };
        GameObject[] r = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            r[i] = Managers.Go(name + kinds[i], parent);
            Managers.Go("check", Managers.Go("box", r[i].transform).transform).SetActive(false);
        }
        return r;
    }

    /// <summary>
    /// min and max are set before value because a Slider clamps value to its current range. Setting
    /// 120 on a fresh 0..1 slider first would leave the frame-rate bar at 1.
    /// </summary>
    static Slider Bar(string name, Transform parent, float min, float max, float value)
    {
        Slider s = Managers.Add<Slider>(name, parent);
        s.minValue = min;
        s.maxValue = max;
        s.value = value;
        return s;
    }
}
