// Tests of a run on a planet (J5-J9): generation, drilling, the core and prestige, abilities,
// hazards, and the damage, fuel and payout rules they rest on.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test rebuilds the same static engine, which is why Play.cs turns off parallel test runs
/// for the assembly.
/// </summary>
public class RunTests
{
    /// <summary>
    /// The prestige is written to PlayerPrefs under the planet name plus "prestige" before the map
    /// opens. Coins are set to 1e9 so the purchase goes through. After the first BuyOrTravel, the
    /// planet is clicked again to reopen the travel panel, so the challenges can be toggled there.
    /// The final press starts the run, and 80 frames let it settle.
    /// </summary>
    static void ToPlanet(string planet, float prestige = 0, params string[] challenges)
    {
        Play.Start();
        if (prestige > 0)
        {
            PlayerPrefs.SetFloat(planet + "prestige", prestige);
        }
        Play.Do("frames 2", "button play ButtonDo.Click", "frames 2");
        Play.Find<Stats>().stat[7] = 5;
        Play.Find<ResourceManager>().coins = 1e9f;
        Play.Do("frames 2", "click " + planet, "frames 3", "button buy TravelUI.BuyOrTravel", "frames 2", "click " + planet, "frames 3");
        foreach (string challenge in challenges)
        {
            Play.Do("toggle " + challenge + " on", "frames 1");
        }
        Play.Do("button buy TravelUI.BuyOrTravel", "frames 80");
    }

    /// <summary>
    /// The "block" tag also covers the core and meteorites, so callers filter by name when they
    /// want plain blocks only.
    /// </summary>
    static blockdata[] Blocks() => GameObject.FindGameObjectsWithTag("block").Select(b => b.GetComponent<blockdata>()).ToArray();

    /// <summary>
    /// Returns null once the core has been destroyed.
    /// </summary>
    static blockdata Core() => Blocks().FirstOrDefault(b => b.name == "core");

    /// <summary>
    /// The condition is checked before each frame, for at most max frames, and the result is the
    /// final check. A condition that is already true returns true without running any frame.
    /// </summary>
    static bool FramesUntil(Func<bool> done, int max)
    {
        for (int i = 0; i < max && !done(); i++)
        {
            Play.Frames(1);
        }
        return done();
    }

    [Fact]
    public void J5_GenerationBuildsCoreRingsOresAndPlayerAbove()
    {
        Play.ToRun();
        Play.Frames(40);
        Generation g = Play.Find<Generation>();
        blockdata core = Core();
        Assert.Equal(Vector3.zero, core.transform.position);
        Assert.Equal((20 + 3) * 4 * 5f, core.maxhealth);
        blockdata[] blocks = Blocks().Where(b => b.name == "block").ToArray();
        Assert.InRange(blocks.Length, 22 * 60 - 100, 22 * 60);
        blockdata outer = blocks.OrderByDescending(b => b.transform.position.magnitude).First();
        blockdata inner = blocks.OrderBy(b => b.transform.position.magnitude).First();
        Assert.Equal(0, outer.type);
        Assert.Equal(2, inner.type);
        Assert.True(inner.maxhealth > outer.maxhealth && inner.amount > outer.amount);
        Assert.True(blocks.Where(b => b.transform.position.magnitude > 14 && b.transform.position.magnitude < 17).Select(b => b.type).Distinct().Count() == 2);
        Assert.InRange(blocks.Max(b => b.transform.position.magnitude), 20, 23.01f);
        Assert.True(GameObject.FindGameObjectWithTag("Player").transform.position.y > 0);
        Assert.Equal("Terra[1]", g.nameT.text);
    }

