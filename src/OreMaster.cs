/*
 * Drives one ore row of the mastery screen, indexed by type into the ResourceManager and
 * MasteryManager arrays. Update rebuilds every label each frame and fills the progress slider
 * until mastery level 29, and Sell turns the master.sell percentage of the held ore into coins.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OreMaster : MonoBehaviour
{
    public MasteryUI master;
    public Image sprite;
    public string name;
    public float amount;
    public float price;
    public float prestige;
    public int type;
    public TextMeshProUGUI nameT;
    public TextMeshProUGUI amountT;
    public Slider amountS;
    public TextMeshProUGUI SellT;
    public TextMeshProUGUI buttonsellT;
    public TextMeshProUGUI doubledropT;
    public TextMeshProUGUI durableT;
    public TextMeshProUGUI priceT;
    public TextMeshProUGUI amountsT;
    bool stop;
    public MasteryManager mas;
    public ResourceManager res;

    private void Awake()
    {
        mas = GameObject.FindGameObjectWithTag("mastery").GetComponent<MasteryManager>();
        res = GameObject.FindGameObjectWithTag("resourceman").GetComponent<ResourceManager>();
    }
    private void Update()
    {
        buttonsellT.text = "sell " + res.numberconverter((res.resourceamount[type] / 100) * master.sell);
        amountsT.text = res.numberconverter(res.resourceamount[type]);
        // master.sell is a percentage of the stock: with 200 ore, sell 50, price 2 and a 10%
        // mastery bonus, 100 ore sell for 2 × 1.1 × 100 = 220.
        SellT.text = "$" + res.numberconverter((price * (1+(mas.price[type] / 100))) * (res.resourceamount[type] / 100) * master.sell);
        amountT.text = res.numberconverter(amount) + "/" + res.numberconverter(mas.levels[mas.currentlevel[type]] * res.masteryTimes[type]);
        nameT.text = name;

        if (mas.currentlevel[type] < 29)
        {
            amount = res.resourcetotal[type];
            amountS.maxValue = mas.levels[mas.currentlevel[type]] * res.masteryTimes[type];
            amountS.value = amount;
            // Prestige scales the drop bonus: doubledrop 5 with prestige 2 shows 5 + 5×2 = 15%.
            doubledropT.text = "+" + res.numberconverter((mas.doubledrop[type]) + (mas.doubledrop[type] * mas.prestige[type])) + "% multiplier for drops";
            durableT.text = res.numberconverter(mas.durable[type]) + "% less durable";
            priceT.text = "+" + res.numberconverter(mas.price[type]) + "% sell price";
        }
        else
        {
            doubledropT.text = "+" + res.numberconverter((mas.doubledrop[type]) + (mas.doubledrop[type] * mas.prestige[type])) + "% multiplier for drops [MAX]";
            durableT.text = res.numberconverter(mas.durable[type]) + "% less durable [MAX]";
            priceT.text = "+" + res.numberconverter(mas.price[type]) + "% sell price [MAX]";
        }
    }

    public void Sell()
    {
        // Coins are computed from the stock before it is reduced; swapping the two lines would pay
        // on the smaller remainder.
        res.coins += (price * (1 + (mas.price[type] / 100))) * (res.resourceamount[type] / 100) * master.sell;
        res.resourceamount[type] -= (res.resourceamount[type] / 100) * master.sell;
    }
}
