// Host: builds the SolarSystem scene: map camera, planets with their data, the planet panel with challenges, the shop panels and settings.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the map scene in code: a zoomable camera with a gizmo, the sun, one planet info panel
/// with three challenge toggles, then one orbiting planet per planets entry and five shop panels
/// switched by tab buttons. Planet data live in Spec records and challenge rules in Rule records;
/// each planet's challenge ids are looked up in rules to fill its Challenges component. Every
/// planet receives the same Panel widgets and the same toggles, so they all write into one set of
/// UI objects. Home copies the first planet's data into a generator for a run on the home planet.
/// </summary>
public static class SolarSystemScene
{
    /// <summary>
    /// Per-planet data: changes, real, colors and health hold one entry per layer, three in each
    /// table entry, and real holds indices into Managers.Ores.
    /// </summary>
    class Spec
    {
        public string id, desc;
        public int size, amount, deepness;
        public float strength, scale, ore, fuel, level, sell, radius, angle, speed, spin;
        public int[] changes, real;
        public string[] challenges;
        public Color32[] colors;
        public float[] health;
        public Color32 sky;
        public bool bought, frost, radiation, enemies, meteors, wave, cave, blackhole;
    }

    /// <summary>
    /// A challenge rule: id is what Spec.challenges lists, name and desc are shown, multiplier
    /// holds the rule's number (300 for the hit limit, 60 for the time limit) and boost names the
    /// reward.
    /// </summary>
    class Rule
    {
        public string id, name, desc, boost;
        public float multiplier;
    }

    /// <summary>
    /// The info panel's widgets, built once in Build and handed to every planet by Planet.
    /// </summary>
    class Panel
    {
        public GameObject set;
        public TextMeshProUGUI nameT, desT, sizeT, deformationT, buyortravT, fuelcostT, boost;
        public TextMeshProUGUI[] numberT, resourceT;
        public Image[] layercolors;
        public Image planetI;
        public TravelUI trav;
    }

    /// <summary>
    /// Ids must be unique: Build takes the first rule whose id matches, and an id that a planet
    /// lists but this table lacks makes First throw InvalidOperationException.
    /// </summary>
    static readonly Rule[] rules =
    {
        new Rule { id = "blockhealth", name = "tough blocks", desc = "blocks have 3x health", multiplier = 3, boost = "block drops" },
        new Rule { id = "frozen", name = "frozen", desc = "the drill freezes over", multiplier = 1, boost = "drill damage" },
        new Rule { id = "fueltake", name = "fuel leak", desc = "fuel drains twice as fast", multiplier = 1, boost = "drill fuel" },
        new Rule { id = "fueldivision", name = "small tank", desc = "the fuel tank holds half as much", multiplier = 1, boost = "drill fuel" },
        new Rule { id = "hitcount", name = "few hits", desc = "the run ends after 300 hits", multiplier = 300, boost = "drill damage" },
        new Rule { id = "timelimit", name = "against the clock", desc = "the run ends after 60 seconds", multiplier = 60, boost = "block drops" },
        new Rule { id = "fueldamagepercent", name = "brittle tank", desc = "every hit costs 5% of the fuel", multiplier = 5, boost = "drill fuel" },
    };

