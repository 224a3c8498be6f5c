/*
 * Litty rebuilds the mastery list. It clears parentor's children and adds one row from the ore
 * prefab for each resource with a lifetime total above zero. Each row's first child OreMaster
 * receives that resource's name, price, index and sprite, plus references back to this and the
 * ResourceManager. Update copies the sell slider into sell and its label each frame.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MasteryUI : MonoBehaviour
{
    public GameObject ore;
    public Transform parentor;
    public Slider sellS;
    public float sell;
    public TextMeshProUGUI sellT;
    public void Litty()
    {
        ResourceManager res = GameObject.FindGameObjectWithTag("resourceman").GetComponent<ResourceManager>();

        foreach (Transform t in parentor)
        {
            Destroy(t.gameObject);
            
        }
        for (int i = 0; i < res.resources.Length; i++)
        {
            if (res.resourcetotal[i] >0)
            {
                
                GameObject row = Instantiate(ore, ore.transform.position, ore.transform.rotation);
                // SetParent keeps the world scale by adjusting localScale, so the scale is set
                // back to 1 below.
                row.transform.SetParent(parentor);
                row.transform.GetChild(0).GetComponent<OreMaster>().res = res;
                row.transform.GetChild(0).GetComponent<OreMaster>().master = this;
                row.transform.GetChild(0).GetComponent<OreMaster>().name = res.resources[i];
                row.transform.GetChild(0).GetComponent<OreMaster>().price = res.price[i];
                row.transform.GetChild(0).GetComponent<OreMaster>().type = i;
                row.transform.localScale = new Vector3(1, 1, 1);
                row.transform.GetChild(0).GetComponent<OreMaster>().sprite.sprite = res.returnSprite(i);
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
