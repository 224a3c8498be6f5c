/*
 * Tracks per-resource amounts, lifetime totals, coins and cores. It loads them from PlayerPrefs in
 * Start and writes them back about every two seconds from FixedUpdate. Resources are addressed by
 * index into parallel arrays, and returnID maps a resource name to that index. AddValue is the
 * entry point for gains: it scales the amount by enabled pet boosts, feeds the pets' resource
 * counters, and can raise a collection pop-up through Collect. Update shows coins and cores
 * through numberconverter.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class ResourceManager : MonoBehaviour
{
    public float coins;
    public float cores;
    public float corestotal;
    public GameObject showto;
    /// <summary>
    /// Names that double as PlayerPrefs keys; resourceamount, price, resourceSprites, resourcetotal
    /// and masteryTimes are indexed in step with it and must be at least as long.
    /// </summary>
    public string[] resources;
    public float[] resourceamount;
    public float[] price;
    public Sprite[] resourceSprites;
    public float[] resourcetotal;
    public float[] masteryTimes;
    public float[] prestigeneed;
    public GameObject Collected;
    public Transform CollectedParent;
    /// <summary>
    /// Slots for live pop-ups; a null entry is a free slot, and the list's size caps how many
    /// pop-ups are tracked at once.
    /// </summary>
    public List<CollectionUI> lastcollect;

    public TextMeshProUGUI coinsT;
    public TextMeshProUGUI coresT;

    public Sprite coinSprite;

    /// <summary>
    /// Seconds since the last save, reset after each save in FixedUpdate.
    /// </summary>
    float savedel;

    public PetManager pets;
    public Stats stat;
    public MasteryManager mas;

    public Drill drl;

    /// <summary>
    /// Thresholds and suffixes for numberconverter; noteynumbers needs ten ascending entries and
    /// noteynames at least nine.
    /// </summary>
    public string[] noteynames;
    public float[] noteynumbers;
    private void Awake()
    {
        
    }
    // Start is called before the first frame update
    void Start()
    {
        pets = FindObjectOfType<PetManager>();
        stat = FindObjectOfType<Stats>();
        mas = FindObjectOfType<MasteryManager>();
        coins = PlayerPrefs.GetFloat("coins");
        cores = PlayerPrefs.GetFloat("cores");
        corestotal = PlayerPrefs.GetFloat("corestotal");

        // When a key is missing, zeros are written, but the array keeps its serialized value,
        // which the next Save then stores.
        for (int i  = 0; i < resources.Length; i++)
        {
            if (PlayerPrefs.HasKey(resources[i])  == true)
            {
                resourceamount[i] = PlayerPrefs.GetFloat(resources[i]);
                resourcetotal[i] = PlayerPrefs.GetFloat(resources[i] + "total");
            }
            else
            {
                PlayerPrefs.SetFloat(resources[i], 0);
                PlayerPrefs.SetFloat(resources[i] + "total", 0);
            }
            
        }
    }

    /// <summary>
    /// The multiplier starts at 1 and grows by each matching boost of each enabled pet, e.g. amount
    /// 50 with boosts 0.5 and 0.25 gives extra 1.75 and adds 87.5. The pets' own resource counters
    /// get the unboosted amount / 1000 instead, here 0.05.
    /// </summary>
    public void AddValue(int id, float amount, bool collect = true, bool addtototal = true)
    {
        float extra = 1;
            for (int i = 0; i < pets.enabled.Length; i++)        //Decides the extra value based on pets enabled
            {
                if (pets.enabled[i] == 1)               
                {
                    for (int k = 0; k < pets.pets[i].boostamount.Length; k++)
                    {
                        // returnID yields 0 for an unknown name, so such a boost counts toward
                        // resource 0.
                        if (returnID(pets.pets[i].boostname[k]) == id)
                        {
                            extra += pets.pets[i].currentboost[k];
                        }
                    }
                    if(pets.pets[i].resourceneed1 == id)
                    {
                        pets.pets[i].resource1 += amount / 1000;
                    }
                    if (pets.pets[i].resourceneed2 == id)
                    {
                        pets.pets[i].resource2 += amount / 1000;
                    }
                }
            }
        
        if (addtototal)                   //Adds to the total amount of resource collected
        {
            resourcetotal[id] += amount * extra;
        }
        if (collect)                      //Shows the collection pop up
        {           
            Collect(this, id, amount * extra);
            // drl is found in FixedUpdate, so gains made before then are not recorded on the
            // drill.
            if (drl != null)
            {
                drl.collecte[id] += amount * extra;
            }
        }
        resourceamount[id] += amount * extra;
    }
    public Sprite returnSprite(int id)
    {
        return resourceSprites[id];
    }
    public float returnNumber(int id)
    {
        return resourceamount[id];
    }
    public float returnPrice(int id)
    {
        return price[id];
    }
    public float returnMaster(int id)
    {
        return masteryTimes[id];
    }
    /// <summary>
    /// Linear search that returns the first matching index, or 0 when nothing matches, which looks
    /// the same as the first resource.
    /// </summary>
    public int returnID(string id)
    {
        for (int i = 0; i < resources.Length; i++)
        {
            if (resources[i] == id)
            {
                return i;
            }
        }
        return 0;
    }
    void Collect(ResourceManager res, int type, float amount)
    {
        //This code collects the resources that it is passed so that this UI pop up will show
        bool there = false;
        // An existing pop-up for the same type absorbs the amount instead of spawning another.
        for (int i = 0; i < lastcollect.Count; i++)
        {
            // Unity's overloaded equality makes destroyed pop-ups compare equal to null, so a slot
            // frees up once the three-second Destroy below has run.
            if (lastcollect[i] != null)
            {
                if (lastcollect[i].type == type)
                {
                    lastcollect[i].added += amount;
                    there = true;
                }
            }
        }
        if (there == false)
        {
            GameObject g = Instantiate(Collected, Collected.transform.position, Collected.transform.rotation);
            g.transform.SetParent(CollectedParent);
            CollectionUI cui = g.GetComponent<CollectionUI>();
            cui.type = type;
            cui.name = resources[type];
            cui.icon.sprite = resourceSprites[type];
            cui.set = true;
            cui.res = this;
            g.transform.localScale = new Vector3(1, 1, 1);

        cui.added += amount;
        cui.mas = mas;

        // Stores the new pop-up in the first free slot; setting i past Count ends the loop so only
        // one slot is taken. If no slot is free, the pop-up still shows but later gains are not
        // merged into it.
        for (int i = 0; i < lastcollect.Count; i++)
        {
            if (lastcollect[i] == null)
            {
                lastcollect[i] = cui;
                i = lastcollect.Count + 1;
            }
        }
           Destroy(g, 3);
        }
       
    }

    // Update is called once per frame
    void Update()
    {
        coinsT.text = "$" + numberconverter(coins);
        // Once any core has been earned, the cores text and showto stay active; nothing here hides
        // them again.
        if (corestotal >= 1)        //Turns on the button turning cores back into coins
        {
            coresT.text = "cores: " + numberconverter(cores);
            showto.SetActive(true);
        }
    }
    private void FixedUpdate()          //Saves the game
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so this saves about every
        // two seconds of game time.
        savedel += Time.deltaTime;
        if (savedel >= 2f)
        {
            Save();
            savedel = 0;
        }
        // Looks for a Drill on every fixed step while SampleScene is active and none is held.
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("SampleScene") && drl == null)
        {
            drl = FindObjectOfType<Drill>();
        }
    }
    //Takes in a float and converts it to a short string with a suffix
    public string numberconverter(float numb)
    {
        // The band starting at noteynumbers[j] rounds numb / noteynumbers[j-1] (numb itself for j
        // = 0), then divides by noteynumbers[0].
        if (numb >= noteynumbers[0] && numb < noteynumbers[1])
        {
            return (Mathf.Round(numb) / noteynumbers[0]) + "K";

        }else if (numb >= noteynumbers[1] && numb < noteynumbers[2])
        {
            return (Mathf.Round(numb/ noteynumbers[0]) / noteynumbers[0]) + "M";

        }
        else if (numb >= noteynumbers[2] && numb < noteynumbers[3])
        {
            return (Mathf.Round(numb / noteynumbers[1]) / noteynumbers[0]) + "B";

        }
        else if (numb >= noteynumbers[3] && numb < noteynumbers[4])
        {
            return (Mathf.Round(numb / noteynumbers[2]) / noteynumbers[0]) + "T";

        }
        else if (numb >= noteynumbers[4] && numb < noteynumbers[5])
        {
            return (Mathf.Round(numb / noteynumbers[3]) / noteynumbers[0]) + "Q";

        }
        else if (numb >= noteynumbers[5] && numb < noteynumbers[6])
        {
            // From this band on, the suffix comes from noteynames, at the same index as the band's
            // lower threshold.
            return (Mathf.Round(numb / noteynumbers[4]) / noteynumbers[0]) + noteynames[5];

        }
        else if (numb >= noteynumbers[6] && numb < noteynumbers[7])
        {
            return (Mathf.Round(numb / noteynumbers[5]) / noteynumbers[0]) + noteynames[6];

        }
        else if (numb >= noteynumbers[7] && numb < noteynumbers[8])
        {
            return (Mathf.Round(numb / noteynumbers[6]) / noteynumbers[0]) + noteynames[7];

        }
        else if (numb >= noteynumbers[8] && numb < noteynumbers[9])
        {
            return (Mathf.Round(numb / noteynumbers[7]) / noteynumbers[0]) + noteynames[8];

        }
        else
        {
            // Values below noteynumbers[0], at or above noteynumbers[9], or negative land here and
            // keep one decimal: 12.345 becomes Mathf.Round(123.45) / 10 = 12.3.
            return (Mathf.Round(numb * 10) / 10) + "";
        }
    }
    //Saves all the resource and each of their totals and coins and cores
    void Save()
    {
        // Writes the same keys Start reads, so the two must stay in step.
        for(int i = 0; i < resources.Length; i++)
        {
            PlayerPrefs.SetFloat(resources[i], resourceamount[i]);
            PlayerPrefs.SetFloat(resources[i] + "total", resourcetotal[i]);
        }
        PlayerPrefs.SetFloat("coins", coins);
        PlayerPrefs.SetFloat("cores", cores);
        PlayerPrefs.SetFloat("corestotal", corestotal);
    }
}