    /// <summary>
    /// Kept apart from the array so Home can read it; it is the only spec with bought true, level 0
    /// and sell 0.
    /// </summary>
    static readonly Spec terra = new Spec { id = "Terra", desc = "home: soft rock, coal and copper", size = 20, amount = 60, deepness = 3, strength = 3, scale = 10, ore = 0.1f, fuel = 1, level = 0, sell = 0, radius = 7, angle = 0, speed = 60, changes = new[] { 21, 14, 7 }, real = new[] { 0, 1, 2 }, colors = new Color32[] { new Color32(90, 160, 80, 255), new Color32(120, 90, 60, 255), new Color32(170, 100, 60, 255) }, health = new[] { 1f, 2f, 4f }, sky = new Color32(20, 30, 60, 255), bought = true, challenges = new[] { "blockhealth", "frozen", "fueltake" } };
    /// <summary>
    /// Array order is the build order; radius and angle fix each starting position, e.g. Rubble at
    /// radius 11 and angle 90 starts at (0, 11, 0).
    /// </summary>
    static readonly Spec[] planets =
    {
        terra,
        new Spec { id = "Rubble", desc = "iron, tin and quartz under falling rocks", size = 24, amount = 70, deepness = 3, strength = 5, scale = 8, ore = 0.15f, fuel = 1.5f, level = 1, sell = 100, radius = 11, angle = 90, speed = 40, changes = new[] { 25, 16, 8 }, real = new[] { 3, 4, 7 }, colors = new Color32[] { new Color32(140, 130, 120, 255), new Color32(160, 160, 170, 255), new Color32(220, 220, 240, 255) }, health = new[] { 3f, 5f, 8f }, sky = new Color32(40, 30, 30, 255), meteors = true, challenges = new[] { "hitcount", "timelimit", "fueldivision" } },
        new Spec { id = "Cinder", desc = "magma, gold and rubies; radiation and raiders", size = 26, amount = 70, deepness = 3, strength = 4, scale = 12, ore = 0.2f, fuel = 2, level = 2, sell = 2000, radius = 15, angle = 180, speed = 30, changes = new[] { 27, 18, 9 }, real = new[] { 18, 6, 8 }, colors = new Color32[] { new Color32(200, 80, 30, 255), new Color32(230, 190, 40, 255), new Color32(200, 30, 60, 255) }, health = new[] { 8f, 12f, 18f }, sky = new Color32(60, 20, 10, 255), radiation = true, enemies = true, wave = true, challenges = new[] { "fueldamagepercent", "frozen", "blockhealth" } },
        new Spec { id = "Glacier", desc = "ice caves full of sapphires and gems", size = 28, amount = 80, deepness = 4, strength = 6, scale = 9, ore = 0.25f, fuel = 3, level = 3, sell = 10000, radius = 19, angle = 270, speed = 20, changes = new[] { 29, 19, 10 }, real = new[] { 16, 9, 17 }, colors = new Color32[] { new Color32(200, 230, 255, 255), new Color32(60, 90, 220, 255), new Color32(120, 255, 200, 255) }, health = new[] { 15f, 25f, 40f }, sky = new Color32(10, 30, 50, 255), frost = true, cave = true, challenges = new[] { "fueldivision", "hitcount", "fueldamagepercent" } },
        new Spec { id = "Blackhole", desc = "the end of the map", size = 30, amount = 90, deepness = 4, strength = 2, scale = 6, ore = 0.4f, fuel = 5, level = 5, sell = 1000000, radius = 25, angle = 45, speed = 10, spin = 0.5f, changes = new[] { 31, 20, 10 }, real = new[] { 19, 15, 12 }, colors = new Color32[] { new Color32(40, 0, 60, 255), new Color32(80, 0, 120, 255), new Color32(230, 230, 255, 255) }, health = new[] { 50f, 80f, 120f }, sky = new Color32(0, 0, 0, 255), blackhole = true, challenges = new[] { "timelimit", "fueltake", "blockhealth" } },
    };

    /// <summary>
    /// Sets up a generator for a run on Terra: every field comes from terra, with prestige fixed at
    /// 1 and bought set to true.
    /// </summary>
    public static void Home(PlanetGeneratorManager gen)
    {
        Spec s = terra;
        gen.ID = s.id;
        gen.size = s.size;
        gen.strength = s.strength;
        gen.scale = s.scale;
        gen.amount = s.amount;
        gen.deepness = s.deepness;
        gen.oremultiplier = s.ore;
        gen.fuelpersecond = s.fuel;
        gen.prestige = 1;
        gen.bought = true;
        // ToArray copies each array, so edits made through the generator leave the static terra
        // spec untouched.
        gen.changes = s.changes.ToArray();
        gen.colore = s.colors.ToArray();
        // Ore indices become ore entries: terra's real of {0, 1, 2} takes Managers.Ores[0], [1]
        // and [2], while resourcesreal keeps the indices themselves.
        gen.resources = s.real.Select(i => Managers.Ores[i]).ToArray();
        gen.resourcesreal = s.real.ToArray();
        gen.blocksprites = Managers.Sprites("surface", "block");
        gen.broken1 = new Sprite("crack1");
        gen.broken2 = new Sprite("crack2");
        gen.healthmultiplier = s.health.ToArray();
        gen.atmosphere = s.sky;
    }

