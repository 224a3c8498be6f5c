using UnityEngine;

/// <summary>
/// Upgrade stats by index, each named in the inspector so milestones can raise one by name. Saved
/// in PlayerPrefs, like the other managers.
/// </summary>
public class Stats : MonoBehaviour
{
    public string[] statnames;
    public float[] stat;

    private void Awake()
    {
        if (PlayerPrefs.GetFloat("STATSsavedbefore") == 1)
        {
            Load();
        }
        else
        {
            Save();
        }
    }
    public float returnNumber(int id)
    {
        return stat[id];
    }
    public void AddValue(string name, float amount)
    {
        for (int i = 0; i < statnames.Length; i++)
        {
            if (statnames[i] == name)
            {
                stat[i] += amount;
            }
        }
        Save();
    }
    private void Save()
    {
        for (int i = 0; i < stat.Length; i++)
        {
            PlayerPrefs.SetFloat("statsvalue" + i.ToString(), stat[i]);
        }
        PlayerPrefs.SetFloat("STATSsavedbefore", 1);
    }
    private void Load()
    {
        for (int i = 0; i < stat.Length; i++)
        {
            stat[i] = PlayerPrefs.GetFloat("statsvalue" + i.ToString());
        }
    }
}
