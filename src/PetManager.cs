/*
 * Persists the per-pet enabled and unlocked flags and the equiped index in PlayerPrefs, saving
 * every second and loading in Awake once its saved flag exists.
 */
using UnityEngine;


public class PetManager : MonoBehaviour
{
    /// <summary>
    /// petselected and pets are not saved by this class.
    /// </summary>
    public int[] petselected;
    public PetData[] pets;
    public int[] unlocked;
    public int[] enabled;

    public int equiped;

    float del;
    private void Awake()
    {
        if (PlayerPrefs.GetFloat("PETMANAGERsavedbefore") == 1)
        {
            Load();
        }
        else
        {
            Save();
        }
    }
    private void Update()
    {
        del += Time.deltaTime;
        if (del >= 1)
        {
            Save();
            del = 0;
        }
    }
    private void Save()
    {
        // The loop runs over enabled.Length but also indexes unlocked, so unlocked must be at
        // least as long as enabled.
        for (int i = 0; i < enabled.Length; i++)
        {
            PlayerPrefs.SetInt("petmanen" + i.ToString(), enabled[i]);
            PlayerPrefs.SetInt("unlocked"+i.ToString(), unlocked[i]);
        }
        PlayerPrefs.SetFloat("PETMANAGERsavedbefore", 1);
        PlayerPrefs.SetInt("EQUIPEP", equiped);
    }
    private void Load()
    {
        for (int i = 0; i < enabled.Length; i++)
        {
            enabled[i] = PlayerPrefs.GetInt("petmanen" + i.ToString());   
            unlocked[i] = PlayerPrefs.GetInt("unlocked"+i.ToString());
        }
        equiped = PlayerPrefs.GetInt("EQUIPEP");
    }

}