    public static void Build()
    {
        Managers.Ensure();
        Camera camera = Managers.Cam(new Vector3(0, 0, -10), 20, new Color32(5, 5, 15, 255));
        GameObject cam = camera.gameObject;
        cam.AddComponent<SolarSystemCamController>().zoomspeed = 10;
        cam.AddComponent<recenter>();
        // The gizmo is a child of the camera and is later given to every Challenges component as
        // control.
        SolarSystemGizmo gizmo = Managers.Add<SolarSystemGizmo>("gizmo", cam.transform, "planetgengiz");
        gizmo.cam = cam.transform;
        GameObject events = Managers.Go("EventSystem");
        events.AddComponent<EventSystem>();
        // The hover listener shares the event system's object and is given to every planet as
        // uiListener.
        MyUIHoverListener hover = events.AddComponent<MyUIHoverListener>();
        // As in the run scene, an inactive intro object goes to IntroScene.Settings; the returned
        // SettingsManager is not kept here.
        GameObject introG = Managers.Go("intro");
        introG.SetActive(false);
        IntroScene.Settings(introG, null);
        GameObject sun = Managers.Go("sun");
        sun.AddComponent<SpriteRenderer>().sprite = new Sprite("sun");
        sun.transform.localScale = new Vector3(4, 4, 1);

        Transform ui = Managers.Go("ui").transform;
        GameObject info = Managers.Go("info", ui);
        // Places the info panel at anchored position (1700, 540) with a size of 440 by 1080.
        Area(info, 1700, 540, 440, 1080);
        Panel panel = new Panel();
        panel.set = info;
        panel.nameT = Managers.Add<TextMeshProUGUI>("name", info.transform);
        panel.desT = Managers.Add<TextMeshProUGUI>("description", info.transform);
        panel.sizeT = Managers.Add<TextMeshProUGUI>("size", info.transform);
        panel.deformationT = Managers.Add<TextMeshProUGUI>("roughness", info.transform);
        panel.fuelcostT = Managers.Add<TextMeshProUGUI>("fuelcost", info.transform);
        panel.planetI = Managers.Add<Image>("planetimage", info.transform);
        panel.layercolors = new[] { Managers.Add<Image>("layer1", info.transform), Managers.Add<Image>("layer2", info.transform), Managers.Add<Image>("layer3", info.transform) };
        // Select keeps the order, so numberT[i] and resourceT[i] are children of layercolors[i]
        // and describe the same layer.
        panel.numberT = panel.layercolors.Select(l => Managers.Add<TextMeshProUGUI>("depth", l.transform)).ToArray();
        panel.resourceT = panel.layercolors.Select(l => Managers.Add<TextMeshProUGUI>("ore", l.transform)).ToArray();
        panel.boost = Managers.Add<TextMeshProUGUI>("boost", info.transform);
        panel.trav = Managers.Add<TravelUI>("buy", info.transform);
        panel.buyortravT = Managers.Add<TextMeshProUGUI>("label", panel.trav.transform);
        GameObject chal = Managers.Go("challenges", info.transform);
        // Three toggles and three of each text, one per challenge slot, matching the three
        // challenge ids that every planet spec lists.
        Toggle[] toggles = new Toggle[3];
        TextMeshProUGUI[] names = new TextMeshProUGUI[3], texts = new TextMeshProUGUI[3], boosts = new TextMeshProUGUI[3];
        for (int i = 0; i < 3; i++)
        {
            toggles[i] = Managers.Add<Toggle>("challenge" + (i + 1), chal.transform);
            names[i] = Managers.Add<TextMeshProUGUI>("title", toggles[i].transform);
            texts[i] = Managers.Add<TextMeshProUGUI>("rule", toggles[i].transform);
            boosts[i] = Managers.Add<TextMeshProUGUI>("reward", toggles[i].transform);
        }
        // Both are hidden only after all of their children exist.
        chal.SetActive(false);
        info.SetActive(false);

        // One enemy prefab is made once and shared by every planet whose enemies flag is set.
        GameObject enemy = SamplePrefabs.Enemy();
        foreach (Spec s in planets)
        {
            PlanetInfo p = Planet(s, panel, sun.transform, enemy);
            p.challengeshow = chal;
            p.challeg1 = toggles[0];
            p.challeg2 = toggles[1];
            p.challeg3 = toggles[2];
            p.uiListener = hover;
            // Maps this planet's ids to rules in listed order; for Terra, blockhealth, frozen and
            // fueltake give the tough blocks, frozen and fuel leak rules as slots 0 to 2.
            Rule[] r = s.challenges.Select(id => rules.First(x => x.id == id)).ToArray();
            Challenges c = p.gameObject.AddComponent<Challenges>();
            c.challengenames = r.Select(x => x.name).ToArray();
            c.challengedescription = r.Select(x => x.desc).ToArray();
            c.ID = s.challenges.ToArray();
            c.multiplier = r.Select(x => x.multiplier).ToArray();
            c.boostID = r.Select(x => x.boost).ToArray();
            // Each slot's reward is fixed at 0.5, progress starts at zero and no challenge starts
            // selected.
            c.multiplierboost = new[] { 0.5f, 0.5f, 0.5f };
            c.completed = new float[3];
            c.selected = new bool[3];
            // Every planet's Challenges gets these same toggle and text arrays, so they belong to
            // the panel rather than to one planet.
            c.sele = toggles;
            c.nameT = names;
            c.challengeT = texts;
            c.boostT = boosts;
            c.control = gizmo;
            c.show = chal;
            p.thischal = c;
        }

        Shops(ui);
    }

