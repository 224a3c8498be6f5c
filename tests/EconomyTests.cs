// Economy and progression (J10-J16) played through the host, then the rules they rest on.
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EconomyTests
{
    public EconomyTests()
    {
        // Number text is compared as strings ("12.4", "1E+30", "$" plus numberconverter), so the
        // invariant culture keeps the decimal point and exponent form the same on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }

    // A save file that survives a restart of the game, as quitting and starting the host does.
    static string Fresh()
    {
        string file = Path.GetTempFileName();
        Play.Start();
        // Load runs after Play.Start and before the play button, so the map is entered with
        // whatever this file holds, which is nothing at first.
        PlayerPrefs.Load(file);
        Play.Do("frames 2", "button play ButtonDo.Click", "frames 2");
        return file;
    }

    static void Restart(string file)
    {
        // Save comes before Play.Start, so what this session stored is written out before the
        // restart, and loading it back imitates quitting and relaunching.
        PlayerPrefs.Save();
        Play.Start();
        PlayerPrefs.Load(file);
        Play.Do("frames 2", "button play ButtonDo.Click", "frames 2");
    }

    static void Travel()
    {
        // Terra travels on the first press of the buy button; the loading screen still holds the
        // map at 70 frames and the run is up by 78, so 80 frames suffice, and the pointer is left
        // at a fixed screen point for the run that follows.
        Play.Do("click Terra", "frames 3", "button buy TravelUI.BuyOrTravel", "frames 80", "mouse 960 300");
    }

    [Fact]
    public void J10_ARunsOresAreTotalledShownSavedAndLoaded()
    {
        string file = Fresh();
        Travel();
        // Holding W for 400 frames is expected to break enough blocks that stone is collected.
        Play.Do("hold W", "frames 400");
        ResourceManager res = Play.Find<ResourceManager>();
        Assert.True(res.resourcetotal[0] > 0);
        // The coin label must be exactly "$" followed by numberconverter of the coin count.
        Assert.Equal("$" + res.numberconverter(res.coins), res.coinsT.text);
        // Amount and total must already be in the prefs during the run, before any restart saves
        // them.
        float stone = PlayerPrefs.GetFloat("stone"), total = PlayerPrefs.GetFloat("stonetotal");
        Assert.True(stone > 0 && total > 0);
        Restart(file);
        res = Play.Find<ResourceManager>();
        // After the restart the exact stored floats are read back into index 0, the stone slot.
        Assert.Equal(stone, res.resourceamount[0]);
        Assert.Equal(total, res.resourcetotal[0]);
    }

    [Fact]
    public void J11_TotalsRaiseMasteryAndTheOreListSellsTheSlidersPercent()
    {
        Play.ToMap();
        ResourceManager res = Play.Find<ResourceManager>();
        MasteryManager mas = Play.Find<MasteryManager>();
        // 500 stone go straight into the total; 55 frames give the mastery check time to run.
        res.AddValue(0, 500);
        Play.Frames(55);
        // Thresholds 10, 40, ..., 490: seven levels in one check.
        Assert.Equal(7, mas.currentlevel[0]);
        // The popup names the next level, 8, while currentlevel holds 7; price and doubledrop rise
        // 5 per level (7 × 5 = 35) and durable 1 per level.
        Assert.True(mas.masterypopup.activeSelf);
        Assert.Equal("mastery unlocked [8]", mas.levelshow.text);
        Assert.Equal(35, mas.price[0]);
        Assert.Equal(35, mas.doubledrop[0]);
        Assert.Equal(7, mas.durable[0]);
        float coins = res.coins;
        // The ore list shows stone first and the sell slider is set to 50 percent, so half of the
        // 500 stone is sold.
        Play.Do("button masterytab ButtonDo.On", "button mastery MasteryUI.Litty", "slider sell 50", "frames 1");
        Assert.Equal("stone", Play.Find<OreMaster>().nameT.text);
        Play.Do("button OreMaster OreMaster.Sell");
        // 250 stone remain, and the coins grow by 250 × 1.35 = 337.5, matching price[0] = 35 read
        // as a percent.
        Assert.Equal(250, res.resourceamount[0], 3);
        Assert.Equal(coins + 250 * 1.35f, res.coins, 2);
    }

    [Fact]
    public void J12_ACraftQueuesTheSlidersBatchesTakesBothInputsProducesUpgradesAndIsSaved()
    {
        string file = Fresh();
        ResourceManager res = Play.Find<ResourceManager>();
        CraftingManager craft = Play.Find<CraftingManager>();
        // Slots 2 and 4 are the two bronze inputs and slot 17 pays for the upgrade, as the
        // assertions below bear out.
        res.resourceamount[2] = 60;
        res.resourceamount[4] = 100;
        res.resourceamount[17] = 50;
        // SetValue unlocks bronze, the slider halves the batch count and Craft queues the result.
        Play.Do("button CraftingManager CraftingManager.SetValue bronze 1", "button craftingtab ButtonDo.On", "button crafting CraftingUI.Litty", "slider craftpercent 50", "frames 1", "button craftrow CraftingThing.Craft");
        // min(60/5, 100/5) = 12 batches, half of them; both inputs pay for all 6.
        Assert.Equal(6, craft.currentamount[0]);
        Assert.Equal(30, res.resourceamount[2]);
        Assert.Equal(70, res.resourceamount[4]);
        // After 205 frames one bronze, slot 20, has been made and the queue is down from 6 to 5.
        Play.Frames(205);
        Assert.Equal(1, res.resourceamount[20]);
        Assert.Equal(5, craft.currentamount[0]);
        // One upgrade costs 5 of slot 17 (50 to 45) and brings the level to 2.15.
        Play.Do("button craftrow CraftingThing.Upgrade");
        Assert.Equal(45, res.resourceamount[17]);
        Assert.Equal(2.15f, craft.craft[0].level, 4);
        // Unlock flags, queue and level must all come back from the file after a restart.
        Restart(file);
        craft = Play.Find<CraftingManager>();
        Assert.Equal(new float[] { 1, 0, 0 }, craft.unlocked);
        Assert.Equal(5, craft.currentamount[0]);
        Assert.Equal(2.15f, craft.craft[0].level, 4);
    }

    [Fact]
    public void J13_BrokenBlocksGiveSeedsThatUpgradeAndPrestigeTheFarm()
    {
        string file = Fresh();
        FarmingSystem farm = Play.Find<FarmingSystem>();
        ResourceManager res = Play.Find<ResourceManager>();
        // Seed luck raised by name and a seed chance of 1 for type 0 are expected to make 300
        // frames of mining yield a seed of that type.
        Play.Do("button Stats Stats.AddValue \"seed luck\" 1");
        farm.seedchance[0] = 1;
        Travel();
        Play.Do("hold W", "frames 300", "release W");
        Assert.True(farm.seeds[0] > 0);
        Assert.True(farm.SpawnShow.activeSelf);
        // The popup may name either stone or coal.
        Assert.Matches("^OBTAINED (stone|coal) SEED$", farm.spawnT.text);
        Play.Do("button back ButtonDo.Click", "frames 120");
        // Two cores pay for prestige: two plus presses and one minus leave prestige 1 and one
        // core; the first seed upgrade leaves the seeds untouched, since 0^1.5 = 0 under the cost
        // rule tested further down.
        res.cores = 2;
        float seeds = farm.seeds[0];
        Play.Do("button farmingtab ButtonDo.On", "button farming FarmingUI.ITTY", "frames 1", "button farmrow FarmingUISingle.Upgrade", "button farmrow FarmingUISingle.plus", "button farmrow FarmingUISingle.plus", "button farmrow FarmingUISingle.minus");
        Assert.Equal("stone seeds", Play.Find<FarmingUISingle>().nameT.text);
        Assert.Equal(seeds, farm.seeds[0]);
        Assert.Equal(1, farm.seedupgrades[0]);
        Assert.Equal(1, farm.prestige[0]);
        Assert.Equal(1, res.cores);
        // With stat 6 at 0: ((0 x doubledrop x 1^1.7) + 1) x 1^2.5 + 1 = 2 a second.
        Play.Find<Stats>().stat[6] = 0;
        float stone = res.resourceamount[0];
        // Waits for the first payout, at most 60 frames, rather than a fixed count, so the check
        // sees exactly one tick whichever frame it lands on.
        for (int i = 0; i < 60 && res.resourceamount[0] == stone; i++)
        {
            Play.Frames(1);
        }
        Assert.Equal(stone + 2, res.resourceamount[0], 3);
        // Seeds, upgrades and prestige must all survive the restart.
        Restart(file);
        farm = Play.Find<FarmingSystem>();
        Assert.Equal(seeds, farm.seeds[0]);
        Assert.Equal(1, farm.seedupgrades[0]);
        Assert.Equal(1, farm.prestige[0]);
    }

    [Fact]
    public void J14_PetsAreListedEquippedInTheirSlotsLevelledAndFollowTheDrill()
    {
        string file = Fresh();
        PetManager pets = Play.Find<PetManager>();
        // Card 2 opens the owl at level 1, still unequipped, so the popup offers equip.
        Play.Do("button petstab ButtonDo.On", "button pets PetUIManager.ITTY", "frames 1", "button petcard#2 PetShowUI.Click", "frames 1");
        PetPopUp pop = Play.Find<PetPopUp>();
        Assert.Equal("owl[1]", pop.nameT.text);
        Assert.True(pop.equip.activeSelf);
        // The owl is equipped first; then card 1, the mole, is opened and its equip attempted.
        Play.Do("button petwindow PetPopUp.click", "button petcard#1 PetShowUI.Click", "frames 1", "button petwindow PetPopUp.click", "frames 1");
        // One slot (stat 56): the owl is in it, the mole cannot join.
        Assert.Equal(new[] { 0, 1, 0 }, pets.enabled);
        Assert.Equal(1, pets.equiped);
        Assert.True(pop.cantequip.activeSelf);
        PetData owl = pets.pets[1];
        ResourceManager res = Play.Find<ResourceManager>();
        // 20000 copper and 10000 iron feed the equipped owl 20 and 10 xp at the 1/1000 rate; 460
        // frames leave time for both level-ups.
        res.AddValue(2, 20000);
        res.AddValue(3, 10000);
        Play.Frames(460);
        // Level 2 costs nothing, level 3 takes 20 copper xp and 10 iron xp and opens the second
        // boost: 1/10 x 3 and 0.5/8 x 1.
        Assert.Equal(3, owl.level);
        Assert.Equal(0.3f, owl.currentboost[0], 4);
        Assert.Equal(0.0625f, owl.currentboost[1], 4);
        Travel();
        // In the run the pet HUD shows the equipped owl at level 3 in the pet1 slot.
        Assert.Contains("pet1/nameT: owl[3]", Play.Output(() => Play.Do("frames 1", "show petsui")));
        // The flying pet carries the owl's own PetData and follows the drill's transform.
        petfly fly = Play.Find<petfly>();
        Assert.Same(owl, fly.pett);
        Assert.Same(Play.Find<Drill>().transform, fly.drillpos);
        // The equip state and the level must come back from the file.
        Restart(file);
        Assert.Equal(new[] { 0, 1, 0 }, Play.Find<PetManager>().enabled);
        Assert.Equal(3, Play.Find<PetManager>().pets[1].level);
    }

    [Fact]
    public void J15_MilestonesPayInOrderAndASkinIsChosenForTheDrill()
    {
        string file = Fresh();
        MilestoneManager mile = Play.Find<MilestoneManager>();
        ResourceManager res = Play.Find<ResourceManager>();
        Stats stats = Play.Find<Stats>();
        float coins = res.coins, damage = stats.stat[0], fuel = stats.stat[3];
        // 33 blocks pass five block milestones at once, and 6 frames are enough for all five to
        // pay.
        mile.blocksbroken = 33;
        Play.Frames(6);
        // 10 coins x5, damage +1, 18 stone x5, fuel +20, the bulldozer skin.
        Assert.Equal(5, mile.blocksbrokenlevel);
        Assert.Equal(coins + 50, res.coins);
        Assert.Equal(damage + 1, stats.stat[0]);
        // Milestone stone raises the amount to 90 but leaves the total at 0.
        Assert.Equal(90, res.resourceamount[0]);
        Assert.Equal(0, res.resourcetotal[0]);
        Assert.Equal(fuel + 20, stats.stat[3]);
        Assert.Equal(1, mile.unlocked[1]);
        // One broken core reaches the first core milestone once the milestones tab is open.
        res.corestotal = 1;
        Play.Do("button milestonestab ButtonDo.On", "frames 2", "button milestones MilestoneUIManager.SkinGen", "frames 1");
        MilestoneUIManager ui = Play.Find<MilestoneUIManager>();
        Assert.Equal(1, mile.corebrokenlevel);
        // spawn3 holds 80 core rows; among the block rows the first five (0 to 4) take the
        // completed colour and the sixth does not.
        Assert.Equal(80, ui.spawn3.childCount);
        Color32 done = new Color32(36, 63, 39, 255);
        Assert.Equal((Color)done, ui.spawn.GetChild(4).GetComponent<MilestoneUI>().Completeee.color);
        Assert.NotEqual((Color)done, ui.spawn.GetChild(5).GetComponent<MilestoneUI>().Completeee.color);
        Assert.Equal((Color)done, ui.spawn3.GetChild(0).GetComponent<MilestoneUI>().Completeee.color);
        // spawn2 lists two skins, and skin button 2 picks the bulldozer, stored as index 1 in
        // skinselected.
        Assert.Equal(2, ui.spawn2.childCount);
        Play.Do("button skinbutton#2 skinmanager.Click");
        Travel();
        // The drill sprite in the run must be the bulldozer.
        Assert.StartsWith("drillsprite: sprite bulldozer", Play.Output(() => Play.Do("show drillsprite")));
        Play.Frames(260);
        Restart(file);
        mile = Play.Find<MilestoneManager>();
        Assert.Equal(1, mile.skinselected);
        // At least 5, since blocks broken during the 260 frames of the run may pass further
        // milestones.
        Assert.True(mile.blocksbrokenlevel >= 5);
        Assert.Equal(1, mile.unlocked[1]);
    }

    [Fact]
    public void J16_AStatRaisedByNameIsReadByTheDrill()
    {
        Play.ToMap();
        // Fuel is stat 3; raising it by 30 gives 130, which the drill's fuel slider takes as its
        // maximum in the run.
        Play.Do("button Stats Stats.AddValue fuel 30");
        Travel();
        Play.Frames(2);
        Assert.Equal(130, Play.Find<Stats>().stat[3]);
        Assert.Equal(130, Play.Find<Drill>().fuelS.maxValue, 2);
    }

    [Fact]
    public void NumbersShortenAtEachBoundAndFallBackToOneDecimal()
    {
        Play.ToMap();
        ResourceManager res = Play.Find<ResourceManager>();
        // Below 1000 the value is not shortened, only rounded to one decimal with no trailing .0:
        // 12.36 gives 12.4, while 999 and -5 stay whole.
        Assert.Equal("999", res.numberconverter(999));
        Assert.Equal("12.4", res.numberconverter(12.36f));
        Assert.Equal("-5", res.numberconverter(-5));
        // From 1000 on the value is divided by its bound and given a suffix: 1500 / 1000 gives
        // 1.5K and 2.5e6 / 1e6 gives 2.5M.
        Assert.Equal("1K", res.numberconverter(1000));
        Assert.Equal("1.5K", res.numberconverter(1500));
        Assert.Equal("2.5M", res.numberconverter(2.5e6f));
        Assert.Equal("1B", res.numberconverter(1e9f));
        Assert.Equal("3T", res.numberconverter(3e12f));
        Assert.Equal("1Q", res.numberconverter(1e15f));
        Assert.Equal("1Qi", res.numberconverter(1e18f));
        Assert.Equal("1Sx", res.numberconverter(1e21f));
        Assert.Equal("1Oc", res.numberconverter(1e27f));
        // The last bound (1e30, "No") only closes the Oc range: past it comes the plain form.
        Assert.Equal("1E+30", res.numberconverter(1e30f));
    }

    [Fact]
    public void AddValueBoostsOnlyForEquippedPetsAndKeepsTotalsAndPopUpsToItsFlags()
    {
        Play.ToMap();
        ResourceManager res = Play.Find<ResourceManager>();
        PetManager pets = Play.Find<PetManager>();
        pets.pets[0].currentboost[0] = 0.5f;
        // Pet 0 is not equipped yet, so its 0.5 boost is ignored and it gains no xp.
        res.AddValue(0, 10);
        Assert.Equal(10, res.resourceamount[0]);
        Assert.Equal(0, pets.pets[0].resource1);
        pets.enabled[0] = 1;
        // Equipped, the boost turns 10 into 15 (25 in all), yet with these flags the total is 10
        // after both calls; the pet gets 0.01 xp and the popup entry records the raw 10.
        res.AddValue(0, 10, false, false);
        Assert.Equal(25, res.resourceamount[0]);
        Assert.Equal(10, res.resourcetotal[0]);
        Assert.Equal(0.01f, pets.pets[0].resource1, 5);
        Assert.Equal(10, res.lastcollect.Single(c => c != null && c.type == 0).added);
        // For slot 1 with the last flag true, a total of 10 is kept but no popup entry is made,
        // and the pet's second xp counter gets 0.01.
        res.AddValue(1, 10, false, true);
        Assert.Equal(10, res.resourcetotal[1]);
        Assert.DoesNotContain(res.lastcollect, c => c != null && c.type == 1);
        Assert.Equal(0.01f, pets.pets[0].resource2, 5);
    }

    [Fact]
    public void CraftNeedsABatchOfEachInputAndGenerateMaxFloorsThePercent()
    {
        Play.ToMap();
        ResourceManager res = Play.Find<ResourceManager>();
        Play.Do("button CraftingManager CraftingManager.SetValue bronze 1", "button craftingtab ButtonDo.On", "button crafting CraftingUI.Litty", "frames 1");
        CraftingThing row = Play.Find<CraftingThing>();
        res.resourceamount[2] = 50;
        res.resourceamount[4] = 30;
        // With 50 and 30 of the inputs at 5 each per batch: min(10, 6) = 6 batches, and 50 percent
        // floors to 3; at 10 percent, 0.6 floors to 0.
        Assert.Equal(3, row.GenerateMax(50));
        Assert.Equal(0, row.GenerateMax(10));
        // 6 batches need 30 of slot 4, which is all there is; 7 would need 35.
        Assert.True(row.CheckIfCraft(6));
        Assert.False(row.CheckIfCraft(7));
        // With 4 of slot 4, short of a single batch, Craft must change nothing.
        res.resourceamount[4] = 4;
        Assert.False(row.CheckIfCraft(1));
        Play.Do("button craftrow CraftingThing.Craft");
        Assert.Equal(0, Play.Find<CraftingManager>().currentamount[0]);
        Assert.Equal(50, res.resourceamount[2]);
        // 4 of slot 17 is one short of the 5 an upgrade cost in J12, so the level stays 1 and the
        // 4 are kept.
        res.resourceamount[17] = 4;
        Play.Do("button craftrow CraftingThing.Upgrade");
        Assert.Equal(1, row.thiscraft.level);
        Assert.Equal(4, res.resourceamount[17]);
    }

    [Fact]
    public void SeedLuckAboveTheChanceAlwaysGivesASeedSilentlyAndUpgradesCostPowerOneAndAHalf()
    {
        Play.ToMap();
        FarmingSystem farm = Play.Find<FarmingSystem>();
        // Stat 38 one above the chance for seed type 3 gives a seed without the popup; at exactly
        // the chance it still gives one but shows the popup.
        Play.Find<Stats>().stat[38] = farm.seedchance[3] + 1;
        farm.CheckChance(3, null);
        Assert.Equal(1, farm.seeds[3]);
        Assert.False(farm.SpawnShow.activeSelf);
        Play.Find<Stats>().stat[38] = farm.seedchance[3];
        farm.CheckChance(3, null);
        Assert.Equal(2, farm.seeds[3]);
        Assert.True(farm.SpawnShow.activeSelf);
        Play.Do("button farmingtab ButtonDo.On", "button farming FarmingUI.ITTY", "frames 1");
        FarmingUISingle row = Play.Find<FarmingUISingle>();
        // Upgrades cost upgrades^1.5 seeds: at 4 that is 8, so 7 seeds are refused and 8 buy the
        // fifth upgrade, leaving 0.
        farm.seedupgrades[3] = 4;
        farm.seeds[3] = 7;
        row.Upgrade();
        Assert.Equal(4, farm.seedupgrades[3]);
        farm.seeds[3] = 8;
        row.Upgrade();
        Assert.Equal(5, farm.seedupgrades[3]);
        Assert.Equal(0, farm.seeds[3]);
        // At prestige 0 minus does nothing and gives back no core, and with 0 cores plus cannot
        // raise it.
        row.minus();
        Assert.Equal(0, farm.prestige[3]);
        Assert.Equal(0, Play.Find<ResourceManager>().cores);
        row.plus();
        Assert.Equal(0, farm.prestige[3]);
    }

    [Fact]
    public void AFullSlotStillLetsThePetInItBeUnequipped()
    {
        Play.ToMap();
        PetManager pets = Play.Find<PetManager>();
        // Card 1 is the mole; one click equips it and fills the single slot.
        Play.Do("button petstab ButtonDo.On", "button pets PetUIManager.ITTY", "frames 1", "button petcard#1 PetShowUI.Click", "button petwindow PetPopUp.click", "frames 1");
        PetPopUp pop = Play.Find<PetPopUp>();
        // Because the slot is held by this same pet, the popup offers unequip rather than
        // cantequip.
        Assert.True(pop.unequip.activeSelf);
        Assert.False(pop.cantequip.activeSelf);
        Play.Do("button petwindow PetPopUp.click", "frames 1");
        Assert.Equal(0, pets.enabled[0]);
        Assert.Equal(0, pets.equiped);
        Assert.True(pop.equip.activeSelf);
        // With stat 56 at 0 there is no slot at all, so the click cannot equip and cantequip
        // shows.
        Play.Find<Stats>().stat[56] = 0;
        Play.Do("button petwindow PetPopUp.click", "frames 1");
        Assert.Equal(0, pets.enabled[0]);
        Assert.True(pop.cantequip.activeSelf);
    }

    [Fact]
    public void APetsFirstLevelIsFreeThenOneLevelEveryThreeSecondsUpToTheMax()
    {
        Play.ToMap();
        PetData mole = Play.Find<PetManager>().pets[0];
        // 160 frames take the mole from level 1 to 2 without spending xp.
        Play.Frames(160);
        Assert.Equal(2, mole.level);
        Assert.Equal(0, mole.resource1);
        mole.resource1 = 1000;
        mole.resource2 = 1000;
        // Level 3 costs 20 of the first xp and 10 of the second: 1000 - 20 = 980 and 1000 - 10 =
        // 990.
        Play.Frames(160);
        Assert.Equal(3, mole.level);
        Assert.Equal(980, mole.resource1);
        Assert.Equal(990, mole.resource2);
        // At maxlevel no further level is taken, and the first boost reads 1.
        mole.level = mole.maxlevel;
        Play.Frames(160);
        Assert.Equal(mole.maxlevel, mole.level);
        Assert.Equal(1, mole.currentboost[0], 4);
    }

    [Fact]
    public void CoreMilestonesPayResourcesWithoutTotalsAndUnlockTheirOwnSkins()
    {
        string file = Fresh();
        MilestoneManager mile = Play.Find<MilestoneManager>();
        ResourceManager res = Play.Find<ResourceManager>();
        // Five broken cores pass five core milestones in one go.
        res.corestotal = 5;
        Play.Frames(6);
        // Core rewards 0..4: coins, damage, stone, fuel, the bulldozer skin.
        Assert.Equal(5, mile.corebrokenlevel);
        // The stone reward is amountC[2] and goes to the amount only; the skin is unlocked in
        // unlockedC, not in the block milestones' unlocked.
        Assert.Equal(mile.amountC[2], res.resourceamount[0]);
        Assert.Equal(0, res.resourcetotal[0]);
        Assert.Equal(1, mile.unlockedC[1]);
        Assert.Equal(0, mile.unlocked[1]);
        Restart(file);
        // unlockedC survives the restart.
        Assert.Equal(1, Play.Find<MilestoneManager>().unlockedC[1]);
    }

    [Fact]
    public void MasteryStopsAtLevel29WhateverTheTotal()
    {
        Play.ToMap();
        MasteryManager mas = Play.Find<MasteryManager>();
        // A million stone is far past every threshold, yet the level stops at 29, the popup reads
        // [30] and price is 29 × 5 = 145.
        Play.Find<ResourceManager>().AddValue(0, 1e6f);
        Play.Frames(110);
        Assert.Equal(29, mas.currentlevel[0]);
        Assert.Equal("mastery unlocked [30]", mas.levelshow.text);
        Assert.Equal(29 * 5, mas.price[0]);
        Play.Do("button masterytab ButtonDo.On", "button mastery MasteryUI.Litty", "frames 1");
        // The mastery row marks the ore as maxed.
        Assert.EndsWith("[MAX]", Play.Find<OreMaster>().priceT.text);
    }

    [Fact]
    public void MasteryOnAnotherPlanetWorksOnThatPlanetsOres()
    {
        Play.ToMap();
        MasteryManager mas = Play.Find<MasteryManager>();
        // 100 coins pay Rubble's $100 price, and the second press travels.
        Play.Find<ResourceManager>().coins = 100;
        // Durability mastery of 100 on ore type 3 must leave every non-core block of that type on
        // Rubble with under 0.01 health.
        mas.durable[3] = 100;
        Play.Do("click Rubble", "frames 3", "button buy TravelUI.BuyOrTravel", "button buy TravelUI.BuyOrTravel", "frames 80");
        blockdata[] iron = GameObject.FindGameObjectsWithTag("block").Select(b => b.GetComponent<blockdata>()).Where(b => b.type == 3 && b.name != "core").ToArray();
        Assert.NotEmpty(iron);
        Assert.All(iron, b => Assert.True(b.maxhealth < 0.01f));
    }
}
