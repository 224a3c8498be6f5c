/*
 * Rebuilds a summary list. SpawnAll clears the container, then adds one entry for each resource
 * with a positive collected amount, showing its sprite and formatted count. Index i in
 * allcollected must match the sprite order in ResourceManager.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
public class CollectionUI1 : MonoBehaviour
{
    public float[] allcollected;
    public Drill dirl;
    public GameObject shwoen;
    public ResourceManager res;

    public Transform paren;
    public void SpawnAll()
    {
        foreach (Transform child in paren)
        {
            Destroy(child.gameObject);
        }

        res = FindObjectOfType<ResourceManager>();
        for (int i = 0; i < allcollected.Length; i++)
        {
            if (allcollected[i] > 0)
            {
                GameObject show = Instantiate(shwoen, shwoen.transform.position, shwoen.transform.rotation);
                show.transform.SetParent(paren);

                // SetParent keeps world scale by default, so the clone's scale is reset to 1 under
                // its new parent.
                show.transform.localScale = new Vector3(1, 1, 1);
                show.transform.GetChild(0).GetComponent<Image>().sprite = res.resourceSprites[i];
                show.GetComponent<TextMeshProUGUI>().text = " collected: " + res.numberconverter(allcollected[i]);

            }
        }
    }
}
