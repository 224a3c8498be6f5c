/*
 * Unlocks Steam achievements from game progress. Each frame while Steam is initialised, it
 * compares stat.returnNumber(7), blocks broken, total cores and coins against fixed thresholds. It
 * calls SetAchievement for every threshold reached, so one value can unlock several achievements
 * at once. tutorialstarter also calls SetAchievement directly.
 */
using UnityEngine;
using Steamworks;
using TMPro;
public class steamachievementmanager : MonoBehaviour
{
    public ResourceManager res;
    public MilestoneManager mile;
    public Stats stat;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (SteamManager.Initialized)
        {
            // The checks are independent ifs rather than else-ifs, so a value of 4 sets vision,
            // vision 2 and vision 3 in the same frame.
            if(stat.returnNumber(7) >= 2)
            {
                SetAchievement("vision");
            }
            if (stat.returnNumber(7) >= 3)
            {
                SetAchievement("vision 2");
            }
            if (stat.returnNumber(7) >= 4)
            {
                SetAchievement("vision 3");
            }
            if (stat.returnNumber(7) >= 5)
            {
                SetAchievement("vision 4");
            }
            if (stat.returnNumber(7) >= 6)
            {
                SetAchievement("vision 5");
            }
            if (mile.blocksbroken >= 1000)
            {
                SetAchievement("1000 blocks");
            }
            if (mile.blocksbroken >= 100000)
            {
                SetAchievement("100K blocks");
            }
            if (mile.blocksbroken >= 1000000)
            {
                SetAchievement("1M blocks");
            }
            if (mile.blocksbroken >= 10000000)
            {
                SetAchievement("10M blocks");
            }
            if (res.corestotal >= 1)
            {
                SetAchievement("1 core");
            }
            if (res.corestotal >= 10)
            {
                SetAchievement("10 core");
            }
            if (res.corestotal >= 50)
            {
                SetAchievement("50 core");
            }
            if (res.corestotal >= 500)
            {
                SetAchievement("500 core");
            }
            // The coin thresholds step up by a factor of 1000, from 1e6 to 1e15.
            if (res.coins >= 1e+6)
            {
                SetAchievement("1M coins");
            }
            if (res.coins >= 1e+9)
            {
                SetAchievement("1B coins");
            }
            if (res.coins >= 1e+12)
            {
                SetAchievement("1T coins");
            }
            if (res.coins >= 1e+15)
            {
                SetAchievement("1Q coins");
            }
        }
    }
    public void SetAchievement(string name)
    {
        if (SteamManager.Initialized)
        {
            bool achieved;
            // The current state is read first, so stats are stored only once per achievement.
            // Later calls for a name that is already unlocked do nothing.
            SteamUserStats.GetAchievement(name, out achieved);
            if (achieved == false)
            {
                SteamUserStats.SetAchievement(name);
                SteamUserStats.StoreStats();
                // The unlock is also recorded locally, as a PlayerPrefs flag named after the
                // achievement with the suffix added.
                PlayerPrefs.SetInt(name + "achievment", 1);
            }
        }
    }
}