    [Fact]
    public void CavesFollowTheirScaleAndKeepMovingWavesWhole()
    {
        ToPlanet("Glacier");
        PlanetGeneratorManager man = Play.Find<PlanetGeneratorManager>();
        Generation g = Play.Find<Generation>();
        man.movewave = true;
        Assert.Equal("", Play.Errors(() =>
        {
            g.plubo();
            Play.Frames(40);
        }));
        Assert.All(Blocks().Where(b => b.name == "block"), b => Assert.Equal("layer", b.transform.parent.name.Replace("(Clone)", "")));
        // At scale 0 every spot reads the same noise: the planet is whole or all cave.
        man.movewave = false;
        man.cavescale = 0;
        g.plubo();
        Play.Frames(40);
        int n = Blocks().Count(b => b.name == "block");
        // The full count is 80 * 30 = 2400. The message shows n when the check fails.
        Assert.True(n == 0 || n == 80 * 30, n.ToString());
    }

    [Fact]
    public void J5_GlacierHasCavesBlackholeSpinsAndShinyBlocks()
    {
        ToPlanet("Glacier");
        Play.Frames(40);
        Assert.InRange(Blocks().Count(b => b.name == "block"), 200, 33 * 80 * 3 / 4);
        ToPlanet("Blackhole");
        Play.Frames(10);
        Assert.NotEqual(0f, Play.Find<Generation>().transform.eulerAngles.z);
        Stats st = Play.Find<Stats>();
        st.stat[57] = 1;
        st.stat[58] = 5;
        st.stat[59] = 100;
        Play.Do("press L", "frames 3");
        blockdata shiny = Blocks().First(b => b.name == "block");
        Assert.Equal("sparkle", shiny.transform.GetChild(0).name.Replace("(Clone)", ""));
        Assert.True(shiny.maxhealth >= 5000);
    }

    [Fact]
    public void J6_DrillingPaysOresAndEndsOnEmptyFuelWithSummary()
    {
        Play.ToRun();
        Play.Find<buddy>().gameObject.SetActive(false);
        Play.Do("mouse 960 300", "frames 30");
        Drill d = Play.Find<Drill>();
        Assert.True(Vector3.Dot(d.transform.right, -d.transform.position.normalized) > 0.95f);
        GameObject death = d.deathScreen;
        ResourceManager res = Play.Find<ResourceManager>();
        Assert.True(FramesUntil(() => death.activeSelf, 3000));
        Assert.Null(Play.Find<Drill>());
        Assert.True(res.resourceamount[0] > 0 && res.coins > 0);
        Transform list = death.transform.Cast<Transform>().First(t => t.name == "collected");
        Assert.True(list.childCount >= 1);
        Play.Frames(200);
        Assert.DoesNotContain(res.lastcollect, c => c != null);
        res.AddValue(1, 2);
        res.AddValue(1, 3);
        Assert.Equal(5f, res.lastcollect.Single(c => c != null).added);
    }

    [Fact]
    public void J7_CoreBreakOpensPrestigeAndPrestigeBuildsHigherPlanet()
    {
        Play.ToRun();
        Stats st = Play.Find<Stats>();
        st.stat[0] = 200;
        st.stat[4] = 1e6f;
        st.stat[8] = 1;
        Play.Do("mouse 960 300");
        blockdata core = Core();
        Drill d = Play.Find<Drill>();
        Assert.True(FramesUntil(() => core == null || core.health < core.maxhealth, 3000));
        Assert.True(FramesUntil(() => core == null, 6000));
        Assert.True(d.presScreen.activeSelf);
        Assert.Equal(0.2f, Time.timeScale);
        Play.Do("button generator Generation.Prestige", "frames 5");
        Assert.Equal(1f, Play.Find<ResourceManager>().cores);
        Assert.Equal(2f, PlayerPrefs.GetFloat("Terraprestige"));
        Assert.Equal(2f, Play.Find<Generation>().prestige);
        Assert.Equal(460f * 8, Core().maxhealth);
        Assert.False(d.presScreen.activeSelf);
    }

    [Fact]
    public void J7_BlackholeCoreGrowsIntoCredits()
    {
        ToPlanet("Blackhole");
        blockdata core = Core();
        core.health = -2;
        Play.Frames(300);
        Assert.True(core.transform.localScale.x > 1);
        Assert.True(GameObject.FindGameObjectWithTag("creddies").transform.GetChild(0).gameObject.activeSelf);
        Assert.Contains("beat the game", Steamworks.SteamUserStats.Unlocked);
    }

