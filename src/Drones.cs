/*
 * Keeps a helper drone orbiting the generator-tagged object. Each physics step it turns its up
 * axis away from that object, and on a timer from Stats it raycasts inward, damages the hit block
 * through the player's Drill, shoves itself randomly and flashes a laser line. When Stats index 45
 * is at least 1, it also drops grenades inward on a second timer.
 */
using UnityEngine;

public class Drones : MonoBehaviour
{
    public LayerMask lay;
    float delay;
    float movedelay;
    public float bombdelay;
    public Drill drl;
    public Transform rotat;
    public Transform anchor;
    public GameObject grenade;
    public MilestoneManager mile;
    public FarmingSystem farm;
    public Material littyinthecitymyguy;
    public Stats stat;
    public Transform spawnables;
    // Start is called before the first frame update
    void Start()
    {
        drl = GameObject.FindGameObjectWithTag("Player").GetComponent<Drill>();
        rotat = GameObject.FindGameObjectWithTag("generator").transform;
        stat = FindObjectOfType<Stats>();
        mile = FindObjectOfType<MilestoneManager>();
        farm = FindObjectOfType<FarmingSystem>();
    }
    private void FixedUpdate()
    {
        if(drl != null)
        {
            // Both timers below advance only while a Drill is held.
            if(drl.transform.TryGetComponent<Drill>(out _))
            {
                AnchorRotate();
                delay += Time.deltaTime;
                // On a miss, delay keeps its value, so the ray is retried every step until it hits
                // something on lay.
                if(delay >= stat.returnNumber(44)) { if (Physics.Raycast(transform.position, -transform.up, out RaycastHit hit, Mathf.Infinity, lay)) 
                    {
                        // Integer Random.Range excludes the upper bound, so the sideways push of
                        // -500..99 along right leans one way.
                        GetComponent<Rigidbody>().AddForce(transform.up * Random.Range(-800, 800));
                        GetComponent<Rigidbody>().AddForce(transform.right * Random.Range(-500, 100));
                        movedelay = 0;
                        drl.HitBlock(hit.transform.GetComponent<blockdata>(), hit.transform, drl.returnDamage(true));
                        // Either branch draws the same beam from the drone to the hit point and
                        // removes the renderer 0.1 s later, giving a brief flash.
                        if (transform.TryGetComponent<LineRenderer>(out _))
                        {
                            GetComponent<LineRenderer>().SetPosition(0, transform.position);
                            GetComponent<LineRenderer>().SetPosition(1, hit.point);
                            GetComponent<LineRenderer>().material = littyinthecitymyguy;
                            GetComponent<LineRenderer>().startWidth = 0.1f;
                            GetComponent<LineRenderer>().endWidth = 0.1f;
                            Destroy(GetComponent<LineRenderer>(), 0.1f);
                        }
                        else
                        {
                            transform.gameObject.AddComponent<LineRenderer>();
                            GetComponent<LineRenderer>().SetPosition(0, transform.position);
                            GetComponent<LineRenderer>().SetPosition(1, hit.point);
                            GetComponent<LineRenderer>().startWidth = 0.1f;
                            GetComponent<LineRenderer>().material = littyinthecitymyguy;
                            GetComponent<LineRenderer>().endWidth = 0.1f;
                            Destroy(GetComponent<LineRenderer>(), 0.1f);
                        }
                        // Starting at 0 to 0.6 instead of 0 shortens the next wait: with a
                        // threshold of 2, the next shot comes 1.4 to 2 seconds later.
                        delay = Random.Range(0,0.6f);
                        
                    }
                }
            if(stat.returnNumber(45) >= 1)
            {
                bombdelay += Time.deltaTime;
                if(bombdelay >= stat.returnNumber(46))
                    {
                        GameObject spawnedGrenade = Instantiate(grenade, transform.position, transform.rotation);
                        spawnedGrenade.transform.parent = spawnables;
                        spawnedGrenade.GetComponent<Grenade>().size = stat.returnNumber(47);
                        spawnedGrenade.GetComponent<Grenade>().damage = drl.returnDamage(false);
                        spawnedGrenade.GetComponent<Grenade>().shake = false;
                        spawnedGrenade.GetComponent<Grenade>().drl = drl;
                        spawnedGrenade.GetComponent<Grenade>().mile = mile;
                        spawnedGrenade.GetComponent<Grenade>().farm = farm;
                        spawnedGrenade.GetComponent<Grenade>().settymetty = FindObjectOfType<SettingsManager>();
                        // Pushes the grenade along -up, toward the generator.
                        spawnedGrenade.GetComponent<Rigidbody>().AddForce(transform.up * -700);
                        bombdelay = 0;
                    }
                }
            }
        }
        else
        {
            // A destroyed Drill also compares equal to null, so the Player is looked up again each
            // step; this throws if no Player-tagged object exists.
            drl = GameObject.FindGameObjectWithTag("Player").GetComponent<Drill>();
        }
    }
    
    void AnchorRotate()
    {
        // Local +x is turned to point from the generator to the drone, then -90 makes +y point
        // that way; for a drone straight above, atan2 gives 90, so the rotation is 0.
        Vector3 pos = transform.position;
        pos.z = 0f;
        Vector3 pos2 = rotat.position;
        pos.x = pos.x - pos2.x;
        pos.y = pos.y - pos2.y;
        float angle = Mathf.Atan2(pos.y, pos.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
        transform.Rotate(0, 0, -90);
    }
}
