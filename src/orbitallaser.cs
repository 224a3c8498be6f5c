/*
 * Drives a timed orbital strike straight down the childre transform. For its first second,
 * FixedUpdate only draws an aiming line that widens with delayel. After that the laser fires: each
 * physics step a sphere cast damages the block below through the Drill, a ray places the beam and
 * three impact effects, and the first ground hit spawns one explosion and a camera shake. The beam
 * grows until delete nears stat.returnNumber(43), then narrows, and the object is destroyed when
 * delete reaches that value. Awake depends on the tagged resource, stats and player objects.
 */
using UnityEngine;
using Steamworks;
public class orbitallaser : MonoBehaviour
{
    public Transform childre;
    public LineRenderer thri;
    public float delayel;
    public float delete;
    public bool doza;
    public LayerMask layer;
    public ResourceManager res;
    public Stats stat;
    public Drill dril;
    public GameObject splosion;
    public Transform laserl;
    public Transform laserl2;
    public Transform laserl3;
    public AudioSource charge;
    public AudioSource BLOW;
    public MilestoneManager mile;
    public FarmingSystem farm;
    bool onec;
    public PlanetGeneratorManager Gen;
    public SettingsManager settymetty;
    /// <summary>
    /// Beam width and sphere cast radius. It grows toward stat.returnNumber(42) while firing and
    /// shrinks during the fade.
    /// </summary>
    public float lasersize = 0.05f;
    void Awake()
    {
        res = GameObject.FindGameObjectWithTag("resourceman").GetComponent<ResourceManager>();
        stat = GameObject.FindGameObjectWithTag("stats").GetComponent<Stats>();
        dril = GameObject.FindGameObjectWithTag("Player").GetComponent<Drill>();
        mile = FindObjectOfType<MilestoneManager>();
        settymetty = FindObjectOfType<SettingsManager>();
        farm = FindObjectOfType<FarmingSystem>();
        // All three impact effects are scaled to a quarter of stat.returnNumber(42), so a value of
        // 2 gives a scale of 0.5 on each axis.
        laserl.transform.localScale = new Vector3(stat.returnNumber(42) / 4, stat.returnNumber(42) / 4, stat.returnNumber(42) / 4);
        laserl2.localScale = new Vector3(stat.returnNumber(42) / 4, stat.returnNumber(42) / 4, stat.returnNumber(42) / 4);
        laserl3.localScale = new Vector3(stat.returnNumber(42) / 4, stat.returnNumber(42) / 4, stat.returnNumber(42) / 4);
        charge.Play();
    }

