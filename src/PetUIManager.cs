/*
 * Rebuilds the pet list. ITTY clears every child of PetUIsmallspawn, then creates one PetShowUI
 * row for each pet whose unlocked flag is 1, setting the row's index before calling its DOIT.
 * selectequip only stores the number it is passed in select.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PetUIManager : MonoBehaviour
{

    public GameObject PetUISmall;
    public Transform PetUIsmallspawn;
    public PetManager pet;
    public int select;
    public void ITTY()
    {
        pet = FindObjectOfType<PetManager>();
        foreach (Transform item in PetUIsmallspawn)
        {
            Destroy(item.gameObject);
        }
        for (int i = 0; i < pet.pets.Length; i++)
        {
            if (pet.unlocked[i] == 1)
            {
                GameObject petsmall = Instantiate(PetUISmall, PetUIsmallspawn.position, PetUIsmallspawn.rotation);
                petsmall.transform.parent = PetUIsmallspawn;
                petsmall.transform.localScale = new Vector3(1, 1, 1);
                petsmall.GetComponent<PetShowUI>().ver = i;
                petsmall.GetComponent<PetShowUI>().DOIT();
            }
        }
    }
    void Update()
    {

    }
    public void selectequip(int numb)
    {
        select = numb;
    }
}
