/*
 * Shows one pet's details in a reusable popup and lets the player equip or unequip it; the pet is
 * chosen by the index ver into PetManager.pets. DOIT must run first: it finds the managers, caches
 * the PetData and rebuilds the buff rows. Update then redraws the text, experience sliders, buff
 * rows and equip buttons every frame. click changes enabled[ver] and the shared equiped count,
 * within the cap read from Stats.returnNumber(56).
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class PetPopUp : MonoBehaviour
{
    public int ver;
    public PetData petver;
    public PetManager pet;
    public ResourceManager res;
    public Stats stat;
    public Image icon;
    public TextMeshProUGUI nameT;
    public TextMeshProUGUI descT;
    public TextMeshProUGUI resource1T;
    public Slider resource1S;
    public TextMeshProUGUI resource2T;
    public Slider resource2S;
    public Transform spawn;
    public GameObject buffG;
    public TextMeshProUGUI[] buffT;
    public GameObject equip;
    public GameObject unequip;
    public GameObject cantequip;
    public PetUIManager petsek;
    public void DOIT()
    {
        pet = FindObjectOfType<PetManager>();
        res = FindObjectOfType<ResourceManager>();
        petsek = FindObjectOfType<PetUIManager>();
        stat = FindObjectOfType<Stats>();
        petver = pet.pets[ver];
        // The popup is reused across pets, so the rows from the previous DOIT call are destroyed
        // before new rows are built for the new pet's boost count.
        for (int i = 0; i < buffT.Length; i++)
        {
            Destroy(buffT[i].gameObject);
        }
        buffT = new TextMeshProUGUI[petver.boostamount.Length];
        for (int i = 0; i < petver.boostamount.Length; i++)
        {
            Transform row = Instantiate(buffG, spawn.position, spawn.rotation).transform;
            // Setting parent directly keeps the world position taken from spawn, and the scale is
            // then reset to 1.
            row.parent = spawn;
                    row.localScale = new Vector3(1, 1, 1);
            buffT[i] = row.GetComponent<TextMeshProUGUI>();
        }
    }
    void Update()
    {
        nameT.text = petver.name + "[" + petver.level + "]";
        descT.text = petver.description;
        icon.sprite = petver.icon;
        // Experience needed is starting * (level - 1)^increase; with starting1 10, level 3 and
        // increase1 2 this gives 10 * 2^2 = 40.
        float resource1n = petver.starting1 * Mathf.Pow(petver.level - 1, petver.increase1);
        float resource2n = petver.starting2 * Mathf.Pow(petver.level - 1, petver.increase2);
        resource1T.text = res.resources[petver.resourceneed1] + "";
        resource1S.maxValue = resource1n;
        resource1S.value = petver.resource1;
        resource2T.text = res.resources[petver.resourceneed2] + "";
        resource2S.maxValue = resource2n;
        resource2S.value = petver.resource2;
        // unlock, boostnamere, justone, plus, boostname and currentboost are all read at i, so
        // each needs at least as many entries as boostamount, which sized buffT.
        for (int i = 0; i < buffT.Length; i++)
        {
            if (petver.level >= petver.unlock[i])
            {
                buffT[i].color = new Color32(255, 88, 88, 255);
                // Boost type 6 is shown as a percentage, so a boost of 0.25 is passed to
                // numberconverter as 25; in every branch, plus set to true prints " x " and false
                // prints " + ".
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
                buffT[i].color = new Color32(80, 80, 80, 255);
                buffT[i].text = "[UNLOCKED AT LVL " + petver.unlock[i] + "]";
            }
        }
        // Below the cap, either equip or unequip shows, depending on enabled[ver]. At the cap, an
        // equipped pet still shows unequip and every other pet shows cantequip; for example, with
        // a cap of 3 and 3 pets equipped.
        if (pet.equiped < stat.returnNumber(56))
        {
            cantequip.SetActive(false);
            if (pet.enabled[ver] == 0)
            {
                equip.SetActive(true);
                unequip.SetActive(false);
            }
            else
            {
                equip.SetActive(false);
                unequip.SetActive(true);
            }
        }
        else
        {
            if (pet.enabled[ver] == 1)
            {
                equip.SetActive(false);
                unequip.SetActive(true);
                cantequip.SetActive(false);
            }
            else
            {
                equip.SetActive(false);
                unequip.SetActive(false);
                cantequip.SetActive(true);
            }
        }
    }
    public void click()
    {
        // At the cap only unequipping is allowed, so equiped is raised only while it is below the
        // cap.
        if (pet.equiped < stat.returnNumber(56))
        {
            if (pet.enabled[ver] == 0)
            {
                FindObjectOfType<PetUIManager>();
                pet.enabled[ver] = 1;
                pet.equiped++;
                }
            else
            {
                FindObjectOfType<PetUIManager>();
                pet.enabled[ver] = 0;
                pet.equiped--;
            }
        }
        else
        {
            if (pet.enabled[ver] == 1)
            {
                FindObjectOfType<PetUIManager>();
                pet.enabled[ver] = 0;
                pet.equiped--;
            }
        }
    }
}