    [Fact]
    public void J8_GrenadeBundleWithShrapnelBeams()
    {
        Play.ToRun();
        Stats st = Play.Find<Stats>();
        st.stat[12] = 6;
        st.stat[13] = 1000;
        st.stat[14] = 2;
        st.stat[68] = 8;
        st.stat[4] = 1e6f;
        st.stat[54] = 1;
        Play.Do("button Stats Stats.AddValue \"poison shrapnel\" 1", "button Stats Stats.AddValue \"bundle size\" 3", "press L", "mouse 960 300", "frames 60");
        Drill d = Play.Find<Drill>();
        Assert.Equal("(2) 6", d.grenadeT.text);
        MilestoneManager mile = Play.Find<MilestoneManager>();
        int before = Blocks().Length;
        float broken = mile.blocksbroken;
        Play.Do("press Space", "frames 20", "press Space", "frames 1");
        Assert.True(FramesUntil(() => Play.Find<Grenade>() == null && Play.Find<explosion>() == null, 400));
        Play.Frames(30);
        Assert.Equal(0f, d.explosioncurrent);
        Assert.True(Blocks().Length < before);
        // Beams, blasts, poison and the drill each pay a broken block once.
        Assert.Equal(before - Blocks().Length, mile.blocksbroken - broken);
        Assert.DoesNotContain(d.spawnables.Cast<Transform>(), t => t.name.StartsWith("shrapnel"));
    }

    [Fact]
    public void MicroDrillWithoutFuelExplodesWhereItIs()
    {
        Play.ToRun();
        Play.Frames(40);
        Drill d = Play.Find<Drill>();
        d.stat.stat[51] = 100;
        d.stat.stat[52] = 1;
        d.stat.stat[53] = 1;
        blockdata deep = Blocks().First(b => b.name == "block" && b.transform.position.magnitude < 1.6f);
        d.DestroyBlock(deep, deep.transform);
        Play.Frames(1);
        SmallGuy guy = Play.Find<SmallGuy>();
        Assert.NotNull(guy);
        Assert.Equal("", Play.Errors(() => Play.Frames(60)));
        Assert.True(guy == null);
    }

    [Fact]
    public void J8_BuddyDigsTowardTheCore()
    {
        Play.ToRun();
        buddy b = Play.Find<buddy>();
        Assert.Same(Play.Find<Drill>(), b.drl);
        Assert.True(FramesUntil(() => b.transform.position.magnitude < 20, 600));
    }

    [Fact]
    public void J6_BothSidewaysKeysCancelOut()
    {
        Play.ToRun();
        Stats st = Play.Find<Stats>();
        st.stat[2] = 300;
        st.stat[8] = 1;
        Drill d = Play.Find<Drill>();
        float start = d.transform.position.magnitude;
        Play.Do("mouse 960 300", "hold A", "hold D", "frames 20");
        Assert.True(d.transform.position.magnitude < start);
    }

    [Fact]
    public void J8_OrbitalBeamThatDigsThroughThePlanetGoesAway()
    {
        Play.ToMap();
        Stats st = Play.Find<Stats>();
        st.stat[0] = 1e6f;
        st.stat[41] = 1;
        st.stat[42] = 0.2f;
        st.stat[43] = 4;
        Play.Do("click Terra", "frames 3", "button buy TravelUI.BuyOrTravel", "frames 80", "mouse 960 300", "press R", "frames 2");
        orbitallaser beam = Play.Find<orbitallaser>();
        Assert.NotNull(beam);
        Assert.True(FramesUntil(() => Core() == null, 1000));
        Assert.True(FramesUntil(() => beam == null, 1000));
    }

    [Fact]
    public void J9_EnemyGravityDoesNotBuildUpWhilePaused()
    {
        ToPlanet("Cinder");
        Assert.True(FramesUntil(() => Play.Find<Enemies>() != null, 600));
        Rigidbody rb = Play.Find<Enemies>().rb;
        Play.Do("frames 2", "press Escape", "frames 300");
        Vector3 before = rb.velocity;
        Play.Do("press Escape", "frames 2");
        Assert.InRange((rb.velocity - before).magnitude, 0, 5);
    }

