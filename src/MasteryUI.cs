using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists a mastery entry for every resource collected at least once, and shows the sell percentage.
/// </summary>
public class MasteryUI : MonoBehaviour
{
    public GameObject ore;
    public Transform parentor;
    public Slider sellS;
    public float sell;
    public TextMeshProUGUI sellT;
    public void Litty()
    {
        ResourceManager resou = GameObject.FindGameObjectWithTag("resourceman").GetComponent<ResourceManager>();

        // Clears the old entries first, so calling this again does not duplicate them.
        foreach (Transform t in parentor)
        {
            Destroy(t.gameObject);
            
        }
        for (int i = 0; i < resou.resources.Length; i++)
        {
            if (resou.resourcetotal[i] >0)
            {
                
                GameObject j = Instantiate(ore, ore.transform.position, ore.transform.rotation);
                j.transform.SetParent(parentor);
                j.transform.GetChild(0).GetComponent<OreMaster>().res = resou;
                j.transform.GetChild(0).GetComponent<OreMaster>().master = this;
                j.transform.GetChild(0).GetComponent<OreMaster>().name = resou.resources[i];
                j.transform.GetChild(0).GetComponent<OreMaster>().price = resou.price[i];
                j.transform.GetChild(0).GetComponent<OreMaster>().type = i;
                // Reset after SetParent, since reparenting under a UI layout can change the scale.
                j.transform.localScale = new Vector3(1, 1, 1);
                j.transform.GetChild(0).GetComponent<OreMaster>().sprite.sprite = resou.returnSprite(i);
            }
        }


    }
    void Redo()
    {

    }
    private void Update()
    {
        sell = sellS.value;
        sellT.text = "sell " + sell.ToString() + "%";
    }
}
