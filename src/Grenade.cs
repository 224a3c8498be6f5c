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

    /// <summary>
    /// The explosion is set up only on hitting a block; the grenade is then destroyed, so it
    /// explodes only once.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "block")
        {
            GameObject gro = Instantiate(splosion, transform.position, transform.rotation);
            gro.GetComponent<explosion>().size = size;
            gro.GetComponent<explosion>().damage = damage;
            gro.GetComponent<explosion>().shake = shake;
            gro.GetComponent<explosion>().mile = mile;
            gro.GetComponent<explosion>().farm = farm;
            gro.GetComponent<explosion>().drl = drl;
            gro.GetComponent<explosion>().actuallyhit = yep;
            gro.GetComponent<explosion>().settymetty = settymetty;
            gro.GetComponent<explosion>().relly();
            Destroy(gameObject);
        }
    }
}
