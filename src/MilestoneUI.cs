/*
 * Fills one row of the milestone list: ver picks the rung and typee picks the ladder, 0 for blocks
 * and anything else for cores. loaditall reads the MilestoneManager arrays for that rung to set
 * the number, threshold text, reward name, amount text and icon, and Update later tints the row
 * once the ladder's level has passed ver. Icons come from the resource manager's coin or resource
 * sprites for type 0, from boostsprites for the four named stat rewards, and from fixed indexes
 * into skins for the seven named skin rewards; a name outside these lists leaves the sprite and
 * amount unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MilestoneUI : MonoBehaviour
{

    public MilestoneManager mile;
    /// <summary>
    /// Rung index into the ladder arrays; must be below the length of the arrays for the ladder
    /// chosen by typee.
    /// </summary>
    public int ver;
    public Image spriteI;
    public TextMeshProUGUI versionT;
    public TextMeshProUGUI reward;
    public TextMeshProUGUI need;
    public TextMeshProUGUI amountT;
    public ResourceManager res;
    public Image Completeee;

    public int typee;
    /// <summary>
    /// Must run before the first Update, since Update reads mile, which is assigned only here.
    /// </summary>
    public void loaditall()
    {
        mile = FindObjectOfType<MilestoneManager>();
        res = FindObjectOfType<ResourceManager>();
        if (typee == 0)
        {
            versionT.text = ((ver)).ToString();
            need.text = FindObjectOfType<ResourceManager>().numberconverter(mile.blocksbrokenneed[ver]);
            reward.text = "reward: " + mile.reward[ver];

            // A rung counts as done when the level has moved past it: level 3 means rungs 0, 1 and
            // 2 were granted.
            if (mile.blocksbrokenlevel > ver)
            {
                Completeee.color = new Color32(36, 63, 39, 255);
            }
            if (mile.type[ver] == 0)
            {
                // Coins show a dollar prefix; any other resource name is turned into an ID by
                // returnID, and that ID picks the sprite, with an x prefix on the count.
                if (mile.reward[ver] == "coins")
                {
                    spriteI.sprite = FindObjectOfType<ResourceManager>().coinSprite;
                    amountT.text = "$" + FindObjectOfType<ResourceManager>().numberconverter(mile.amount[ver]);
                }
                else
                {

                    spriteI.sprite = FindObjectOfType<ResourceManager>().returnSprite(FindObjectOfType<ResourceManager>().returnID(mile.reward[ver]));
                    amountT.text = "x" + FindObjectOfType<ResourceManager>().numberconverter(mile.amount[ver]);
                }
            }
            if (mile.type[ver] == 1)
            {
                if (mile.reward[ver] == "damage")
                {
                    amountT.text = FindObjectOfType<ResourceManager>().numberconverter(mile.amount[ver]);
                    spriteI.sprite = mile.boostsprites[0];
                }
                if (mile.reward[ver] == "fuel")
                {
                    amountT.text = FindObjectOfType<ResourceManager>().numberconverter(mile.amount[ver]);
                    spriteI.sprite = mile.boostsprites[1];
                }
                if (mile.reward[ver] == "hull")
                {
                    amountT.text = FindObjectOfType<ResourceManager>().numberconverter(mile.amount[ver]);
                    spriteI.sprite = mile.boostsprites[2];
                }
                if (mile.reward[ver] == "drop boost")
                {
                    // The stored amount is a fraction, so it is multiplied by 100 for display:
                    // 0.25 shows as %25.
                    amountT.text = "%" + FindObjectOfType<ResourceManager>().numberconverter(mile.amount[ver] * 100);
                    spriteI.sprite = mile.boostsprites[3];


                }
            }
            // Skin rewards set only the icon and leave amountT as it was; the name-to-index
            // mapping here must match the order of mile.skins.
            if (mile.type[ver] == 2)
            {
                if (mile.reward[ver] == "bulldozer")
                {
                    spriteI.sprite = mile.skins[1];
                }
                if (mile.reward[ver] == "original")
                {
                    spriteI.sprite = mile.skins[7];
                }
                if (mile.reward[ver] == "sight")
                {
                    spriteI.sprite = mile.skins[2];
                }
                if (mile.reward[ver] == "originalv2")
                {
                    spriteI.sprite = mile.skins[6];
                }
                if (mile.reward[ver] == "mini")
                {
                    spriteI.sprite = mile.skins[5];
                }
                if (mile.reward[ver] == "height")
                {
                    spriteI.sprite = mile.skins[3];
                }
                if (mile.reward[ver] == "jimmy")
                {
                    spriteI.sprite = mile.skins[4];
                }



            }
        }
        else
        {

            // Core ladder: the same steps as above, reading the C arrays and corebrokenlevel; skin
            // icons still come from mile.skins, not skinsC.
            versionT.text = ((ver)).ToString();
            need.text = FindObjectOfType<ResourceManager>().numberconverter(mile.blocksbrokenneedC[ver]);
            reward.text = "reward: " + mile.rewardC[ver];

            if (mile.corebrokenlevel > ver)
            {
                Completeee.color = new Color32(36, 63, 39, 255);
            }

            if (mile.typeC[ver] == 0)
            {
                if (mile.rewardC[ver] == "coins")
                {
                    spriteI.sprite = FindObjectOfType<ResourceManager>().coinSprite;
                    amountT.text = "$" + FindObjectOfType<ResourceManager>().numberconverter(mile.amountC[ver]);
                }
                else
                {

                    spriteI.sprite = FindObjectOfType<ResourceManager>().returnSprite(FindObjectOfType<ResourceManager>().returnID(mile.rewardC[ver]));
                    amountT.text = "x" + FindObjectOfType<ResourceManager>().numberconverter(mile.amountC[ver]);
                }
            }
            if (mile.typeC[ver] == 1)
            {
                if (mile.rewardC[ver] == "damage")
                {
                    amountT.text = FindObjectOfType<ResourceManager>().numberconverter(mile.amountC[ver]);
                    spriteI.sprite = mile.boostsprites[0];
                }
                if (mile.rewardC[ver] == "fuel")
                {
                    amountT.text = FindObjectOfType<ResourceManager>().numberconverter(mile.amountC[ver]);
                    spriteI.sprite = mile.boostsprites[1];
                }
                if (mile.rewardC[ver] == "hull")
                {
                    amountT.text = FindObjectOfType<ResourceManager>().numberconverter(mile.amountC[ver]);
                    spriteI.sprite = mile.boostsprites[2];
                }
                if (mile.rewardC[ver] == "drop boost")
                {
                    amountT.text = "%" + FindObjectOfType<ResourceManager>().numberconverter(mile.amountC[ver] * 100);
                    spriteI.sprite = mile.boostsprites[3];


                }
            }
            if (mile.typeC[ver] == 2)
            {
                if (mile.rewardC[ver] == "bulldozer")
                {
                    spriteI.sprite = mile.skins[1];
                }
                if (mile.rewardC[ver] == "original")
                {
                    spriteI.sprite = mile.skins[7];
                }
                if (mile.rewardC[ver] == "sight")
                {
                    spriteI.sprite = mile.skins[2];
                }
                if (mile.rewardC[ver] == "originalv2")
                {
                    spriteI.sprite = mile.skins[6];
                }
                if (mile.rewardC[ver] == "mini")
                {
                    spriteI.sprite = mile.skins[5];
                }
                if (mile.rewardC[ver] == "height")
                {
                    spriteI.sprite = mile.skins[3];
                }
                if (mile.rewardC[ver] == "jimmy")
                {
                    spriteI.sprite = mile.skins[4];
                }



            }
        }
    }
    /// <summary>
    /// Rechecks completion every frame because loaditall can run before the manager loads its saved
    /// level or while rungs are still being granted; the tint is only ever set, never cleared.
    /// </summary>
    private void Update()
    {
        if (typee == 0)
        {
            if (mile.blocksbrokenlevel > ver)
            {
                Completeee.color = new Color32(36, 63, 39, 255);
            }
        }
        else
        {
            if (mile.corebrokenlevel > ver)
            {
                Completeee.color = new Color32(36, 63, 39, 255);
            }
        }
    }
}