    /// <summary>
    /// Creates one planet object, places it, makes it orbit the sun and copies its spec into a
    /// PlanetInfo along with references to the shared panel widgets.
    /// </summary>
    static PlanetInfo Planet(Spec s, Panel panel, Transform sun, GameObject enemy)
    {
        GameObject g = Managers.Go(s.id);
        // Rotates (radius, 0, 0) by angle degrees about the z axis: Cinder, radius 15 and angle
        // 180, starts at (-15, 0, 0).
        g.transform.position = Quaternion.AngleAxis(s.angle, Vector3.forward) * new Vector3(s.radius, 0, 0);
        g.transform.localScale = new Vector3(2, 2, 1);
        g.AddComponent<SpriteRenderer>().sprite = new Sprite(s.id);
        g.AddComponent<BoxCollider>();
        Orbit o = g.AddComponent<Orbit>();
        o.OrbitSpeed = s.speed;
        o.rotateSpeed = 1;
        o.orbitG = sun;
        PlanetInfo p = g.AddComponent<PlanetInfo>();
        o.plan = p;
        p.name = s.id;
        p.ID = s.id;
        p.description = s.desc;
        p.size = s.size;
        p.strength = s.strength;
        p.scale = s.scale;
        p.amount = s.amount;
        p.deepness = s.deepness;
        p.oremultiplier = s.ore;
        p.fuelpersecond = s.fuel;
        p.prestige = 1;
        p.level = s.level;
        p.sell = s.sell;
        p.bought = s.bought;
        p.frost = s.frost;
        p.radiation = s.radiation;
        p.enemiesB = s.enemies;
        // Planets without enemies get an empty array rather than null.
        p.enemies = s.enemies ? new[] { enemy } : new GameObject[0];
        p.meteors = s.meteors;
        p.movewave = s.wave;
        p.blackhole = s.blackhole;
        p.caveon = s.cave;
        // Cave scale and frequency are fixed at 1 and 2 for every planet, whatever its cave flag.
        p.cavescale = 1;
        p.cavefreg = 2;
        p.spinny = s.spin;
        // Unlike Home, these arrays are assigned without copying, so PlanetInfo shares them with
        // the static spec and changes made through it alter the spec too.
        p.changes = s.changes;
        p.colore = s.colors;
        p.resourcesreal = s.real;
        p.resources = s.real.Select(i => Managers.Ores[i]).ToArray();
        p.healthmultiplier = s.health;
        p.atmosphere = s.sky;
        p.blocksprites = Managers.Sprites("surface", "block");
        p.broken1 = new Sprite("crack1");
        p.broken2 = new Sprite("crack2");
        p.theme = g.AddComponent<AudioSource>();
        p.theme.clip = new AudioClip(s.id + " theme");
        p.questionarl = Managers.Go("questionmark", g.transform);
        p.questionarl.SetActive(false);
        // From here on every field points at the one shared panel.
        p.trav = panel.trav;
        p.set = panel.set;
        p.nameT = panel.nameT;
        p.desT = panel.desT;
        p.sizeT = panel.sizeT;
        p.deformationT = panel.deformationT;
        p.buyortravT = panel.buyortravT;
        p.fuelcostT = panel.fuelcostT;
        p.numberT = panel.numberT;
        p.resourceT = panel.resourceT;
        p.boost = panel.boost;
        p.layercolors = panel.layercolors;
        p.planetI = panel.planetI;
        return p;
    }

