/*
 * Levels one pet and derives its boosts: every three seconds Update recomputes each boost from the
 * level, spends resource1 and resource2 for at most one level-up, and saves. Level and both
 * resources persist in PlayerPrefs under keys prefixed by the name field, so pets need distinct
 * names; Awake loads them once the pet's saved flag exists.
 */
using UnityEngine;

public class PetData : MonoBehaviour
{
    public string name;
    public Sprite icon;
    public string description;
    public float level;
    public float maxlevel;

    public float[] currentboost;

    public float resource1;
    public float resource2;
    public string[] boostname;
    public int[] boostnamere;
    public float[] boostamount;
    public int[] type;   

    
    public int[] unlock;
    public bool[] justone;
    public bool[] plus;

    public int resourceneed1;
    public float starting1;
    public float increase1;
    public int resourceneed2;
    public float starting2;
    public float increase2;

    
    float loaddel;
    float savedel;
    private void Awake()
    {
        if (PlayerPrefs.GetFloat(name + "savedbefore") == 1)
        {
            Load();
        }
        else
        {
            Save();
        }
    }
    void Update()
    {
        if (level == 0)
        {
            level = 1;
        }
        
        loaddel += Time.deltaTime;
        if (loaddel >= 3)
        {
            for (int i = 0; i < currentboost.Length; i++)
            {
                if( level >= unlock[i])
                {
                    // Boosts grow linearly from their unlock level to maxlevel: boostamount 10,
                    // maxlevel 10 and unlock 3 give 3.75 at level 5 and the full 10 at level 10.
                    currentboost[i] = boostamount[i]/(maxlevel-(unlock[i]-1))* (level - (unlock[i]-1));
                }
                else
                {
                    currentboost[i] = 0;
                }
            }

            // Cost is starting × (level−1)^increase: starting1 100 and increase1 2 cost 400 at
            // level 3; with a positive exponent, level 1 costs nothing.
            if(resource1 >= starting1 * Mathf.Pow(level - 1, increase1) && resource2 >= starting2 * Mathf.Pow(level - 1, increase2) )
            {
                if(level < maxlevel)
                {
                    resource1 -= starting1 * Mathf.Pow(level - 1, increase1);
                    resource2 -= starting2 * Mathf.Pow(level - 1, increase2);
                    level++;
                }
                
            }


            Save();
            loaddel = 0;
        }





    }




    private void Save()
    {
        PlayerPrefs.SetFloat(name + "savedbefore", 1);
        PlayerPrefs.SetFloat(name + "resource1", resource1);
        PlayerPrefs.SetFloat(name + "resource2", resource2);
        PlayerPrefs.SetFloat(name + "level", level);
    }
    private void Load()
    {
        level = PlayerPrefs.GetFloat(name + "level");
        resource1 = PlayerPrefs.GetFloat(name + "resource1");
        resource2 = PlayerPrefs.GetFloat(name + "resource2");
    }
}
