// Host: the persistent managers root (resources, stats, mastery, crafting, farming, pets, milestones, planet generator, achievements) and its game data.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the shared game tables and the object-building helpers that scene builders call. Go, Add,
/// Text, Cam and Sprites create named objects, snapped to the parent's origin when a parent is
/// given, and Into reparents finished parts under a panel. Ensure builds the persistent Managers
/// root once. If a ResourceManager exists it returns, otherwise it removes stale Managers roots and
/// creates resources, stats, mastery, crafting, farming, pets, milestones, the planet generator and
/// the achievement component, which it links to the resource, milestone and stat components.
/// Recipe, Pet and Milestones are table builders used only by Ensure.
/// </summary>
public static class Managers
{
    /// <summary>
    /// Ores and prices pair by position, 29 entries each: prices[i] is the price of Ores[i], so
    /// stone costs 1 and meteorite 40.
    /// </summary>
    public static readonly string[] Ores = { "stone", "coal", "copper", "iron", "tin", "silver", "gold", "quartz", "ruby", "sapphire", "emerald", "obsidian", "platinum", "cobalt", "titanium", "uranium", "ice", "gems", "magma", "stardust", "bronze", "steel", "goo", "glass", "ash", "crystal", "plasma", "void", "meteorite" };
    static readonly float[] prices = { 1, 2, 3, 5, 4, 8, 12, 10, 20, 25, 30, 15, 40, 35, 45, 60, 6, 100, 50, 80, 20, 30, 25, 15, 3, 70, 90, 150, 40 };
    /// <summary>
    /// A name's position is its stat index, 85 in all. Ensure writes starting values by index
    /// (stat[0] damage, stat[54] milestones, stat[56] pet slots), so inserting a name shifts every
    /// later index.
    /// </summary>
    static readonly string[] statNames = { "damage", "recoil", "steering", "fuel", "hull", "crit damage", "drop boost", "vision", "sideways", "fuel siphon", "coin boost", "stat11", "grenades", "grenade damage", "grenade size", "break explosion", "explosion size", "stat17", "crit chance", "crit multiplier", "lucky chance", "lucky bonus", "electricity", "electric damage", "electric drop", "electric fuel", "siphon", "velocity crash", "poison", "gem chance", "gem amount", "lightning", "lightning speed", "lightning range", "drones", "missiles", "missile size", "stat37", "seed luck", "drill laser", "laser size", "beacons", "orbital size", "orbital hits", "drone speed", "drone bombs", "drone bomb delay", "drone bomb size", "micro hull", "micro fuel", "micro damage", "micro drills", "micro explodes", "micro explosion", "milestones", "stat55", "pet slots", "shiny", "shiny drops", "shiny chance", "recoil toggle", "depth boost", "depth fuel", "depth damage", "core boost", "core fuel", "core damage", "core siphon", "shrapnel", "caustic gas", "gas delay", "gas size", "gas speed", "gas life", "fuel resist", "electric hull", "poison shrapnel", "grenade scaling", "grenade regen", "grenade regen on", "energy balls", "ball size", "ball speed", "ball divide", "bundle size" };
    /// <summary>
    /// Milestones hands out skins at index j/5+1, which is never 0. Index 0, default, is the one
    /// skin Ensure unlocks at the start for the first track.
    /// </summary>
    public static readonly string[] Skins = { "default", "bulldozer", "sight", "height", "jimmy", "mini", "originalv2", "original" };

