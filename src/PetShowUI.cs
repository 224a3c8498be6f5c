/*
 * One row in the pet list, bound to the pet index ver. DOIT is called after ver is set; it caches
 * the managers and the PetData, finds the popup panel and creates one buff text per boost. Update
 * redraws the level, experience bars and text, the equipped marker and the buff rows every frame.
 * Click opens the popup, hands it ver and calls its DOIT.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class PetShowUI : MonoBehaviour
{
    public int ver;
    public PetData petver;
    public PetManager pet;
    public ResourceManager res;
    public Stats stat;
    public Image icon;
    public TextMeshProUGUI nameT;
    public TextMeshProUGUI resource1T;
    public Slider resource1S;
    public TextMeshProUGUI resource2T;
    public Slider resource2S;
    public Transform spawn;
    public GameObject buffG;
    public TextMeshProUGUI[] buffT;
    public GameObject showiewowi;
    public GameObject enbal;
    public TextMeshProUGUI resource1xpT;
    public TextMeshProUGUI resource2xpT;

    public void DOIT()
    {
        pet = FindObjectOfType<PetManager>();
        res = FindObjectOfType<ResourceManager>();
        stat = FindObjectOfType<Stats>();
        // The panel is the first child of the object tagged "petpopup"; Click activates it, so the
        // panel may start out inactive.
        showiewowi = GameObject.FindGameObjectWithTag("petpopup").transform.GetChild(0).gameObject;
        petver = pet.pets[ver];
        // Rows are created here with no cleanup because PetUIManager.ITTY builds each row object
        // fresh, after destroying the old row objects.
        buffT = new TextMeshProUGUI[petver.boostamount.Length];
        for (int i = 0; i < petver.boostamount.Length; i++)
        {
            Transform row = Instantiate(buffG, spawn.position, spawn.rotation).transform;
            row.parent = spawn;
            row.localScale = new Vector3(1, 1, 1);
            buffT[i] = row.GetComponent<TextMeshProUGUI>();
        }
    }
    void Update()
    {
        float resource1n = petver.starting1 * Mathf.Pow(petver.level - 1, petver.increase1);
        float resource2n = petver.starting2 * Mathf.Pow(petver.level - 1, petver.increase2);
        // enbal marks a pet that is currently equipped, meaning enabled[ver] is 1.
        if (pet.enabled[ver] == 1)
        {
            enbal.SetActive(true);
        }
        else
        {
            enbal.SetActive(false);
        }
        // At maxlevel or above, the level number is replaced by "[MAX]"; for example, level 10 of
        // 10 shows "Name[MAX]".
        if (petver.level < petver.maxlevel)
        {
            nameT.text = petver.name + "[" + petver.level + "]";
        }
        else
        {
            nameT.text = petver.name + "[MAX]";
        }
        icon.sprite = petver.icon;
        resource1T.text = res.resources[petver.resourceneed1] + "";
        resource1S.maxValue = resource1n;
        resource1S.value = petver.resource1;
        resource2T.text = res.resources[petver.resourceneed2] + "";
        resource2S.maxValue = resource2n;
        resource2S.value = petver.resource2;
        // Progress is shown as current/required, both passed through numberconverter; required
        // uses the same starting * (level - 1)^increase value as the slider maximum.
        resource1xpT.text = "xp: " + res.numberconverter(petver.resource1) + "/" + res.numberconverter(resource1n);
        resource2xpT.text = "xp: " + res.numberconverter(petver.resource2) + "/" + res.numberconverter(resource2n);
        for (int i = 0; i < buffT.Length; i++)
        {
            if (petver.level >= petver.unlock[i])
            {
                buffT[i].color = new Color32(255,88,88,255);
                if (petver.boostnamere[i] != 6)
                {
                    if (petver.justone[i] == false)
                    {
                        

                        if (petver.plus[i] == true)
                        {
                            buffT[i].text = petver.boostname[i] + " x " + res.numberconverter(petver.currentboost[i]);
                        }
                        else
                        {
                            buffT[i].text = petver.boostname[i] + " + " + res.numberconverter(petver.currentboost[i]);
                        }
                    }
                    else
                    {
                        buffT[i].text = petver.boostname[i] + " = UNLOCKED";
                    }
                }
                else
                {
                    if (petver.plus[i] == true)
                            {
                                buffT[i].text = petver.boostname[i] + " x %" + res.numberconverter(petver.currentboost[i] * 100);
                            }
                            else
                            {
                                buffT[i].text = petver.boostname[i] + " + %" + res.numberconverter(petver.currentboost[i] * 100);
                            }
                }
            }
            else
            {
                buffT[i].color = new Color32(80,80,80,255);
                buffT[i].text = "[UNLOCKED AT LVL " + petver.unlock[i] + "]";
            }
        }
    }
    /// <summary>
    /// The popup's ver must be set before its DOIT runs, because DOIT reads pet.pets[ver] to pick
    /// the pet to show.
    /// </summary>
    public void Click()
    {
        showiewowi.SetActive(true);
        showiewowi.GetComponent<PetPopUp>().ver = ver;
        showiewowi.GetComponent<PetPopUp>().DOIT();
    }
}
