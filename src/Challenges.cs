/*
 * Fills the challenge panel of the planet selected in SolarSystemGizmo, and works only while that
 * selection is this transform. It reloads each challenge's saved completion value and greys out
 * names that the current prestige has not passed. It prints the resulting boosts and copies the
 * toggle states into selected. All arrays are read by shared index, so entries that belong
 * together must sit at the same position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
public class Challenges : MonoBehaviour
{

    
    public string[] challengenames;
    public string[] challengedescription;

    public string[] ID;
    public float[] multiplier;

    public string[] boostID;
    public float[] multiplierboost;

    public float[] completed;

    public bool[] selected;


    public Toggle[] sele;

    public TextMeshProUGUI[] nameT, challengeT, boostT;

    public SolarSystemGizmo control;

    public GameObject show;
    private void Awake()
    {

    }

    public void Update()
    {
        
        if (control.selectedReal == this.transform)
        {
            for (int i = 0; i < completed.Length; i++)
            {
                // The key joins the challenge ID, its index and the planet's PlanetInfo ID, so
                // each planet keeps its own record; a key never saved reads as 0.
                completed[i] = (PlayerPrefs.GetFloat("Challenge" + ID[i] + i + GetComponent<PlanetInfo>().ID));
            }
            for (int i = 0; i < nameT.Length; i++)
            {
                nameT[i].text = challengenames[i];
                if (GameObject.FindGameObjectWithTag("planetgen").GetComponent<PlanetGeneratorManager>().actualprestige > completed[i])
                {
                    nameT[i].color = new Color32(255, 255, 255, 255);
                }
                else
                {
                    nameT[i].color = new Color32(150, 150, 150, 150);
                }
            }
            for (int i = 0; i < challengedescription.Length; i++)
            {
                challengeT[i].text = challengedescription[i];
            }
            for (int i = 0; i < boostID.Length; i++)
            {
                // The boost is completed raised to multiplierboost, rounded to one decimal, plus
                // one: completed 4 with exponent 0.5 gives 2, shown as "x 3"; with a positive
                // exponent, completed 0 shows "x 1".
                boostT[i].text = (boostID[i] + " x " + ((Mathf.Round(Mathf.Pow(completed[i], multiplierboost[i]) * 10f) / 10f) + 1).ToString());
            }
            for (int i = 0; i < sele.Length; i++)
            {
                selected[i] = sele[i].isOn;
            }
        }




    }
}
