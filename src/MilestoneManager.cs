/*
 * Runs two milestone ladders, one on blocksbroken and one on the resource manager's corestotal,
 * each defined by parallel inspector arrays of threshold, reward name, amount and reward type.
 * Each physics step FixedUpdate checks the current rung of both ladders, grants its reward into
 * ResourceManager, Stats or the skin unlock arrays, advances the level and saves. It also shows
 * progress text while stat 54 is at least 1 and the main game scene object is active. Progress
 * lives in PlayerPrefs: Start loads it once the first-load flag exists, otherwise writes the
 * inspector defaults, and Save also runs every five seconds.
 */
using UnityEngine;
using TMPro;
public class MilestoneManager : MonoBehaviour
{
     public ResourceManager res;
    public Stats stats;
    public float blocksbroken;
    public int blocksbrokenlevel;
    public int skinselected;

    /// <summary>
    /// Threshold per block milestone; reward, amount and type are read with the same index, so each
    /// must be at least as long as this array.
    /// </summary>
    public float[] blocksbrokenneed;
    public string[] reward;
    public float[] amount;
    /// <summary>
    /// Reward kind per rung: 0 adds coins or a named resource, 1 adds a stat by name, 2 unlocks the
    /// skin whose name matches the reward string.
    /// </summary>
    public int[] type;

    public Sprite[] boostsprites;
    public Sprite[] skins;
    public string[] skinnames;
    public int[] unlocked;



    public int corebrokenlevel;
    /// <summary>
    /// Core ladder thresholds, compared against res.corestotal; rewardC, amountC and typeC share
    /// its indexes the same way.
    /// </summary>
    public float[] blocksbrokenneedC;
    public string[] rewardC;
    public float[] amountC;
    public int[] typeC;

    public Sprite[] skinsC;
    public string[] skinnamesC;
    public int[] unlockedC;

    /// <summary>
    /// Seconds since the last timed save; reset to zero each time it reaches 5.
    /// </summary>
    public float savedel;
    public TextMeshProUGUI currentB;
    public TextMeshProUGUI nextrewardT;
    public TextMeshProUGUI currentBC;
    public TextMeshProUGUI nextrewardTC;

    public GameObject showG;
    public GameObject maingamesecene;

