/*
 * Acts as a skin button: DOIT shows skin ver from the MilestoneManager, and Click selects that
 * skin using the manager DOIT found.
 */
using UnityEngine;
using UnityEngine.UI;
public class skinmanager : MonoBehaviour
{
    public int ver;
    public MilestoneManager mile;
    public Image sself;

    void Awake()
    {
        
    }
    public void DOIT()
    {
        mile = FindObjectOfType<MilestoneManager>();
        sself.sprite = mile.skins[ver];
    }
    public void Click()
    {
        mile.skinselected = ver;
    }
}
