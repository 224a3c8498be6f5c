using UnityEngine;

/// <summary>
/// Data of one block, core or enemy: health, drop amount, resource type and a name that marks the
/// special ones ("core", "enemy", "meteorite").
/// </summary>
public class blockdata : MonoBehaviour
{
    public float health;
    public float maxhealth;
    public float amount;
    public int type;
    public string name;
}
