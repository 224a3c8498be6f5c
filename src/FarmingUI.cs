/*
 * Rebuilds the seed list when ITTY is called. It clears the rows under spawn, then adds one row
 * per resource that has seeds or upgrades, telling each row its resource index.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class FarmingUI : MonoBehaviour
{
    public GameObject farmingUIPrefab;
    public Transform spawn;
    public FarmingSystem farm;
    public void ITTY()
    {
        farm = FindObjectOfType<FarmingSystem>(); 
        foreach (Transform child in spawn)
        {
            // Destroy takes effect at frame end, so the old rows sit beside the new ones until
            // then.
            Destroy(child.gameObject);
        }
        for (int i = 0; i < farm.resources.Length; i++)
        {
            if(farm.seeds[i] > 0 || farm.seedupgrades[i] >0)
            {
                GameObject row = Instantiate(farmingUIPrefab, farmingUIPrefab.transform.position, farmingUIPrefab.transform.rotation);
                row.transform.SetParent(spawn);
                row.transform.localScale = new Vector3(1f, 1f, 1f);
                row.GetComponent<FarmingUISingle>().type = i;

            }
        }
    }
}
