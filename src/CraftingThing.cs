/*
 * Drives one recipe row in the crafting list. CraftingUI creates the row, sets id and thiscraft,
 * and then calls AwakeReal, which finds the managers and the product sprite. Update and
 * FixedUpdate refresh the labels, cost colours and progress slider from CraftingManager's queue.
 * Craft moves ingredients out of ResourceManager into that queue, and Upgrade spends resource 17
 * to raise the recipe level.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CraftingThing : MonoBehaviour
{
    public CraftingData thiscraft;
    public float currentamount;
    public float resourceamount;
    public TextMeshProUGUI nameT, currentamountT, makingT,timepercraftT, upgradecostT;
    public Image profileI;
    public Slider resourcedelayS;
    public ResourceManager res;
    public CraftingManager craft;
    public CraftingUI uiC;

    public TextMeshProUGUI cost1, cost2;
    public Image cost1S, cost2S;

    public int id;
    public void AwakeReal()
    {

        res = FindObjectOfType<ResourceManager>();
        craft = FindObjectOfType<CraftingManager>();
        uiC = FindObjectOfType<CraftingUI>();
        profileI.sprite = res.returnSprite(res.returnID(thiscraft.produce));

    }
    void Update()
    {


        nameT.text = thiscraft.produce + "[" + res.numberconverter(thiscraft.level) + "]";
        upgradecostT.text = "Upgrade: " + res.numberconverter(thiscraft.level * (thiscraft.level * thiscraft.costmultiplier)) + " gems";
        timepercraftT.text = "TimePerCraft: " + res.numberconverter(thiscraft.timepercraft);
        resourcedelayS.maxValue = thiscraft.timepercraft;
        resourcedelayS.value = craft.resourcedelay[id];
        makingT.text = res.numberconverter(craft.currentamount[id]) + "[" + res.numberconverter(GenerateMax((int)uiC.craftper)) + "]";
        currentamountT.text = "[" + res.numberconverter(res.returnNumber(res.returnID(thiscraft.produce))) + "]";
    }

    private void FixedUpdate()
    {
        for (int i = 0; i < thiscraft.resourcesneed.Length; i++)
        {
            // There are only two cost labels, so every requirement after the first writes into
            // cost2.
            TextMeshProUGUI costT = (i == 0) ? cost1 : cost2;
            Image costS = (i == 0) ? cost1S : cost2S;

            costS.sprite = res.returnSprite(res.returnID(thiscraft.resourcesneed[i]));
            // Red when stock is at or below one batch's need, green otherwise. A green label shows
            // the single-batch cost when the slider yields no batches, and otherwise the total for
            // the batches that would be crafted.
            if (res.returnNumber(res.returnID(thiscraft.resourcesneed[i])) <= thiscraft.resourcesneedF[i])
            {
                costT.text = thiscraft.resourcesneed[i] + ": " + res.numberconverter(thiscraft.resourcesneedF[i]);
                costT.color = new Color32(200, 25, 50, 255);
            }
            else if (GenerateMax((int)uiC.craftper) == 0)
            {
                costT.text = thiscraft.resourcesneed[i] + ": " + res.numberconverter(thiscraft.resourcesneedF[i]);
                costT.color = new Color32(25, 200, 50, 255);
            }
            else
            {
                costT.text = thiscraft.resourcesneed[i] + ": " + res.numberconverter(GenerateMax((int)uiC.craftper) * thiscraft.resourcesneedF[i]);
                costT.color = new Color32(25, 200, 50, 255);
            }
        }
    }

    public void Upgrade()
    {
        // The cost is level squared times costmultiplier, and a paid upgrade adds 1.15 times the
        // level: level 2 with multiplier 3 costs 12 and becomes 4.3.
        if (res.returnNumber(17) >= (thiscraft.level * (thiscraft.costmultiplier * thiscraft.level)))
        {
            res.resourceamount[17] -= (thiscraft.level * (thiscraft.costmultiplier * thiscraft.level));
            thiscraft.level += (thiscraft.level * 1.15f);
            craft.Save();
        }
    }
    private float GDC(float num1, float num2)
    {
        float rem = 0f;
        while (num2 != 0)
        {
            rem = num1 / num2;

            num1 = num2;
            num2 = rem;
        }
        return rem;
    }
    public void Craft()
    {

        if (CheckIfCraft(1))
        {
            // CheckIfCraft(1) only ensures one batch; with a low percentage, batches can be 0, and
            // then nothing is queued or spent.
            float batches = GenerateMax((int)uiC.craftper);
            // This queues under thiscraft.id while the row displays craft.currentamount[id], so
            // each CraftingData.id must equal its position in CraftingManager.craft.
            craft.currentamount[thiscraft.id] += batches;
            for (int i = 0; i < thiscraft.resourcesneed.Length; i++)
            {
                res.resourceamount[res.returnID(thiscraft.resourcesneed[i])] -= batches * thiscraft.resourcesneedF[i];
                if (res.resourceamount[res.returnID(thiscraft.resourcesneed[i])] < 0f) { res.resourceamount[res.returnID(thiscraft.resourcesneed[i])] = 0; }
            }
        }

    }
    public float GenerateMax(float percentage)
    {
        // Takes the whole batches both ingredients allow, scales them by percentage and floors
        // again: 50 of A needing 10 and 30 of B needing 4 allow 5, and 60% gives 3. It reads only
        // the first two requirements, so a recipe needs at least two.
        return Mathf.Floor(Mathf.Floor(Mathf.Min((res.returnNumber(res.returnID(thiscraft.resourcesneed[0])) / thiscraft.resourcesneedF[0]), (res.returnNumber(res.returnID(thiscraft.resourcesneed[1])) / thiscraft.resourcesneedF[1]))) * (percentage / 100));
    }
    public float GenerateMaxI(int i)
    {
        return (res.returnNumber(res.returnID(thiscraft.resourcesneed[i])) / thiscraft.resourcesneedF[i]);
    }
    public bool CheckIfCraft(float amount)
    {
        int checker = 0;
        for (int i = 0; i < thiscraft.resourcesneedF.Length; i++)
        {
            // Counts the requirements met for amount batches; the result is true only when every
            // one is met.
            if (res.returnNumber(res.returnID(thiscraft.resourcesneed[i])) >= (thiscraft.resourcesneedF[i] * amount))
            {
                checker += 1;
            }
        }
        if (checker >= thiscraft.resourcesneedF.Length)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
