/*
 * Holds one recipe: resourcesneed names pair by index with resourcesneedF amounts, and level sets
 * the output per delivery.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
public class CraftingData : MonoBehaviour
{
    public string[] resourcesneed;
    public float[] resourcesneedF;

    public float costmultiplier;
    public float level;
    public string produce;

    public float produceF;

    public float timepercraft;
    public int id;
}
