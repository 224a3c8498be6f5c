/*
 * Drives a small physics digger that clings to core, drifts sideways and drills whatever lies
 * beneath it until its fuel runs out. Once a Drill reference is set, it takes its fuel from the
 * drill's fuel slider and stats and keeps its up axis pointing away from core. Each hit spends
 * fuel and deals drill-based damage. When fuel is gone it may spawn an explosion, then destroys
 * itself.
 */
using UnityEngine;

public class SmallGuy : MonoBehaviour
{
    public Transform core;
    public Rigidbody rb;
    public LayerMask lay;
    public float fuel;
    public Drill drl;
    public Stats stat;
    [SerializeField] private float movedelay;
    public float x;
    public GameObject splosion;
    public MilestoneManager mile;
    public FarmingSystem farm;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }
    /// <summary>
    /// Takes the x/y vector from this object to core and rotates by its angle plus 90°, which
    /// points transform.up straight away from core. The downward force and the sphere cast in
    /// FixedUpdate both use -up, so they aim at core.
    /// </summary>
    void AnchorRotate()
    {
        Vector3 offset = core.position;
        offset.z = 0;
        Vector3 dir = transform.position;
        offset.x -= dir.x;
        offset.y -= dir.y;
        float angle = Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle + 90));
    }
    bool once;
    float digdelay;
    void FixedUpdate()
    {
        rb.AddForce(transform.up*-20);
        movedelay += Time.deltaTime;
        rb.AddForce(transform.right*x);
        if(movedelay >= 2)
        {
            // Random.Range with int arguments excludes the maximum, so this yields -1 or 0, and x
            // is -40 or 0.
            x = Random.Range(-1,1)*40;
            movedelay = 0;
        }
        digdelay += Time.deltaTime;
        if(drl != null)
        {
            if(once == false)
            {
                // Set once, on the first step with a drill. For example, a slider maximum of 200
                // and a stat value of 50 give 100 fuel.
                fuel = (drl.fuelS.maxValue / 100) * stat.returnNumber(49);
                once = true;
            }
            AnchorRotate();            
            if (digdelay >= 0.6)
            {
                // digdelay resets only on a hit. Once 0.6 s has passed, the cast repeats every step
                // until something is hit.
                if (Physics.SphereCast(transform.position, 0.4f, -transform.up, out RaycastHit hit, 0.7f, lay))
                {
                    blockdata data = hit.transform.GetComponent<blockdata>();
                    // Each hit costs the block's maxhealth minus 1.5 times stat 48. For example,
                    // maxhealth 10 with a stat of 4 costs 4 fuel, and a cost below zero adds fuel
                    // instead.
                    fuel -= (data.maxhealth - (stat.returnNumber(48) * 1.5f));
                    data.health -= ((drl.returnDamage(false)) / 100) * stat.returnNumber(50);
                    if(data.name == "enemy")
                    {
                        // The amount added is prestige to the power 2.6, so a prestige of 2 adds
                        // about 6.06.
                        drl.res.AddValue(22, Mathf.Pow(drl.Gen.prestige,2.6f), true, true);
                    }
                    if(data.health <= 0)
                    {
                        drl.DestroyBlock(data, hit.transform);
                    }
                    digdelay = 0;
                    rb.AddForce(transform.up*800);
                }
                // Fuel is checked only inside the dig-timer branch, so the digger can run out only
                // after its timer reaches 0.6 s.
                if(fuel <= 0)
                {
                    if(stat.returnNumber(52) == 1)
                    {
                        GameObject blast = Instantiate(splosion, transform.position, transform.rotation);
                        explosion explo = blast.GetComponent<explosion>();
                        explo.size = stat.returnNumber(53);
                        explo.damage = (drl.returnDamage(false)) / 10;
                        explo.actuallyhit = false;
                        explo.shake = false;
                        explo.mile = mile;
                        explo.farm = farm;
                        explo.drl = drl;
                        explo.settymetty = FindObjectOfType<SettingsManager>();
                    }
                    Destroy(gameObject);
                }
            }


        }
    }
}
