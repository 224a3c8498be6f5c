/*
 * Builds and feeds the crafting list. Litty replaces the rows under parent with one CraftingThing
 * per recipe whose unlocked value is exactly 1. Update publishes the slider value as craftper, the
 * percentage the rows use to size a craft, and shows the stock of resource 17.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
public class CraftingUI : MonoBehaviour
{
    public CraftingManager craft;
    public GameObject craftG;


    public TextMeshProUGUI craftT;

    public ResourceManager res;

    public Transform parent;

    public Slider craftperS;

    public float craftper;

    public TextMeshProUGUI gemsT;
    public void Litty()
    {
        craft = FindObjectOfType<CraftingManager>();
        res = FindObjectOfType<ResourceManager>();
        
        foreach (Transform child in parent)
        {
            Destroy(child.gameObject);
        }
        for (int i = 0; i < craft.craft.Length; i++)
        {
         
            if (craft.unlocked[i] == 1)
            {
                GameObject show = Instantiate(craftG, craftG.transform.position, craftG.transform.rotation);

                // id and thiscraft are set before AwakeReal, because AwakeReal reads
                // thiscraft.produce for the row's sprite.
                show.GetComponent<CraftingThing>().id = i;
                show.GetComponent<CraftingThing>().thiscraft = craft.craft[i];
                show.transform.SetParent(parent);

                show.transform.localScale = new Vector3(1, 1, 1);
                show.GetComponent<CraftingThing>().AwakeReal();
            }
        }
    }

    private void Update()
    {
        craftper = craftperS.value;
        craftT.text = "craft " + craftper.ToString() + "%";
        // res is assigned in Litty, so Litty must have run, or res been set in the Inspector,
        // before this line can work.
        gemsT.text = res.numberconverter(res.returnNumber(17));
    }
}