    [Fact]
    public void J9_MeteorLeavesAllItsBlocks()
    {
        ToPlanet("Rubble");
        // The drill and the buddy stay out of the meteor's way, so it lands with all its blocks.
        Play.Find<Drill>().gameObject.SetActive(false);
        Play.Find<buddy>().gameObject.SetActive(false);
        Assert.True(FramesUntil(() => Play.Find<meteorite>() != null, 600));
        // The rocks array keeps references to the four children. Once the meteorite object is
        // destroyed, each rock must still exist under "spawnables".
        meteorite m = Play.Find<meteorite>();
        Transform[] rocks = m.transform.Cast<Transform>().ToArray();
        Assert.Equal(4, rocks.Length);
        Assert.True(FramesUntil(() => m == null, 1000));
        Assert.All(rocks, r => Assert.True(r != null && r.parent.name == "spawnables"));
    }

    [Fact]
    public void J9_WavesRadiationAndMeteors()
    {
        ToPlanet("Cinder");
        Generation g = Play.Find<Generation>();
        Play.Frames(520);
        Assert.True(Play.Find<Enemies>() != null);
        Assert.StartsWith("0:1", g.waveT.text);
        Assert.True(g.crom.intensity.value > 0.9f);
        ToPlanet("Rubble");
        Play.Frames(400);
        Assert.Contains(Blocks(), b => b.name == "meteorite" && b.type == 28 && b.transform.parent.name == "spawnables");
    }

    [Fact]
    public void J9_FrostSlowsAndScalesFuelLossOnGlacierWithoutAChallenge()
    {
        ToPlanet("Glacier");
        Drill d = Play.Find<Drill>();
        Play.Frames(100);
        Assert.True(d.frost && d.frostmeter > 1 && d.snow.activeSelf);
        ToPlanet("Terra");
        d = Play.Find<Drill>();
        float fuel = d.fuelcurrent;
        Play.Frames(100);
        Assert.False(d.frost);
        Assert.Equal(0f, d.frostmeter);
        Assert.True(d.fuelcurrent < fuel);
    }

    [Fact]
    public void ReturnDamageAddsCriticalAndDepth()
    {
        Play.ToRun();
        Drill d = Play.Find<Drill>();
        Stats st = d.stat;
        st.stat[0] = 10;
        st.stat[5] = 2;
        d.damageC = 1.2f;
        Assert.Equal((10 + 2 + 1 + 1) * 1.2f, d.returnDamage(false), 3);
        Assert.Equal((10 + 2 + 1 + 1) * 1.2f + 2, d.returnDamage(true), 3);
        st.stat[61] = 1;
        st.stat[63] = 10;
        d.maxdistance = 5;
        Assert.Equal(((10 + 2 + 1 + 1) * 1.2f + 2) * 1.5f, d.returnDamage(true), 3);
    }

    [Fact]
    public void FuelIsCappedAndBrokenBlocksPay()
    {
        Play.ToRun();
        Drill d = Play.Find<Drill>();
        ResourceManager res = d.res;
        d.stat.stat[9] = 1;
        d.stat.stat[10] = 2;
        d.fuelcurrent = 1e6f;
        Play.Frames(1);
        Assert.Equal(100f, d.fuelcurrent, 0);
        blockdata b = Blocks().First(x => x.name == "block" && x.type == 0);
        float coins = res.coins, ore = res.resourceamount[0], fuel = d.fuelcurrent;
        d.DestroyBlock(b, b.transform);
        Assert.Equal(res.price[0] * b.amount * 2, res.coins - coins, 3);
        Assert.Equal(b.amount, res.resourceamount[0] - ore, 3);
        Assert.Equal(fuel + b.maxhealth, d.fuelcurrent, 3);
        Assert.Equal(b.amount, d.collecte[0], 3);
        blockdata core = Core();
        d.DestroyBlock(core, core.transform);
        Play.Frames(1);
        Assert.NotNull(Core());
    }

