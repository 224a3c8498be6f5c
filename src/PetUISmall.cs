/*
 * A compact pet row for the pet index ver that shows the name or "[MAX]", the icon, the names of
 * the two required resources and two experience bars. Start caches PetManager, the PetData at
 * pets[ver] and ResourceManager, so ver must be set before Start runs. Update then redraws
 * everything from that data each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PetUISmall : MonoBehaviour
{
    public PetManager pet;
    public int ver;
    public TextMeshProUGUI nameT;
    public TextMeshProUGUI resource1;
    public TextMeshProUGUI resource2;
    public TextMeshProUGUI resourcexp1;
    public TextMeshProUGUI resourcexp2;
    public Image icon;
    public Slider resource1S;
    public Slider resource2S;
    public ResourceManager res;
    public PetData thispet;
    void Start()
    {
        pet = FindObjectOfType<PetManager>();
        thispet = pet.pets[ver];
        res = FindObjectOfType<ResourceManager>();
    }

    void Update()
    {
        // Each bar's maximum is starting * (level - 1)^increase; for example, with starting 5,
        // level 5 and increase 1 this is 5 * 4^1 = 20.
        float resource1n = thispet.starting1 * Mathf.Pow(thispet.level - 1, thispet.increase1);
        float resource2n = thispet.starting2 * Mathf.Pow(thispet.level - 1, thispet.increase2);
        if (thispet.level < thispet.maxlevel)
        {
            nameT.text = thispet.name + "[" + thispet.level + "]";
        }
        else
        {
            nameT.text = thispet.name + "[MAX]";
        }
        icon.sprite = thispet.icon;
        resource1.text = res.resources[thispet.resourceneed1];
        resource2.text = res.resources[thispet.resourceneed2];
        resource1S.maxValue = resource1n;
        resource1S.value = thispet.resource1;
        resource2S.maxValue = resource2n;
        resource2S.value = thispet.resource2;
    }
}
