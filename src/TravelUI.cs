using UnityEngine;

/// <summary>
/// The planet panel's buy/travel button, and the hand-over of the selected planet's challenges to
/// PlanetGeneratorManager.
/// </summary>
public class TravelUI : MonoBehaviour
{
    /// <summary>
    /// The arrays are passed by reference, so the toggles keep writing into the manager's selection.
    /// </summary>
    public void prestigechose()
    {
        PlanetGeneratorManager gen = GameObject.FindGameObjectWithTag("planetgen").GetComponent<PlanetGeneratorManager>();
        PlanetInfo planet = gen.planetPwithoutthing.GetComponent<PlanetInfo>();
        Challenges chal = planet.thischal;
        gen.IDC = chal.ID;
        gen.multiplier = chal.multiplier;
        gen.selected = chal.selected;
        gen.boostID = chal.boostID;
        gen.boostmultiplier = chal.multiplierboost;
        gen.completed = chal.completed;
        if (planet.prestige > 1)
        {
            gen.actualprestige = planet.prestige;
        }
    }
    /// <summary>
    /// Travels to a bought planet; otherwise buys it when the coins cover the price.
    /// </summary>
    public void BuyOrTravel()
    {
        PlanetGeneratorManager gen = GameObject.FindGameObjectWithTag("planetgen").GetComponent<PlanetGeneratorManager>();
        if (gen.bought)
        {
            gen.ChangeScene("SampleScene");
        }
        else
        {
            ResourceManager res = GameObject.FindGameObjectWithTag("resourceman").GetComponent<ResourceManager>();
            if (res.coins >= gen.cost)
            {
                res.coins -= gen.cost;
                gen.planetPwithoutthing.GetComponent<PlanetInfo>().BigChungus();
            }
        }
    }
}