    /// <summary>
    /// Adds a RectTransform and sets its anchored position and its size from the given width and
    /// height.
    /// </summary>
    static void Area(GameObject g, float x, float y, float w, float h)
    {
        RectTransform r = g.AddComponent<RectTransform>();
        r.anchoredPosition = new Vector2(x, y);
        r.sizeDelta = new Vector2(w, h);
    }

    /// <summary>
    /// Makes an object with a T component whose empty UI fields Fill has given placeholders, and
    /// returns the object so callers can pass it to Engine.Prefab.
    /// </summary>
    static GameObject Row<T>(string name) where T : Component
    {
        GameObject g = Managers.Go(name);
        Ui.Fill(g.AddComponent<T>());
        return g;
    }

    /// <summary>
    /// A slider with maximum 100 that starts full at 100.
    /// </summary>
    static Slider Percent(string name, Transform parent)
    {
        Slider s = Managers.Add<Slider>(name, parent);
        s.maxValue = 100;
        s.value = 100;
        return s;
    }

    /// <summary>
    /// Builds the mastery, crafting, farming, pets and milestone panels under ui, mostly from row
    /// templates filled by Ui.Fill, then the tab buttons that switch between them.
    /// </summary>
    static void Shops(Transform ui)
    {
        ResourceManager res = Object.FindObjectOfType<ResourceManager>();

        MasteryUI mastery = Managers.Add<MasteryUI>("mastery", ui);
        GameObject orerow = Managers.Go("orerow");
        Ui.Fill(Managers.Add<OreMaster>("OreMaster", orerow.transform));
        // The OreMaster child is added and filled before the row is passed to Engine.Prefab.
        mastery.ore = Engine.Prefab(orerow);
        mastery.parentor = Managers.Go("list", mastery.transform).transform;
        mastery.sellS = Percent("sell", mastery.transform);
        Ui.Fill(mastery);

        CraftingUI crafting = Managers.Add<CraftingUI>("crafting", ui);
        crafting.craftG = Engine.Prefab(Row<CraftingThing>("craftrow"));
        crafting.parent = Managers.Go("list", crafting.transform).transform;
        crafting.craftperS = Percent("craftpercent", crafting.transform);
        crafting.craft = Object.FindObjectOfType<CraftingManager>();
        crafting.res = res;
        Ui.Fill(crafting);

        FarmingUI farming = Managers.Add<FarmingUI>("farming", ui);
        GameObject farmrow = Row<FarmingUISingle>("farmrow");
        // Row has already run Fill, so presG and prestigeT are set, with placeholders if they were
        // empty, before they are used here.
        FarmingUISingle single = farmrow.GetComponent<FarmingUISingle>();
        Managers.Into(single.presG.transform, single.prestigeT);
        single.presG.SetActive(false);
        farming.farmingUIPrefab = Engine.Prefab(farmrow);
        farming.spawn = Managers.Go("list", farming.transform).transform;
        farming.farm = Object.FindObjectOfType<FarmingSystem>();

        // One buff template serves both the pet card and the pet popup.
        GameObject buff = Engine.Prefab(Managers.Go("buff"));
        buff.AddComponent<TextMeshProUGUI>();
        PetUIManager pets = Managers.Add<PetUIManager>("pets", ui);
        GameObject card = Managers.Go("petcard");
        PetShowUI show = card.AddComponent<PetShowUI>();
        show.buffG = buff;
        Ui.Fill(show);
        // Labels are attached only after Fill, which gives placeholder objects to any of these
        // button fields still empty.
        Managers.Text<TextMeshProUGUI>("label", show.enbal.transform, "equipped");
        pets.PetUISmall = Engine.Prefab(card);
        pets.PetUIsmallspawn = Managers.Go("list", pets.transform).transform;
        GameObject popup = Managers.Go("petpopup", pets.transform, "petpopup");
        GameObject window = Managers.Go("petwindow", popup.transform);
        PetPopUp pop = window.AddComponent<PetPopUp>();
        pop.buffG = buff;
        Ui.Fill(pop);
        Managers.Text<TextMeshProUGUI>("label", pop.equip.transform, "equip");
        Managers.Text<TextMeshProUGUI>("label", pop.unequip.transform, "unequip");
        Managers.Text<TextMeshProUGUI>("label", pop.cantequip.transform, "no free slot");
        window.SetActive(false);

        MilestoneUIManager miles = Managers.Add<MilestoneUIManager>("milestones", ui);
        miles.Milestoneui = Engine.Prefab(Row<MilestoneUI>("milestonerow"));
        miles.skinbutton = Engine.Prefab(Row<skinmanager>("skinbutton"));
        miles.spawn = Managers.Go("blocklist", miles.transform).transform;
        miles.spawn2 = Managers.Go("skinlist", miles.transform).transform;
        miles.spawn3 = Managers.Go("corelist", miles.transform).transform;
        miles.spawn4 = Managers.Go("extralist", miles.transform).transform;
        Ui.Fill(miles);
        Managers.Text<TextMeshProUGUI>("label", miles.milliebooby.transform, "core milestones");
        miles.milliebooby.SetActive(false);

        // Order must match tabNames: tab i shows shops[i] and lists all five panels in off;
        // maptab, index 5, has no panel of its own, so its on list is empty.
        GameObject[] shops = { mastery.gameObject, crafting.gameObject, farming.gameObject, pets.gameObject, miles.gameObject };
        Transform tabs = Managers.Go("tabs", ui).transform;
        string[] tabNames = { "masterytab", "craftingtab", "farmingtab", "petstab", "milestonestab", "maptab" };
        for (int i = 0; i < tabNames.Length; i++)
        {
            ButtonDo b = Managers.Add<ButtonDo>(tabNames[i], tabs);
            b.on = i < shops.Length ? new[] { shops[i] } : new GameObject[0];
            b.off = shops;
            // Labels drop the word tab: masterytab shows mastery and maptab shows map.
            Managers.Text<TextMeshProUGUI>("label", b.transform, tabNames[i].Replace("tab", ""));
        }
        foreach (GameObject s in shops)
        {
            // All five panels get the same area, (760, 540) with a size of 1200 by 900, and start
            // hidden.
            Area(s, 760, 540, 1200, 900);
            s.SetActive(false);
        }
    }
}
