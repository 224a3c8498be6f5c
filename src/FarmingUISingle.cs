/*
 * Shows and edits one resource's farming state, chosen by type, which FarmingUI sets after
 * creating the row. FixedUpdate refreshes the labels from the shared managers. Upgrade, plus and
 * minus change FarmingSystem's arrays directly, and FarmingSystem saves them on its next
 * one-second tick.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FarmingUISingle : MonoBehaviour
{
    public int type;
    public TextMeshProUGUI nameT;
    public TextMeshProUGUI seedsT;
    public TextMeshProUGUI producingT;
    public TextMeshProUGUI seedchanceT;
    public TextMeshProUGUI upgradeT;
    public TextMeshProUGUI prestigeT;
    public  Image iconS;
    public GameObject presG;
    public FarmingSystem farm;
    public Stats stat;
    public MasteryManager mas;
    public ResourceManager res;
   private void Awake()
    {
        farm = FindObjectOfType<FarmingSystem>();
        stat = FindObjectOfType<Stats>();
        mas = FindObjectOfType<MasteryManager>();
        res = FindObjectOfType<ResourceManager>();
    }
   private void FixedUpdate()
    {
        // Same formula as FarmingSystem.Farm, which produces nothing without upgrades; keep both
        // in step.
        producingT.text = "producing per second: " + res.numberconverter(farm.seedupgrades[type] > 0 ? (((stat.returnNumber(6) * mas.doubledrop[type] * Mathf.Pow(farm.seedupgrades[type], 1.7f)) + 1) * (Mathf.Pow(farm.prestige[type], 2.5f)) + 1) : 0);
        upgradeT.text = "upgrade: " + res.numberconverter((Mathf.Pow(farm.seedupgrades[type], 1.5f))) + " seeds";
        nameT.text = farm.resources[type] + " seeds";
        seedsT.text = "seeds: " + res.numberconverter(farm.seeds[type]);
        // Follows the gap used by FarmingSystem.CheckChance; a negative gap shows 100%.
        if(farm.seedchance[type] - stat.returnNumber(38) >= 0f)
        {
            seedchanceT.text = "drop chance: 1/" + res.numberconverter(farm.seedchance[type] - stat.returnNumber(38));
        }
        else
        {
            seedchanceT.text = "drop chance: 100%";
        }
        iconS.sprite = res.resourceSprites[type];
        // The prestige panel is only switched on here, never off, once corestotal reaches 1.
        if (res.corestotal >= 1f)
        {
            presG.SetActive(true);
            prestigeT.text = "prestige: " + farm.prestige[type];
        }
    }

    public void Upgrade()
    {
        // Cost is upgrades^1.5 seeds, so the first upgrade is free (0^1.5 = 0), and going from 4
        // to 5 costs 8.
        if(farm.seeds[type] >= Mathf.Pow(farm.seedupgrades[type], 1.5f))
        {
            farm.seeds[type] -= Mathf.Pow(farm.seedupgrades[type], 1.5f);
            farm.seedupgrades[type]++;
        }
    }
    public void plus()
    {
        if (res.cores >= 1)
        {
            // Each prestige point moves one core from ResourceManager into this resource, and
            // minus hands one back per point, so cores spent here can be recovered.
            farm.prestige[type]++;
            res.cores--;

        }
    }
    public void minus()
    {
        if (farm.prestige[type] > 0 )
        {
            farm.prestige[type]--;
            res.cores++;
        }
    }
}
