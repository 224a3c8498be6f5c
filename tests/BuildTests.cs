// Tests of the classes the build adds: Stats, TravelUI and the two-argument ResourceManager.AddValue.
using UnityEngine;
using Xunit;

public class BuildTests
{
    [Fact]
    public void StatsReadByIndexRaisedByNameAndSaved()
    {
        Play.ToMap();
        Stats stats = Play.Find<Stats>();
        float damage = stats.returnNumber(0);
        // Raising by name must move the value read at index 0 by the same 2 and write it straight
        // into PlayerPrefs as statsvalue0.
        stats.AddValue(stats.statnames[0], 2);
        Assert.Equal(damage + 2, stats.returnNumber(0));
        Assert.Equal(damage + 2, PlayerPrefs.GetFloat("statsvalue0"));
        // The in-memory -5 must not survive: after DeleteSave and the reload, a fresh Stats reads
        // the stored 7 because STATSsavedbefore is set.
        stats.stat[0] = -5;
        Play.Do("button settings SettingsManager.DeleteSave");
        PlayerPrefs.SetFloat("statsvalue0", 7);
        PlayerPrefs.SetFloat("STATSsavedbefore", 1);
        Play.Frames(120);
        Assert.Equal(7, Play.Find<Stats>().returnNumber(0));
    }

    [Fact]
    public void BuyingNeedsTheCoinsThenTravels()
    {
        Play.ToMap();
        ResourceManager res = Play.Find<ResourceManager>();
        PlanetGeneratorManager gen = Play.Find<PlanetGeneratorManager>();
        Play.Do("click Rubble", "frames 3");
        // One coin short of gen.cost must leave Rubble unbought; with five over, the exact price
        // is taken, leaving 5.
        res.coins = gen.cost - 1;
        Play.Do("button buy TravelUI.BuyOrTravel", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetFloat("Rubblebought"));
        res.coins = gen.cost + 5;
        Play.Do("button buy TravelUI.BuyOrTravel", "frames 1");
        Assert.Equal(5, res.coins);
        Assert.True(gen.bought);
        // Once the planet is bought, the same button travels and the run scene is up within 80
        // frames.
        Play.Do("button buy TravelUI.BuyOrTravel", "frames 80");
        Assert.Equal("SampleScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ChallengesAndPrestigeAreHandedOn()
    {
        Play.Start();
        PlayerPrefs.SetFloat("Terraprestige", 3);
        Play.Do("frames 2", "button play ButtonDo.Click", "frames 2", "click Terra", "frames 3", "toggle challenge1 on", "frames 2");
        PlanetGeneratorManager gen = Play.Find<PlanetGeneratorManager>();
        Challenges chal = GameObject.FindGameObjectWithTag("planetgengiz").GetComponent<SolarSystemGizmo>().selectedReal.GetComponent<PlanetInfo>().thischal;
        // Assert.Same checks that the generator holds the very arrays of the selected planet's
        // Challenges rather than copies, that toggling challenge1 set index 0, and that the
        // Terraprestige value 3 reached actualprestige.
        Assert.Same(chal.ID, gen.IDC);
        Assert.Same(chal.selected, gen.selected);
        Assert.True(gen.selected[0]);
        Assert.Equal(3, gen.actualprestige);
    }

    [Fact]
    public void AddValueWithTwoArgumentsCollectsWithThePetBoost()
    {
        Play.ToMap();
        ResourceManager res = Play.Find<ResourceManager>();
        PetManager pets = Play.Find<PetManager>();
        pets.enabled[0] = 1;
        pets.pets[0].currentboost[0] = 0.5f;
        int id = res.returnID(pets.pets[0].boostname[0]);
        float before = res.resourceamount[id], total = res.resourcetotal[id], xp = pets.pets[0].resource1;
        // With pet 0 equipped and a 0.5 boost on this resource, adding 10 puts 10 × 1.5 = 15 into
        // both amount and total, and the pet gains 10 / 1000 = 0.01 xp.
        res.AddValue(id, 10);
        Assert.Equal(before + 15, res.resourceamount[id], 3);
        Assert.Equal(total + 15, res.resourcetotal[id], 3);
        Assert.Equal(xp + 10f / 1000, pets.pets[0].resource1, 5);
        Assert.Contains(res.lastcollect, c => c != null && c.type == id);
    }
}
