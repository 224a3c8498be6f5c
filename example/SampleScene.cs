// Host: builds SampleScene, the planet run: generator, player template, camera, HUD, menus, settings and credits.
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// Builds the planet run entirely in code: the settings object, camera and event system come first,
/// then a root object whose children hold the generator, spawn points, sounds, HUD and end screens.
/// The Generation component and the player's Drill and Movement components are wired to prefabs
/// from SamplePrefabs and to HUD widgets made by the Bar, Text and Button helpers. Ui.Fill then
/// gives placeholders to any Drill fields still null or empty, and those are moved onto the HUD.
/// Explicit wiring must come before that Fill pass, or Fill would claim those fields first.
/// </summary>
public static class SampleScene
{
    public static void Build()
    {
        // The intro object gets the same third argument that Bar and Text call active, here false;
        // the returned SettingsManager is kept for Movement and for the Settings helper near the
        // end.
        SettingsManager settings = IntroScene.Settings(SamplePrefabs.Obj("intro", null, false), null);
        Camera camera = Managers.Cam(new Vector3(0, 40, -10), 20, new Color32(0, 0, 0, 255));
        GameObject cam = camera.gameObject;
        cam.AddComponent<CamMove>();
        SamplePrefabs.Obj("EventSystem", null).AddComponent<EventSystem>();

        GameObject maine = SamplePrefabs.Obj("maine", null);
        maine.tag = "maine";
        GameObject genG = SamplePrefabs.Obj("generator", maine.transform);
        genG.tag = "generator";
        genG.AddComponent<AudioSource>();
        Generation gen = genG.AddComponent<Generation>();
        Transform dier = SamplePrefabs.Obj("dier", genG.transform).transform;
        Transform spawnables = SamplePrefabs.Obj("spawnables", maine.transform).transform;
        Transform spawenmain = SamplePrefabs.Obj("spawenmain", maine.transform).transform;
        Transform spawen = SamplePrefabs.Obj("spawen", spawenmain).transform;
        spawen.localPosition = new Vector3(0, 90, 0);
        Transform sounds = SamplePrefabs.Obj("sounds", maine.transform).transform;
        GameObject hud = SamplePrefabs.Obj("hud", maine.transform);
        hud.tag = "turnoff";
        Transform screens = SamplePrefabs.Obj("screens", maine.transform).transform;
        GameObject death = SamplePrefabs.Obj("deathscreen", screens, false);
        GameObject pres = SamplePrefabs.Obj("prestigescreen", screens, false);

        // One particles object is shared: it seeds the explosion, the explosion seeds the grenade,
        // and the same particles become the drill's broken-block particles and the caustic gas
        // source, so changing it touches all of these.
        GameObject particles = SamplePrefabs.Particles("brokenpart");
        GameObject splosion = SamplePrefabs.Explosion(particles);
        GameObject grenade = SamplePrefabs.Grenade(splosion);

        gen.block = SamplePrefabs.Block();
        gen.coreGG = SamplePrefabs.Core();
        gen.enemies = new GameObject[] { SamplePrefabs.Enemy() };
        gen.meteorsG = new GameObject[] { SamplePrefabs.Meteor() };
        gen.puttogeth = SamplePrefabs.Holder();
        gen.statspam = SamplePrefabs.Sparkle();
        gen.music = genG.GetComponent<AudioSource>();
        // The same dier transform serves as both dier and corepar, and is also handed to the
        // SettingsManager.
        gen.dier = dier;
        gen.corepar = dier;
        gen.spawnables = spawnables;
        gen.spawen = spawen;
        gen.spawenmain = spawenmain;
        gen.nameT = SamplePrefabs.Obj("planetname", maine.transform).AddComponent<TextMeshPro>();
        gen.waveT = SamplePrefabs.Obj("wave", hud.transform, false).AddComponent<TextMeshProUGUI>();
        gen.pp = SamplePrefabs.Obj("postprocess", maine.transform).AddComponent<PostProcessVolume>();
        gen.pp.profile = new PostProcessProfile();
        gen.prestigemenu = pres;
        gen.pressyy = SamplePrefabs.Sound("prestigesound", sounds);
        gen.check = SamplePrefabs.Sound("checksound", sounds);

        // The player starts inactive and is handed to the generator as gen.plaer only after all of
        // its wiring, the Fill pass included, is done.
        GameObject pl = SamplePrefabs.Obj("plaer", maine.transform, false);
        Rigidbody rb = pl.AddComponent<Rigidbody>();
        rb.drag = 1.5f;
        pl.AddComponent<SphereCollider>().radius = 0.5f;
        pl.AddComponent<LineRenderer>();
        Drill d = pl.AddComponent<Drill>();
        Movement m = pl.AddComponent<Movement>();
        d.anchor = SamplePrefabs.Obj("anchor", pl.transform).transform;
        d.rotat = SamplePrefabs.Obj("tip", pl.transform).transform;
        d.rotat.localPosition = new Vector3(0.5f, 0, 0);
        GameObject body = SamplePrefabs.Art("drillsprite", pl.transform);
        d.drillsprite = body.GetComponent<SpriteRenderer>();
        d.drillS = d.drillsprite;
        d.energyspin = SamplePrefabs.Obj("energyspin", body.transform).transform;
        d.energyspin.gameObject.AddComponent<enerballrot>().drillpos = pl.transform;
        d.lightningCircle = SamplePrefabs.Art("lightningcircle", pl.transform, false);
        d.diepart = SamplePrefabs.Obj("diepart", pl.transform, false);
        d.diepart.AddComponent<ParticleSystem>();
        m.anchor = d.anchor;
        // Movement's rotat points at the generator's transform, not at the tip transform that
        // Drill uses as its rotat.
        m.rotat = genG.transform;
        m.rb = rb;
        m.ram = camera;
        m.setty = settings;

        // Layer mask with a single bit for the block layer; for example a BlockLayer of 8 gives 1
        // << 8 = 256.
        d.lay = 1 << SamplePrefabs.BlockLayer;
        d.hitpart = SamplePrefabs.Particles("hitpart");
        d.brokenpart = particles;
        d.splosion = splosion;
        d.grenade = grenade;
        d.damageShow = SamplePrefabs.Popup("damagetext");
        d.criticalshwo = SamplePrefabs.Popup("criticaltext");
        d.criticalshwocoin = SamplePrefabs.Popup("criticalcoin");
        d.drone = SamplePrefabs.Drone(grenade);
        d.misslese = SamplePrefabs.Missile(splosion);
        d.orbitalG = SamplePrefabs.Orbital(splosion);
        d.microdrill = SamplePrefabs.MicroDrill(splosion);
        d.causticgas = SamplePrefabs.Gas(particles);
        d.energyball = SamplePrefabs.EnergyBall();
        d.petfle = SamplePrefabs.Pet();
        d.littyinthecitymyguy = new Material("lightning");
        d.littyinthecitymyguy2 = new Material("drilllaser");
        d.cam = cam.transform;
        d.spawnables = spawnables;
        d.deathScreen = death;
        d.presScreen = pres;
        d.breake = new AudioSource[] { SamplePrefabs.Sound("hit1", sounds), SamplePrefabs.Sound("hit2", sounds) };
        d.destroye = new AudioSource[] { SamplePrefabs.Sound("break1", sounds), SamplePrefabs.Sound("break2", sounds) };

        Transform h = hud.transform;
        // Fuel and its trailing bar share a maximum of 100, while block health, protection and
        // electricity run from 0 to 1 and frost goes up to 500.
        d.fuelS = Bar("fuel", h, 100, true);
        d.healthdel = Bar("fueltrail", h, 100, true);
        d.fuelT = Text("fueltext", h, true);
        d.healthS = Bar("blockhealth", h, 1, true);
        d.minedT = Text("mined", h, true);
        d.hitcountT = Text("hitcount", h, true);
        d.timelimitT = Text("timelimit", h, true);
        d.ProtectionS = Bar("protection", h, 1, false);
        d.ElectricityS = Bar("electricity", h, 1, false);
        Transform el = d.ElectricityS.transform;
        // These four texts are children of the electricity bar, which starts inactive, rather than
        // direct children of the HUD.
        d.electricityT = Text("electricitytext", el, true);
        d.electricitydamT = Text("electricitydamage", el, true);
        d.electricitydropT = Text("electricitydrop", el, true);
        d.elechullT = Text("electricityhull", el, true);
        d.grenadeUI = SamplePrefabs.Obj("grenades", h, false);
        d.grenadeT = Text("grenadecount", d.grenadeUI.transform, true);
        d.currentbeaconsT = Text("beaconcount", SamplePrefabs.Obj("beacons", h, false).transform, true);
        d.FrostG = Bar("frost", h, 500, false);
        d.frostdo = SamplePrefabs.Obj("frostoverlay", h).AddComponent<Image>();
        d.snow = SamplePrefabs.Obj("snow", h, false);
        d.depthG = SamplePrefabs.Obj("depth", h, false);
        d.depthmeterT = Text("depthmeter", d.depthG.transform, true);
        d.depthdamageT = Text("depthdamage", d.depthG.transform, true);
        d.depthfuelT = Text("depthfuel", d.depthG.transform, true);
        d.coreG = SamplePrefabs.Obj("corebonus", h, false);
        d.coredamT = Text("coredamage", d.coreG.transform, true);
        d.corefuelT = Text("corefuel", d.coreG.transform, true);
        d.coresiphonT = Text("coresiphon", d.coreG.transform, true);
        d.petsUIspawn = SamplePrefabs.Obj("petsui", h).transform;
        // One small pet card per entry in the PetManager's pets array; Fill returns the same
        // PetUISmall, so ver is set on it to the card's index, e.g. 0, 1 and 2 for three pets.
        for (int i = 0; i < Object.FindObjectOfType<PetManager>().pets.Length; i++)
        {
            Ui.Fill(SamplePrefabs.Obj("pet" + i, d.petsUIspawn).AddComponent<PetUISmall>()).ver = i;
        }

        Text("youdied", death.transform, true).text = "OUT OF FUEL";
        Transform list = SamplePrefabs.Obj("collected", death.transform).transform;
        list.gameObject.AddComponent<recenter>();
        // The collection UI gets a row template and the collected list as the rows' parent, and is
        // linked both ways with the Drill through dirl and coll2.
        CollectionUI1 coll = SamplePrefabs.Obj("collection", death.transform).AddComponent<CollectionUI1>();
        coll.shwoen = SamplePrefabs.Row();
        coll.paren = list;
        coll.dirl = d;
        d.coll2 = coll;
        // The back button names the SolarSystem scene, one of the builders registered by name in
        // Scenes, and sets trans to true.
        Button("back", death.transform, "SolarSystem");
        Text("coredestroyed", pres.transform, true).text = "CORE DESTROYED";

        // Fill parents each placeholder under the player, so the child count is taken first and
        // every child past it is then moved to the HUD. Each SetParent takes the child at index n
        // away, so the next new child slides into index n: with 6 children before and 3 added,
        // index 6 is moved three times.
        int n = pl.transform.childCount;
        Ui.Fill(d);
        while (pl.transform.childCount > n)
        {
            pl.transform.GetChild(n).SetParent(h);
        }
        gen.plaer = pl;

        // The buddy starts at (3, 45, 0), close to the camera's (0, 40); its sphere collider is a
        // trigger, so it reports overlaps without pushing other bodies.
        GameObject bud = SamplePrefabs.Art("buddy", maine.transform);
        bud.transform.position = new Vector3(3, 45, 0);
        buddy b = bud.AddComponent<buddy>();
        b.rb = bud.AddComponent<Rigidbody>();
        b.rb.drag = 1;
        SphereCollider bc = bud.AddComponent<SphereCollider>();
        bc.radius = 0.5f;
        bc.isTrigger = true;
        b.anchor = SamplePrefabs.Obj("anchor", bud.transform).transform;
        b.anim = new GameObject[] { SamplePrefabs.Art("idle", bud.transform), SamplePrefabs.Art("munch", bud.transform, false) };

        // Called only once the root and dier exist, since it stores both on the SettingsManager.
        Settings(settings, maine, dier);
        disssabkle f2 = SamplePrefabs.Obj("uitoggle", null).AddComponent<disssabkle>();
        f2.UI = new GameObject[] { hud };

        // Credits sit under their own tagged root outside maine; the panel and the credit roll
        // start inactive while end does not.
        GameObject creddies = SamplePrefabs.Obj("creddies", null);
        creddies.tag = "creddies";
        GameObject panel = SamplePrefabs.Obj("creditspanel", creddies.transform, false);
        credits cr = panel.AddComponent<credits>();
        cr.end = SamplePrefabs.Obj("end", panel.transform);
        cr.creditsG = SamplePrefabs.Obj("creditsroll", panel.transform, false);
        Text("thanks", cr.creditsG.transform, true).text = "THANKS FOR PLAYING";
        cr.musicA = SamplePrefabs.Sound("creditsmusic", panel.transform);
        cr.musicV = Bar("creditsvolume", panel.transform, 1, true);
        cr.musicV.value = 0.2f;
        cr.steamy = Object.FindObjectOfType<steamachievementmanager>();
    }

    /// <summary>
    /// Hands the run's root object and the dier transform to the SettingsManager; nothing else is
    /// set here.
    /// </summary>
    static void Settings(SettingsManager s, GameObject maine, Transform dier)
    {
        s.mainG = maine;
        s.dier = dier;
    }

    static Slider Bar(string name, Transform parent, float max, bool active)
    {
        Slider s = SamplePrefabs.Obj(name, parent, active).AddComponent<Slider>();
        s.minValue = 0;
        s.maxValue = max;
        return s;
    }

    static TextMeshProUGUI Text(string name, Transform parent, bool active)
    {
        return SamplePrefabs.Obj(name, parent, active).AddComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// Adds a ButtonDo that names its target scene and sets trans to true; here it gives the death
    /// screen its way back to the map.
    /// </summary>
    static ButtonDo Button(string name, Transform parent, string scene)
    {
        ButtonDo b = SamplePrefabs.Obj(name, parent).AddComponent<ButtonDo>();
        b.scene = scene;
        b.trans = true;
        return b;
    }
}