    void FixedUpdate()
    {
        // In FixedUpdate, Time.deltaTime is the fixed step, so delayel counts seconds since spawn,
        // and below 1 the laser is still charging.
        delayel += Time.deltaTime;
        if (delayel >= 1)
        {
            
            delete += Time.deltaTime;
            laserl.gameObject.SetActive(true);
            thri.startWidth = lasersize;
            thri.endWidth = lasersize;
            RaycastHit hit;
            // The radius is the current beam width, so a wider beam catches blocks off the centre
            // line. The cast runs every physics step, so damage is dealt per step, not once.
            if (Physics.SphereCast(childre.position, lasersize, -childre.up, out hit, Mathf.Infinity, layer))
            {
                blockdata block = hit.transform.GetComponent<blockdata>();
                dril.HitBlock(block, hit.transform, dril.returnDamage(false));
                // Health is lowered here by the same damage value that was passed to HitBlock.
                block.health -= dril.returnDamage(false);
                if (block.name != "core" && block.name != "enemy")
                {
                    // A block at or below a quarter of maxhealth gets broken1 and any other block
                    // gets broken2. With a maxhealth of 100, health 25 shows broken1 and health 26
                    // shows broken2. Blocks named core or enemy keep their sprite.
                    if (block.health <= block.maxhealth / 4)
                    {
                        block.GetComponent<SpriteRenderer>().sprite = dril.man.broken1;
                    }
                    else
                    {
                        block.GetComponent<SpriteRenderer>().sprite = dril.man.broken2;
                    }
                }
                if (block.name == "enemy")
                {
                    // Each enemy hit adds prestige raised to 2.6 through AddValue on 22, so a
                    // prestige of 2 gives about 6.06 per step.
                    dril.res.AddValue(22, 1 * Mathf.Pow(dril.Gen.prestige, 2.6f), true, true) ;
                }
                if (block.health <= 0)
                {
                    dril.DestroyBlock(block, hit.transform);
                }
            }
            RaycastHit groundHit;
            // A plain ray, not the sphere cast, sets the visible beam end and the effect
            // positions, so the beam stops at the first collider on the layer mask.
            if (Physics.Raycast(childre.position, -childre.up, out groundHit, Mathf.Infinity, layer))
            {
                thri.SetPosition(0, childre.position);
                thri.SetPosition(1, groundHit.point);
                laserl.position = groundHit.point;
                laserl2.position = groundHit.point;
                laserl3.position = groundHit.point;
                // doza limits the explosion and camera shake to the first ground hit in this
                // laser's life.
                if (!doza)
                {
                    GameObject blast = Instantiate(splosion, groundHit.transform.position, groundHit.transform.rotation);
                    // The explosion's size is three times stat.returnNumber(42), and its damage is
                    // a fifth of the drill damage.
                    blast.GetComponent<explosion>().size = stat.returnNumber(42) * 3;
                    blast.GetComponent<explosion>().damage = dril.returnDamage(false) / 5;
                    blast.GetComponent<explosion>().actuallyhit = true;
                    blast.GetComponent<explosion>().shake = true;
                    blast.GetComponent<explosion>().mile = mile;
                    blast.GetComponent<explosion>().drl = dril;
                    blast.GetComponent<explosion>().farm = farm;
                    blast.GetComponent<explosion>().settymetty = settymetty;
                    // The shake is added as a component on the main camera. Its strength scales
                    // with the camshake setting, so a setting of 0 gives no shake.
                    Shaking shaking = GameObject.FindGameObjectWithTag("MainCamera").transform.gameObject.AddComponent<Shaking>();
                    shaking.originalpos = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
                    shaking.destroyDelay = 0.4f;
                    shaking.maxdelay = 0.02f;
                    shaking.strength = 0.55f * settymetty.camshake;
                    shaking.smoothTime = 0.01f;
                    shaking.ze = GameObject.FindGameObjectWithTag("MainCamera").transform.position.z;
                    doza = true;
                }
            }
            else
            {
                // With nothing below the beam, delete is raised to the fade threshold, which starts
                // the shrink.
                if (delete < stat.returnNumber(43) - 1)
                {
                    delete = stat.returnNumber(43) - 1;
                }
            }
            // From delete = stat.returnNumber(43) - 1 the fade runs: the particles on children 1
            // to 3 stop, and lasersize shrinks by stat.returnNumber(42) * 1.2 per second. A
            // full-width beam therefore narrows to zero in about 0.83 s, within the last second.
            if (delete >= stat.returnNumber(43) - 1)
            {
                transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
                transform.GetChild(2).GetComponent<ParticleSystem>().Stop();
                transform.GetChild(3).GetComponent<ParticleSystem>().Stop();
                if (lasersize >= 0)
                {
                    lasersize -= Time.deltaTime * stat.returnNumber(42) * 1.2f;
                }
            }
            else
            {
                // Before the fade, the beam grows at 10 units per second until it passes
                // stat.returnNumber(42).
                if (lasersize <= stat.returnNumber(42))
                {
                    lasersize += Time.deltaTime * 10;
                }
            }
            // With stat.returnNumber(43) at 5, the laser fires from second 1, fades from delete 4
            // and is destroyed at delete 5, six seconds after spawn.
            if (delete >= stat.returnNumber(43))
            {
                Destroy(this.gameObject);
                
            }
        }
        else
        {
            // While charging, the aim line runs to the ray hit with a width of delayel / 10,
            // growing from 0 to 0.1. If the ray hits nothing, the line keeps its previous
            // positions.
            RaycastHit hit;
            if (Physics.Raycast(childre.position, -childre.up, out hit, Mathf.Infinity, layer))
            {
                thri.SetPosition(0, childre.position);
                thri.SetPosition(1, hit.point);
                thri.startWidth = delayel / 10;
                thri.endWidth = delayel / 10;
            }
        }
    }
}
