/*
 * Builds the milestone screen: Awake spawns 41 block-ladder rows under spawn, and Update refreshes
 * the block and core counters and the selected-skin preview every frame. The first frame that
 * corestotal reaches 1 it shows milliebooby and spawns 80 core-ladder rows under spawn3, with once
 * stopping a repeat. SkinGen rebuilds the skin buttons under spawn2 from mile.unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class MilestoneUIManager : MonoBehaviour
{
    public GameObject Milestoneui;
    public MilestoneManager mile;
    public Transform spawn;
    public TextMeshProUGUI blocksbrokenT;
    public TextMeshProUGUI coresbrokenT;
    public GameObject skinbutton;
    public Transform spawn2;
    public Transform spawn3;
    public Transform spawn4;
    public Image Skinselected;

    public GameObject milliebooby;
    public bool once;
    private void Awake()
    {
        mile = FindObjectOfType<MilestoneManager>();
        // Rows are filled during Awake, before MilestoneManager.Start loads saved levels, so their
        // done tint catches up in MilestoneUI.Update.
        for (int i = 0; i < 41; i++)
        {

            GameObject row = Instantiate(Milestoneui, spawn.position, spawn.rotation);
            row.GetComponent<MilestoneUI>().ver = i;
            row.GetComponent<MilestoneUI>().typee = 0;
            row.transform.parent = spawn;
            row.transform.localScale = new Vector3(1f, 1f, 1f);
            row.GetComponent<MilestoneUI>().loaditall();
        }
    }
    public void SkinGen()
    {
        // Destroy takes effect at the end of the frame, so old buttons linger until then; each
        // call still creates one button per nonzero unlocked entry, in index order.
        foreach (Transform child in spawn2)
        {
            Destroy(child.gameObject);
        }
        for (int i = 0; i < mile.unlocked.Length; i++)
        {
            if (mile.unlocked[i] != 0)
            {
                GameObject row = Instantiate(skinbutton, spawn2.position, spawn2.rotation);
                row.transform.parent = spawn2;
                row.transform.localScale = new Vector3(1f, 1f, 1f);
                row.GetComponent<skinmanager>().ver = i;
                row.GetComponent<skinmanager>().DOIT();
            }
        }

    }
    // Update is called once per frame
    private void Update()
    {
        blocksbrokenT.text = "blocks broken: " + FindObjectOfType<ResourceManager>().numberconverter(mile.blocksbroken);
        coresbrokenT.text = "cores broken: " + FindObjectOfType<ResourceManager>().numberconverter(FindObjectOfType<ResourceManager>().corestotal);
        // skinselected must be a valid index into mile.skins.
        Skinselected.sprite = mile.skins[mile.skinselected];

        if (!once)
        {
            if (FindObjectOfType<ResourceManager>().corestotal >= 1)
            {
                milliebooby.SetActive(true);
                // The count of 80 must not exceed the core ladder arrays, since each row indexes
                // them by its ver.
                for (int i = 0; i < 80; i++)
                {

                    GameObject row = Instantiate(Milestoneui, spawn.position, spawn.rotation);
                    row.GetComponent<MilestoneUI>().ver = i;
                    row.GetComponent<MilestoneUI>().typee = 1;
                    row.transform.parent = spawn3;
                    row.transform.localScale = new Vector3(1f, 1f, 1f);
                    row.GetComponent<MilestoneUI>().loaditall();
                }
                once = true;
            }
        }
    }
}
