/*
 * Tracks per-resource mastery levels and sums their drop, durability and sell-price percentages,
 * which Generation reads when building blocks. Start takes the resource names from
 * ResourceManager, sizes the arrays to match and loads the stored prestige. Once per second,
 * FixedUpdate compares each resource's lifetime total with its next level threshold, scaled by
 * masteryTimes. When the total reaches the threshold, it raises the level, adds that level's
 * bonuses and fills the popup. Save and Load keep prestige per resource index.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MasteryManager : MonoBehaviour
{
    public string[] IDs;
    public float[] levels;
    public float[] leveldoubledrop;
    public float[] leveldurable;
    public float[] levelprice;

    public float[] doubledrop;
    public float[] durable;
    public float[] price;
    public float[] prestige;

    public int[] currentlevel;

    public GameObject masterypopup;

    public TextMeshProUGUI levelshow;
    public TextMeshProUGUI masteryname;
    public TextMeshProUGUI doubledropT;
    public TextMeshProUGUI durableT;
    public TextMeshProUGUI priceT;
    public Image Icon;
    float delay;
    bool stop=false;
    private void Awake()
    {
    }
    private void Start()
    {
        IDs = GameObject.FindGameObjectWithTag("resourceman").GetComponent<ResourceManager>().resources;

        // Arrays are rebuilt, and stored prestige loaded, only when the lengths differ; arrays
        // that already match keep their current values.
        if (doubledrop.Length != IDs.Length)
        {
            doubledrop = new float[IDs.Length];
            durable = new float[IDs.Length];
            price = new float[IDs.Length];
            currentlevel = new int[IDs.Length];
            prestige = new float[IDs.Length];
            Load();
        }
           
        
    }

    private void FixedUpdate()
    {
        delay += Time.deltaTime;
        if (delay >= 1)
        {
            ResourceManager rsm = GameObject.FindGameObjectWithTag("resourceman").GetComponent<ResourceManager>();
            for (int i = 0; i < IDs.Length; i++)
            {
                // Levels stop at 29, and the bonus tables are read at index currentlevel after the
                // increment, so they need at least 30 entries.
                if (currentlevel[i] < 29)
                {
                    // Threshold example: levels[2] = 500 and masteryTimes 2 require a total of
                    // 1000.
                    if (rsm.resourcetotal[i] >= levels[currentlevel[i]] * rsm.masteryTimes[i] && currentlevel[i] != levels.Length && !stop && currentlevel[i] != levels.Length)
                    {
                        masterypopup.SetActive(false);
                        // Turning the popup off and on re-runs its enable handling even when it is
                        // already visible.
                        masterypopup.SetActive(true);
                        masteryname.text = rsm.resources[i];
                        Icon.sprite = rsm.returnSprite(i);
                        if (currentlevel[i] != levels.Length - 1)
                        {
                            // This can raise several levels in a single check when the total
                            // already covers more than one threshold, up to the cap of 29.
                            for (int j = 0; j < levels.Length; j++)
                            {

                                if (rsm.resourcetotal[i] >= levels[currentlevel[i]] * rsm.masteryTimes[i] && currentlevel[i] < 29 && !stop)
                                {
                                    currentlevel[i]++;
                                    // The drop gain is scaled by this resource's prestige: a level
                                    // gain of 5 with prestige 2 adds 5 + 10 = 15. Bonuses use the
                                    // new level's entry, so entry 0 is never added.
                                    doubledrop[i] += leveldoubledrop[currentlevel[i]]+(leveldoubledrop[currentlevel[i]]*prestige[i]);
                                    durable[i] += leveldurable[currentlevel[i]];
                                    price[i] += levelprice[currentlevel[i]];
                                    levelshow.text = "mastery unlocked [" + ((currentlevel[i] + 1).ToString()) + "]";
                                    doubledropT.text = "drop multiplier +" + (leveldoubledrop[currentlevel[i]]).ToString() + "%";
                                    durableT.text = "durability -" + (leveldurable[currentlevel[i]]).ToString() + "%";
                                    priceT.text = "sell price +" + (levelprice[currentlevel[i]]).ToString() + "%";

                                }
                            }
                        }
                        else
                        {
                            // stop is one flag shared by all resources: once any resource reaches
                            // level levels.Length - 1, no resource levels further.
                            stop = true;
                        }

                    }
                }
                
            }



            delay = 0;
        }
    }
    public void Save()
    {
        for (int i = 0; i < prestige.Length; i++)
        {
            // Keys are a fixed prefix plus the index, so stored values follow resource order, not
            // names.
            PlayerPrefs.SetFloat("prestigeejeje" + i.ToString(), prestige[i]);
        }
    }
    void Load()
    {
        for (int i = 0; i < prestige.Length; i++)
        {
            prestige[i] = PlayerPrefs.GetFloat("prestigeejeje" + i.ToString());
        }
    }
}