    private void Awake()
    {
       
    }
    void Start()
    {
         res = FindObjectOfType<ResourceManager>();
        stats = FindObjectOfType<Stats>();
        // PlayerPrefs returns 0 for a missing key, so a first run falls to Save, which stores the
        // current fields and sets the flag to 1.
        if (PlayerPrefs.GetFloat("firstloadMile") == 1)
        {
            Load();
        }
        else
        {
            Save();
        }

        
    }
    private void FixedUpdate()
    {
        if (stats.returnNumber(54) >= 1)
        {
            if (maingamesecene.activeSelf)
            {
                showG.SetActive(true);
                // Once the level reaches the array length every rung is done and
                // reward[blocksbrokenlevel] would be out of range, so only MAX is shown.
                if (blocksbrokenlevel < blocksbrokenneed.Length)
                {
                    currentB.text = "current blocks: " + blocksbroken;
                    nextrewardT.text = "next reward: " + reward[blocksbrokenlevel];
                }
                else { currentB.text = "MAX"; }

                currentBC.text = "current cores: " + res.corestotal;
                if (corebrokenlevel < blocksbrokenneedC.Length)
                {
                    nextrewardTC.text = "next reward: " + rewardC[corebrokenlevel];
                }
                else
                {
                    nextrewardTC.text = "MAX";
                }
            }
            else
            {
                showG.SetActive(false);
            }
        }


        savedel += Time.deltaTime;
        if (savedel >= 5)
        {
            Save();
            savedel = 0;
        }




        // At most one rung per ladder is granted per physics step: if blocksbroken jumps from 0
        // past thresholds 10 and 50, the first step pays rung 0 and the next step pays rung 1.
        if (blocksbrokenlevel < blocksbrokenneed.Length)
        {
            if (blocksbroken >= blocksbrokenneed[blocksbrokenlevel])
            {

                if (type[blocksbrokenlevel] == 0)
                {
                    if (reward[blocksbrokenlevel] == "coins")
                    {
                        res.coins += amount[blocksbrokenlevel];
                    }
                    else
                    {
                        res.AddValue(res.returnID(reward[blocksbrokenlevel]), amount[blocksbrokenlevel], false, false);
                    }
                }
                if (type[blocksbrokenlevel] == 1)
                {
                    stats.AddValue(reward[blocksbrokenlevel], amount[blocksbrokenlevel]);
                }
                if (type[blocksbrokenlevel] == 2)
                {
                    for (int i = 0; i < skinnames.Length; i++)
                    {
                        if (reward[blocksbrokenlevel] == skinnames[i])
                        {
                            unlocked[i] = 1;
                        }
                    }
                }
                // Advancing the level stops the same reward from being paid again on the next
                // step, and saving at once stores the new level without waiting for the
                // five-second save.
                blocksbrokenlevel++;
                Save();
            }
        }


        if (corebrokenlevel < blocksbrokenneedC.Length)
        {
            if (res.corestotal >= blocksbrokenneedC[corebrokenlevel])
            {

                if (typeC[corebrokenlevel] == 0)
                {
                    if (rewardC[corebrokenlevel] == "coins")
                    {
                        res.coins += amountC[corebrokenlevel];
                    }
                    else
                    {
                        res.AddValue(res.returnID(rewardC[corebrokenlevel]), amountC[corebrokenlevel], false, false);
                    }
                }
                if (typeC[corebrokenlevel] == 1)
                {
                    stats.AddValue(rewardC[corebrokenlevel], amountC[corebrokenlevel]);
                }
                if (typeC[corebrokenlevel] == 2)
                {
                    for (int i = 0; i < skinnames.Length; i++)
                    {
                        if (rewardC[corebrokenlevel] == skinnames[i])
                        {
                            unlockedC[i] = 1;
                        }
                    }
                }
                if (corebrokenlevel <= 80)
                {
                    corebrokenlevel++;
                }
                Save();
            }
        }
    }
    /// <summary>
    /// unlocked and unlockedC are written per skin. Blocksbroken milestones beyond the level are
    /// not stored separately.
    /// </summary>
    private void Save()
    {
        PlayerPrefs.SetFloat("milestoneblocks", blocksbroken);
        PlayerPrefs.SetInt("milestoneblockslevel", blocksbrokenlevel);
        PlayerPrefs.SetFloat("firstloadMile", 1);

        PlayerPrefs.SetInt("SkinSelectee", skinselected);
        PlayerPrefs.SetInt("milestonecoreslevel", corebrokenlevel);

        for (int i = 0; i < unlocked.Length; i++)
        {
            PlayerPrefs.SetInt("skin" + i.ToString(), unlocked[i]);
        }
        for (int i = 0; i < unlockedC.Length; i++)
        {
            PlayerPrefs.SetInt("skinC" + i.ToString(), unlockedC[i]);
        }

    }
    private void Load()
    {

        blocksbroken = PlayerPrefs.GetFloat("milestoneblocks");
        blocksbrokenlevel = PlayerPrefs.GetInt("milestoneblockslevel");
        skinselected = PlayerPrefs.GetInt("SkinSelectee");
        corebrokenlevel = PlayerPrefs.GetInt("milestonecoreslevel");

        for (int i = 0; i < unlocked.Length; i++)
        {
            unlocked[i] = PlayerPrefs.GetInt("skin" + i.ToString());
        }
        for (int i = 0; i < unlockedC.Length; i++)
        {
            unlockedC[i] = PlayerPrefs.GetInt("skinC" + i.ToString());
        }
    }
}