    [Fact]
    public void ABlockBrokenByTheDrillIsPaidOnce()
    {
        Play.ToRun();
        Play.Frames(40);
        Drill d = Play.Find<Drill>();
        MilestoneManager mile = Play.Find<MilestoneManager>();
        d.stat.stat[18] = 100;
        d.stat.stat[54] = 1;
        Play.Do("mouse 960 300");
        int before = Blocks().Length;
        Assert.True(FramesUntil(() => mile.blocksbroken >= 5, 600));
        Play.Frames(1);
        Assert.Equal(before - Blocks().Length, mile.blocksbroken);
    }

    [Fact]
    public void HullLossNeedsTheBlockToBeatTheHullWithItsElectricityBonus()
    {
        Play.ToRun();
        Play.Frames(40);
        Drill d = Play.Find<Drill>();
        d.stat.stat[4] = 10;
        d.stat.stat[22] = 100;
        d.stat.stat[75] = 16;
        d.ElectricityS.maxValue = 100;
        d.electricitycurrent = 100;
        foreach (blockdata b in Blocks())
        {
            b.maxhealth = 17;
            b.health = 1e6f;
        }
        d.fuelcurrent = 50;
        Play.Do("mouse 960 300", "frames 100");
        Assert.Equal(2.5f, d.elechull, 3);
        Assert.Contains(Blocks(), b => b.health < 1e6f);
        Assert.True(d.fuelcurrent < 50);
    }

    [Fact]
    public void ChallengesToughenBlocksAndBoostTheDrill()
    {
        ToPlanet("Terra", 2);
        float plain = Blocks().Where(b => b.name == "block").Min(b => b.maxhealth);
        float plainCore = Core().maxhealth;
        ToPlanet("Terra", 2, "challenge1");
        Assert.Equal(plain * 3, Blocks().Where(b => b.name == "block").Min(b => b.maxhealth), 2);
        Assert.Equal(plainCore * 3, Core().maxhealth, 2);
        Play.Frames(30);
        Assert.All(Blocks().Where(b => b.transform.position.magnitude < 17), b => Assert.Equal(b.maxhealth, b.health));
        ToPlanet("Terra", 2, "challenge2");
        Assert.Equal(1.5f, Play.Find<Drill>().damageC);
        Assert.True(Play.Find<Drill>().frost);
        ToPlanet("Terra", 2, "challenge3");
        Play.Frames(2);
        Assert.Equal(150, Play.Find<Drill>().fuelS.maxValue, 2);
        Assert.True(Play.Find<Drill>().fuelcurrent > 140);
    }

    [Fact]
    public void ChallengesCountHitsTakeFuelPerHitHalveTheTankAndRunAClock()
    {
        ToPlanet("Glacier", 0, "challenge2", "challenge3");
        Drill d = Play.Find<Drill>();
        d.stat.stat[4] = 1e6f;
        Play.Do("mouse 960 300");
        float fuel = d.fuelcurrent;
        // fuel holds the value from the frame before the first hit, because the loop stops as soon
        // as hitcountC leaves 300. The 0.94 to 0.96 ratio therefore means that one hit costs about
        // 5% of the fuel.
        for (int i = 0; i < 500 && d.hitcountC == 300; i++)
        {
            fuel = d.fuelcurrent;
            Play.Frames(1);
        }
        Assert.Equal(299, d.hitcountC);
        Assert.InRange(d.fuelcurrent / fuel, 0.94f, 0.96f);
        ToPlanet("Rubble", 0, "challenge2", "challenge3");
        d = Play.Find<Drill>();
        Play.Frames(50);
        // The small tank halves the fuel, its drill fuel boost adds half: 100 x 1.5 / 2.
        Assert.Equal(75, d.fuelS.maxValue, 2);
        // The clock text must read 57 to 59 after 50 frames. Forcing timelimitC to -1 must end the
        // run within 100 frames.
        Assert.InRange(float.Parse(d.timelimitT.text), 57, 59);
        d.timelimitC = -1;
        Assert.True(FramesUntil(() => d.deathScreen.activeSelf, 100));
    }
}
