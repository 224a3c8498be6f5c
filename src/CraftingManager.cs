/*
 * Runs queued crafting in the background and keeps it in PlayerPrefs. CraftingThing.Craft adds
 * batches to currentamount. Once per accumulated second, FixedUpdate adds 0.5 to each active
 * recipe's delay; when the delay reaches timepercraft, it hands up to level items to
 * ResourceManager and saves. types, unlocked, currentamount, resourcedelay and craft are parallel
 * by index.
 */
using UnityEngine;

public class CraftingManager : MonoBehaviour
{
    public CraftingData[] craft;
    public string[] types;
    public float[] currentamount;

    public float[] resourcedelay;

    public float[] unlocked;

    public float[] costmultiplier;
    public ResourceManager res;


    private void Awake()
    {
        
    }
    private void Start()
    {
        
        tick = 0;
        res = FindObjectOfType<ResourceManager>();
        Load();

    }

    float tick;
    private void FixedUpdate()
    {
        tick += Time.deltaTime;
        // tick is reset to zero rather than reduced by one, so any time past one second is
        // dropped.
        if (tick >= 1)
        {
            for (int i = 0; i < currentamount.Length; i++)
            {
                if (currentamount[i] < 0)
                {
                    currentamount[i] = 0;
                }
                if (currentamount[i] > 0)
                {
                    resourcedelay[i] += 0.5f;
                    if (resourcedelay[i] >= craft[i].timepercraft)
                    {
                        resourcedelay[i] = 0;
                        // Delivers level items, or the remainder if that is smaller: level 3 with
                        // 7 queued and timepercraft 1 gives 3, 3, then 1, one delivery every two
                        // ticks.
                        if (currentamount[i] > craft[i].level)
                        {
                            res.AddValue(res.returnID(craft[i].produce), (1 * craft[i].level), false, true);
                            currentamount[i] -= craft[i].level;
                            Save();
                        }
                        else
                        {
                      
                            res.AddValue(res.returnID(craft[i].produce), currentamount[i], false, true);
                            currentamount[i] -= currentamount[i];
                            Save();
                        }
                    }
                }
            }
            tick = 0;
        }
    }
    public void SetValue(string type, float set)
    {
        for (int i = 0; i < types.Length; i++)
        {
            // Every entry whose name matches is set, not only the first.
            if (types[i] == type)
            {
                unlocked[i] = set;
                Save();
            }
        }
    }

    public void Load()
    {
        for (int i = 0; i < types.Length; i++)
        {
            unlocked[i] = PlayerPrefs.GetFloat(types[i] + "unlockedIE");
            currentamount[i] = PlayerPrefs.GetFloat(types[i] + "CurrentBlocks");
            // Missing keys read as 0, so a new or wiped save starts each recipe at level 1; Save
            // then writes these defaults back.
            if (PlayerPrefs.GetFloat(types[i] + "levelseier") != 0)
            {
                craft[i].level = PlayerPrefs.GetFloat(types[i] + "levelseier");
            }
            else craft[i].level = 1;
            
        }
        Save();
    }

    public void Save()
    {
        for (int i = 0; i < types.Length; i++)
        {
            PlayerPrefs.SetFloat(types[i] + "levelseier", craft[i].level);
            PlayerPrefs.SetFloat(types[i] + "unlockedIE", unlocked[i]);
            PlayerPrefs.SetFloat(types[i] + "CurrentBlocks", currentamount[i]);
        }
    }
}
