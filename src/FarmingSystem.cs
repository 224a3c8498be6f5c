/*
 * Holds per-resource seed counts, upgrade levels and prestige in arrays sized from
 * ResourceManager's resource list, and loads them from PlayerPrefs in Start. About once a second
 * it pays each upgraded resource into ResourceManager and saves all three arrays back. CheckChance
 * is the entry point for seed drops.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;


public class FarmingSystem : MonoBehaviour
{
    public string[] resources;
    public float[] seedupgrades;
    public float[] seeds;
    public float[] seedchance;
    public float[] prestige;

    public ResourceManager res;
    public Stats stat;
    public MasteryManager mas;
    float delay;
    void Awake()
    {
    }
    void Start()
    {
         res = FindObjectOfType<ResourceManager>();
        stat = FindObjectOfType<Stats>();
        mas = FindObjectOfType<MasteryManager>();
        resources = res.resources;
        seeds = new float[resources.Length];
        seedupgrades = new float[resources.Length];
        prestige = new float[resources.Length];
        for (int i = 0; i < resources.Length; i++)
        {
            // The seedes key alone decides the branch: if it exists, all three values load; if
            // not, zeros are written and the arrays keep their default zeros.
            if (PlayerPrefs.HasKey(resources[i] + "seedes"))
            {
                seeds[i] = PlayerPrefs.GetFloat(resources[i] + "seedes");
                seedupgrades[i] = PlayerPrefs.GetFloat(resources[i] + "seedestotal");
                prestige[i] = PlayerPrefs.GetFloat(resources[i] + "seedesprestige");
            }
            else
            {
                PlayerPrefs.SetFloat(resources[i] + "seedes", 0);
                PlayerPrefs.SetFloat(resources[i] + "seedestotal", 0);
                PlayerPrefs.SetFloat(resources[i] + "seedesprestige", 0);
            }
        }
    }
    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so Farm then Save run about
        // once per second of game time.
        delay += Time.deltaTime;
        if(delay >= 1f)
        {
            Farm();
            delay = 0;
            Save();
        }
    }

    public void CheckChance(int type,Transform spawnpoint)
    {
        if (resources[type] != null)
        {
            // The gap is seedchance minus Stats index 38. A float roll in 0..gap, clamped up to 1,
            // equals 1 only when the roll is at most 1, so seedchance 100 with bonus 0 drops about
            // 1 in 100. Once the bonus passes seedchance, a seed is always added, with no popup.
            if (stat.returnNumber(38) <= seedchance[type])
            {
                if(Mathf.Clamp(Random.Range(0, seedchance[type] - stat.returnNumber(38)),1f,Mathf.Infinity) == 1f)
                {
                    seeds[type] = seeds[type] + 1;
                    spawnT.text = "OBTAINED " + resources[type] + " SEED" ;
                    SpawnShow.SetActive(false);
                    SpawnShow.SetActive(true);
                }
            }
            else
            {
                seeds[type] = seeds[type] + 1;
            }
        }
        return;
    }
    public void Farm()
    {
        for (int i = 0; i < resources.Length; i++)
        {
            if (seedupgrades[i] > 0)
            {
                // Each tick pays ((Stats6 × doubledrop × upgrades^1.7) + 1) × prestige^2.5 + 1.
                // Prestige 0 makes this 1, while 4 upgrades, prestige 1 and both factors at 1 give
                // about 12.56.
                res.AddValue(i, (((stat.returnNumber(6) * mas.doubledrop[i] * Mathf.Pow(seedupgrades[i], 1.7f)) + 1) * (Mathf.Pow(prestige[i], 2.5f)) + 1), false, true);
            }
        }
    }
    void Save()
    {
        for (int i = 0; i < resources.Length; i++)
        {
            PlayerPrefs.SetFloat(resources[i] + "seedes", seeds[i]);
            PlayerPrefs.SetFloat(resources[i] + "seedestotal", seedupgrades[i]);
            PlayerPrefs.SetFloat(resources[i] + "seedesprestige", prestige[i]);
        }

    }
    public GameObject SpawnShow;
    public TextMeshProUGUI spawnT;
}
