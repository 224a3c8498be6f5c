/*
 * Turns into an explosion on the first contact with a collider tagged block. It spawns the
 * splosion prefab here and passes on damage, size, shake, yep as actuallyhit, and the drill,
 * milestone, farming and settings references. It then starts the explosion with relly and destroys
 * itself.
 */
using UnityEngine;

public class Grenade : MonoBehaviour
{
    public float damage;
    public float size;
    public GameObject splosion;
    public Drill drl;
    public MilestoneManager mile;
    public FarmingSystem farm;
    public SettingsManager settymetty;
    public bool shake = true;
    public bool yep;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "block")
        {
            GameObject blast = Instantiate(splosion, transform.position, transform.rotation);
            blast.GetComponent<explosion>().size = size;
            blast.GetComponent<explosion>().damage = damage;
            blast.GetComponent<explosion>().shake = shake;
            blast.GetComponent<explosion>().mile = mile;
            blast.GetComponent<explosion>().farm = farm;
            blast.GetComponent<explosion>().drl = drl;
            blast.GetComponent<explosion>().actuallyhit = yep;
            blast.GetComponent<explosion>().settymetty = settymetty;
            blast.GetComponent<explosion>().relly();
            Destroy(gameObject);
        }
    }
}