    /// <summary>
    /// With a parent, the object is reparented and moved to the parent's local origin. With a null
    /// parent it stays at the scene root where it was created. The tag is applied only when given.
    /// </summary>
    public static GameObject Go(string name, Transform parent = null, string tag = null)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
        {
            g.transform.SetParent(parent);
            g.transform.localPosition = Vector3.zero;
        }
        if (tag != null)
        {
            g.tag = tag;
        }
        return g;
    }

    /// <summary>
    /// Each component gets its own new object named name, which is what lets Program.Find reach it
    /// by path.
    /// </summary>
    public static T Add<T>(string name, Transform parent, string tag = null) where T : Component
    {
        return Go(name, parent, tag).AddComponent<T>();
    }

    public static T Text<T>(string name, Transform parent, string text) where T : TMP_Text
    {
        T t = Add<T>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// One-argument SetParent keeps each part's world position; unlike Go, it does not zero the
    /// local position.
    /// </summary>
    public static void Into(Transform panel, params Component[] parts)
    {
        foreach (Component c in parts)
        {
            c.transform.SetParent(panel);
        }
    }

    public static Camera Cam(Vector3 position, float size, Color32 sky)
    {
        // The MainCamera tag is what Unity's Camera.main looks up.
        Camera camera = Add<Camera>("Main Camera", null, "MainCamera");
        camera.transform.position = position;
        camera.orthographic = true;
        camera.orthographicSize = size;
        camera.backgroundColor = sky;
        return camera;
    }

    public static Sprite[] Sprites(params string[] names)
    {
        return names.Select(n => new Sprite(n)).ToArray();
    }

    public static void Ensure()
    {
        // A live ResourceManager is taken to mean the whole root already exists, so a later call,
        // such as after a scene reload, does nothing.
        if (Object.FindObjectOfType<ResourceManager>() != null)
        {
            return;
        }
        // Stale roots are deactivated before Destroy so they stop acting for the rest of the
        // frame, since Destroy takes effect only at frame end.
        foreach (GameObject old in Engine.Roots.Where(r => r.name == "Managers"))
        {
            old.SetActive(false);
            Object.Destroy(old);
        }
        GameObject root = Go("Managers");
        Object.DontDestroyOnLoad(root);
        Transform r = root.transform;
        // n is 29, the ore count, and sizes every per-ore array below.
        int n = Ores.Length;

        ResourceManager res = Add<ResourceManager>("ResourceManager", r, "resourceman");
        res.resources = Ores.ToArray();
        res.price = prices.ToArray();
        res.resourceamount = new float[n];
        res.resourcetotal = new float[n];
        // masteryTimes grows by 0.5 per ore (stone 1, coal 1.5, copper 2), and prestigeneed grows
        // by 10 (10, 20, 30).
        res.masteryTimes = Enumerable.Range(0, n).Select(i => 1 + i * 0.5f).ToArray();
        res.prestigeneed = Enumerable.Range(0, n).Select(i => 10f * (i + 1)).ToArray();
        res.resourceSprites = Sprites(Ores);
        res.coinSprite = new Sprite("coin");
        res.noteynames = new[] { "K", "M", "B", "T", "Q", "Qi", "Sx", "Sp", "Oc", "No" };
        res.noteynumbers = new[] { 1e3f, 1e6f, 1e9f, 1e12f, 1e15f, 1e18f, 1e21f, 1e24f, 1e27f, 1e30f };
        res.lastcollect = new List<CollectionUI> { null, null, null, null };
        res.CollectedParent = Go("CollectedParent", r).transform;
        GameObject collected = Go("Collected");
        Ui.Fill(collected.AddComponent<CollectionUI>());
        res.Collected = Engine.Prefab(collected);
        Ui.Fill(res);
        res.coinsT.text = "$0";
        res.showto.SetActive(false);
        // coresT moves under showto, which is already inactive, so it stays hidden along with
        // showto.
        res.coresT.transform.SetParent(res.showto.transform);

        Stats stats = Add<Stats>("Stats", r, "stats");
        stats.statnames = statNames.ToArray();
        stats.stat = new float[statNames.Length];
        // Only these starting values are nonzero. For example, stat[3] (fuel) starts at 100 and
        // stat[4] (hull) at 5, and every other stat starts at 0.
        stats.stat[0] = 1;
        stats.stat[1] = 20;
        stats.stat[2] = 20;
        stats.stat[3] = 100;
        stats.stat[4] = 5;
        stats.stat[6] = 1;
        stats.stat[7] = 1;
        stats.stat[10] = 1;
        stats.stat[54] = 1;
        stats.stat[56] = 1;

        MasteryManager mas = Add<MasteryManager>("MasteryManager", r, "mastery");
        // There are 31 levels with a quadratic threshold of 10*(i+1)^2: index 0 needs 10, index 1
        // needs 40, and index 30 needs 9610. The three per-level bonus arrays stay flat at 5, 1
        // and 5.
        mas.levels = Enumerable.Range(0, 31).Select(i => 10f * (i + 1) * (i + 1)).ToArray();
        mas.leveldoubledrop = Enumerable.Repeat(5f, 31).ToArray();
        mas.leveldurable = Enumerable.Repeat(1f, 31).ToArray();
        mas.levelprice = Enumerable.Repeat(5f, 31).ToArray();
        Ui.Fill(mas);
        // The level, name, bonus texts and icon go under masterypopup, so deactivating the popup
        // hides them together.
        Into(mas.masterypopup.transform, mas.levelshow, mas.masteryname, mas.doubledropT, mas.durableT, mas.priceT, mas.Icon);
        mas.masterypopup.SetActive(false);

        CraftingManager craft = Add<CraftingManager>("CraftingManager", r, "craft");
        // The id passed to each recipe (0 bronze, 1 steel, 2 glass) matches its position here, in
        // types and in the three-slot arrays that follow.
        craft.craft = new[] { Recipe("bronze", craft.transform, 0, "copper", 5, "tin", 5), Recipe("steel", craft.transform, 1, "iron", 5, "coal", 5), Recipe("glass", craft.transform, 2, "stone", 10, "quartz", 2) };
        craft.types = new[] { "bronze", "steel", "glass" };
        craft.currentamount = new float[3];
        craft.resourcedelay = new float[3];
        craft.unlocked = new float[3];
        craft.costmultiplier = new float[] { 5, 5, 5 };

        FarmingSystem farm = Add<FarmingSystem>("FarmingSystem", r);
        // seedchance rises by 5 per ore, from stone at 10 to meteorite, index 28, at 150.
        farm.seedchance = Enumerable.Range(0, n).Select(i => 10f + 5 * i).ToArray();
        Ui.Fill(farm);
        Into(farm.SpawnShow.transform, farm.spawnT);
        farm.SpawnShow.SetActive(false);

        PetManager pets = Add<PetManager>("PetManager", r);
        // mole and owl start with unlocked 1 and crab with 0. enabled and petselected start
        // zeroed, with one slot per pet.
        pets.pets = new[] { Pet("mole", pets.transform, "digs beside you", 0, 1, new[] { "stone", "coal" }), Pet("owl", pets.transform, "sees metal", 2, 3, new[] { "copper", "iron" }), Pet("crab", pets.transform, "likes shiny things", 7, 17, new[] { "gems", "quartz" }) };
        pets.unlocked = new[] { 1, 1, 0 };
        pets.enabled = new int[3];
        pets.petselected = new int[3];

        MilestoneManager mile = Add<MilestoneManager>("MilestoneManager", r);
        // statRewards and statAmounts pair by position: damage 1, fuel 20, hull 2, drop boost 0.1.
        string[] statRewards = { "damage", "fuel", "hull", "drop boost" };
        float[] statAmounts = { 1, 20, 2, 0.1f };
        // There are two tracks. The first has 41 steps needing 10*1.35^j, rounded (j=0 gives 10,
        // j=2 gives 18.225, which rounds to 18). The second has 80 steps needing j+1, that is 1 to
        // 80.
        Milestones(41, j => 10f * Mathf.Pow(1.35f, j), statRewards, statAmounts, out mile.blocksbrokenneed, out mile.reward, out mile.amount, out mile.type);
        Milestones(80, j => j + 1f, statRewards, statAmounts, out mile.blocksbrokenneedC, out mile.rewardC, out mile.amountC, out mile.typeC);
        mile.boostsprites = Sprites("damage", "fuel", "hull", "drop boost");
        mile.skins = Sprites(Skins);
        mile.skinnames = Skins.ToArray();
        // Only default starts unlocked on the first track, and the second track starts with every
        // skin locked.
        mile.unlocked = new[] { 1, 0, 0, 0, 0, 0, 0, 0 };
        mile.skinsC = Sprites(Skins);
        mile.skinnamesC = Skins.ToArray();
        mile.unlockedC = new int[Skins.Length];
        Ui.Fill(mile);
        Into(mile.showG.transform, mile.currentB, mile.nextrewardT, mile.currentBC, mile.nextrewardTC);
        mile.showG.SetActive(false);

        PlanetGeneratorManager gen = Add<PlanetGeneratorManager>("PlanetGeneratorManager", r, "planetgen");
        SolarSystemScene.Home(gen);
        gen.theme = gen.gameObject.AddComponent<AudioSource>();
        gen.theme.clip = new AudioClip("terra theme");
        gen.planetP = Go("planetP", r).transform;
        gen.planetP.localScale = new Vector3(2, 2, 1);
        gen.circle = Add<SpriteRenderer>("circle", r).transform;
        gen.load = Go("load", r);
        gen.anim = gen.load.AddComponent<Animator>();
        gen.tipsT = Add<TextMeshProUGUI>("tipsT", gen.load.transform);
        gen.tips = new[] { "tip: sell ores in the mastery list", "tip: pets level up from the ores they like", "tip: a stronger hull loses less fuel on hard blocks" };
        gen.actualprestige = 1;
        gen.shinyblock = true;

        steamachievementmanager steam = Add<steamachievementmanager>("steamachievementmanager", r);
        steam.res = res;
        steam.mile = mile;
        steam.stat = stats;
        // When a tutorialstarter already exists, its steamy is pointed at this manager, replacing
        // the disabled one IntroScene.Tutorial gave it.
        tutorialstarter tut = Object.FindObjectOfType<tutorialstarter>();
        if (tut != null)
        {
            tut.steamy = steam;
        }
    }

    /// <summary>
    /// Builds one two-input recipe: produceF 1, level 1, cost multiplier 5, timepercraft 2. a/an
    /// and b/bn become the parallel resourcesneed arrays, so bronze needs 5 copper and 5 tin.
    /// </summary>
    static CraftingData Recipe(string produce, Transform parent, int id, string a, float an, string b, float bn)
    {
        CraftingData c = Add<CraftingData>(produce, parent);
        c.produce = produce;
        c.produceF = 1;
        c.resourcesneed = new[] { a, b };
        c.resourcesneedF = new[] { an, bn };
        c.costmultiplier = 5;
        c.level = 1;
        c.timepercraft = 2;
        c.id = id;
        return c;
    }

    /// <summary>
    /// Every pet shares one template: level 1 of 10, boost amounts 1 and 0.5 with unlock values 1
    /// and 3, and two resource needs that start at 20 and 10 and grow by 1.5. Only the name,
    /// sprite, description, need indices and boosted names differ.
    /// </summary>
    static PetData Pet(string name, Transform parent, string description, int need1, int need2, string[] boosts)
    {
        PetData p = Add<PetData>(name, parent);
        p.name = name;
        p.icon = new Sprite(name);
        p.description = description;
        p.level = 1;
        p.maxlevel = 10;
        p.boostname = boosts;
        p.boostnamere = new[] { 0, 1 };
        p.boostamount = new[] { 1f, 0.5f };
        p.type = new[] { 0, 0 };
        p.unlock = new[] { 1, 3 };
        p.justone = new[] { false, false };
        p.plus = new[] { true, true };
        p.currentboost = new float[2];
        p.resourceneed1 = need1;
        p.starting1 = 20;
        p.increase1 = 1.5f;
        p.resourceneed2 = need2;
        p.starting2 = 10;
        p.increase2 = 1.5f;
        return p;
    }

    /// <summary>
    /// Fills four parallel arrays of length count. In each group of five steps, position 4 gives a
    /// skin (type 2) while skins remain, positions 1 and 3 give a stat (type 1), and positions 0
    /// and 2 stay type 0 and give coins or an ore.
    /// </summary>
    static void Milestones(int count, System.Func<int, float> need, string[] statRewards, float[] statAmounts, out float[] needs, out string[] rewards, out float[] amounts, out int[] types)
    {
        needs = new float[count];
        rewards = new string[count];
        amounts = new float[count];
        types = new int[count];
        for (int j = 0; j < count; j++)
        {
            needs[j] = Mathf.Round(need(j));
            // j/5+1 reaches 8, past the last skin, at j=39. From then on, position-4 steps fail
            // this test and fall through to the ore branch.
            if (j % 5 == 4 && j / 5 + 1 < Skins.Length)
            {
                types[j] = 2;
                rewards[j] = Skins[j / 5 + 1];
            }
            else if (j % 5 == 1 || j % 5 == 3)
            {
                types[j] = 1;
                // j/2 cycles through the four stat rewards: j=1 gives damage, j=3 fuel, j=6 drop
                // boost, and j=8 wraps back to damage.
                rewards[j] = statRewards[(j / 2) % statRewards.Length];
                amounts[j] = statAmounts[(j / 2) % statAmounts.Length];
            }
            else
            {
                // Using (j/5)%20 means only the first 20 ores ever appear: j=2 gives stone and j=7
                // gives coal. The amount is five times the rounded need, so step 0 of the first
                // track pays 50 coins.
                rewards[j] = j % 5 == 0 ? "coins" : Ores[(j / 5) % 20];
                amounts[j] = needs[j] * 5;
            }
        }
    }
}
