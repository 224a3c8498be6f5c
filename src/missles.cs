/*
 * Pushes a missile forward by force with a wobble that changes every second. On entering a "block"
 * trigger, it spawns the splosion prefab, fills its explosion component from this missile's
 * damage, size, drl, mile and farm, then destroys itself.
 */
using UnityEngine;

public class missles : MonoBehaviour
{
    public float damage; public float size; public GameObject splosion; private float delay; public float zes; public MilestoneManager mile; public FarmingSystem farm; public Drill drl; public Transform spawnables;
    
    void Awake()
    {
        zes = Random.Range(-1f, 1f);
    }

    void OnTriggerEnter( Collider other)
    {
        if (other.tag == "block")
        {
            GameObject splodey = Instantiate(splosion, transform.position, transform.rotation);
            // Instantiate has already run the explosion's Awake, but its FixedUpdate has not run
            // yet, so these values are in place before the blast grows and deals damage.
            splodey.GetComponent<explosion>().size = size; splodey.transform.parent = spawnables;
            splodey.GetComponent<explosion>().damage = damage; splodey.GetComponent<explosion>().shake = false; 
            splodey.GetComponent<explosion>().farm = farm; splodey.GetComponent<explosion>().mile = mile; splodey.GetComponent<explosion>().drl = drl;
            splodey.GetComponent<explosion>().relly();
            Destroy(gameObject);
        }
    }

    void FixedUpdate()
    {
        GetComponent<Rigidbody>().AddForce(transform.right * 10);
        delay += Time.deltaTime;
        if (delay >= 1f)
        {
            zes = Random.Range(-1f, 1f);
            delay = 0;
        }
        // zes is a rotation between -1 and 1 degree per tick, chosen fresh each second.
        transform.Rotate(0,0,zes);
    }
}
