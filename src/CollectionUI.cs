/*
 * While set is true, shows one resource line: its name, the amount just added, the current stock,
 * and a slider of the lifetime total against the next mastery threshold.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CollectionUI : MonoBehaviour
{
    public int type;
    public float added;
    public string name;
    public TextMeshProUGUI nameT, amountT, totalT;
    public Slider TOT;
    public Image icon;
    public ResourceManager res;
    public MasteryManager mas;
    public bool set;

    public void FixedUpdate()
    {
        if (set == true)
        {
            int masteryLevel = mas.currentlevel[type];

            nameT.text = name;
            amountT.text = "x" + res.numberconverter(added);
            totalT.text = "[" + res.numberconverter(res.resourceamount[type]) + "]";
            TOT.value = res.resourcetotal[type];
            // The slider's max is the next level's threshold times this resource's factor; at
            // level 2, levels[3] = 100 with factor 1.5 gives 150.
            TOT.maxValue = mas.levels[masteryLevel+1] * res.masteryTimes[type];
        }
    }
}
