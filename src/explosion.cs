/*
 * Grows a spawned blast sprite, deals its damage once, then fades it out, and the object destroys
 * itself after one second regardless. For the first 0.2 seconds FixedUpdate grows currentsize
 * toward five times size; after that it fades the alpha and calls ActualExplode a single time.
 * ActualExplode first fires stat 68 random rays up to size*5 long, drawing a line to each block
 * struck and dealing five times damage. It then hits every collider within radius size/2 for plain
 * damage. Both passes pay out and destroy blocks whose health falls to zero, using disabled
 * blockdata to mark a block as already counted. drl must be set before the first FixedUpdate.
 */
using Steamworks;
using UnityEngine;

public class explosion : MonoBehaviour
{
    /// <summary>
    /// hitColliders is a fixed buffer of 150 entries created in Awake. OverlapSphereNonAlloc stops
    /// at that count, so blocks past the 150th in range are not hit by the sphere pass.
    /// </summary>
    private Collider[] hitColliders; public float damage; public float size; public float currentsize; private float delay; public bool actuallyhit; public bool shake; public Drill drl; private bool once; public MilestoneManager mile; public FarmingSystem farm; public LayerMask lay; public Transform sillybilly; public Material littyinthecitymyguy; public Material ltiti; public GameObject ddd; public GameObject particals; public SettingsManager settymetty;

    public Transform spawnables;

    void Awake()
    {
        // The one-second lifetime ends the effect even if the fade has not finished.
        Destroy(gameObject, 1f);
        hitColliders = new Collider[150];
    }
    public void relly()
    {
        
    }

    void FixedUpdate()
    {
        // Reparenting every tick keeps the blast under the drill's spawnables container.
        spawnables = drl.spawnables;
        transform.parent = spawnables;

        transform.localScale = new Vector3(currentsize, currentsize, currentsize);
        delay += Time.deltaTime;
        if (delay >= 0.2f)
        {
            
            // Alpha drops by five per second, so a fully opaque blast becomes clear about 0.2
            // seconds after growth ends.
            if (currentsize >= 0)
            {
                GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, Time.deltaTime * 5);
            } else
            {
                Destroy(gameObject);
            }
            // once limits ActualExplode to the first tick after the growth phase.
            if (!once) { ActualExplode(); once = true; }
        } else
        {
            // Growth adds four times the target per second. Starting from zero, the 0.2 second
            // window stops it near 4*size, about 80 percent of the 5*size cap.
            if (currentsize <= size * 5) {
                currentsize += (size * 5) * 4 * Time.deltaTime;
            }
        }
    }

    private void ActualExplode() {
        // Settings are fetched from the drill on demand because the particle checks below read
        // settymetty.particals.
        if (settymetty == null) { settymetty = drl.settymetty; }
        // The buffer is filled before the rays run, so blocks the rays destroy can still appear in
        // it. The hitBlock.enabled checks keep them from being paid a second time.
        int hitCount = Physics.OverlapSphereNonAlloc(transform.position, (size/2), hitColliders);
        for (int a = 0; a < drl.stat.returnNumber(68); a++)
            {
                // sillybilly is turned by a random amount before each ray, so each ray leaves
                // along a random direction of sillybilly.right.
                sillybilly.Rotate(0,0,Random.Range(0, 360));
                if ( Physics.Raycast(transform.position, sillybilly.right, out RaycastHit hit, size * 5, lay))
                 {
                     if (hit.transform.TryGetComponent(out blockdata hitBlock))
                     {
                         // actuallyhit picks the visual. When false, it uses the shrappy component
                         // with one material. When true, it builds a tapered LineRenderer with
                         // another material and may also add poison.
                         if (!actuallyhit)
                         {
                             shrappy laser = Instantiate(ddd, transform.position, transform.rotation).GetComponent<shrappy>();
                             laser.transform.parent = spawnables;
                             laser.hit = hit.transform;
                             laser.point = transform;
                             laser.GetComponent<LineRenderer>().material = littyinthecitymyguy;
                             laser.Doit();

                             
                             Destroy(laser.gameObject, 0.5f);

                             hitBlock.health -= damage * 5;
                         }
                         else
                         {
                             LineRenderer laser = Instantiate(ddd, transform.position, transform.rotation).GetComponent<LineRenderer>();
                             laser.transform.parent = spawnables;
                             laser.SetPosition(0, transform.position);
                             laser.SetPosition(1, hit.transform.position);
                             laser.material = ltiti;
                             laser.startWidth = 0.1f;
                             laser.endWidth = 0;
                             Destroy(laser.gameObject, 0.5f);
                             hitBlock.health -= damage * 5;
                             // A block that is already poisoned gains a fifth of the damage times
                             // stat 28, while a fresh PoisonThing starts with a fifth of the
                             // damage.
                             if (drl.stat.returnNumber(28) > 0) {
                                 if (hit.transform.TryGetComponent(out PoisonThing poisonBlock))
                                 { poisonBlock.dps += damage/5 * drl.stat.returnNumber(28); }
                                 else { hit.transform.gameObject.AddComponent<PoisonThing>(); hit.transform.gameObject.GetComponent<PoisonThing>().dps += damage/5; byte gr = (byte)Mathf.Clamp((hit.transform.gameObject.GetComponent<SpriteRenderer>().color.g * 255) + 20, 0, 255); byte rr = (byte)((hit.transform.gameObject.GetComponent<SpriteRenderer>().color.r * 255)); byte br = (byte)((hit.transform.gameObject.GetComponent<SpriteRenderer>().color.b * 255)); hit.transform.gameObject.GetComponent<SpriteRenderer>().color = new Color32(rr, gr, br, 255); }
                             }
                         }
                         
                         // The "core" check means the ray pass never destroys the core. The
                         // enabled check skips blocks already paid for earlier in this pass.
                         if (hitBlock.health <= 0 && hitBlock.name != "core" && hitBlock.enabled)
                         {
                             // Particles spawn with a 1 in 15 chance, since integer Range(0, 15)
                             // returns 0 to 14. They appear only when the particle setting is 1
                             // and are tinted with the block's sprite colour.
                             if (Random.Range(0, 15) == 1 && settymetty.particals == 1) { GameObject fx = Instantiate(particals, hit.transform.position, hit.transform.rotation); var main = fx.transform.GetComponent<ParticleSystem>().main; main.startColor = new ParticleSystem.MinMaxGradient(hit.transform.GetComponent<SpriteRenderer>().color); Destroy(fx, 2); }
                             if (drl.stat.returnNumber(54) >= 1) { mile.blocksbroken += 1; }
                             drl.res.AddValue(hitBlock.type, (hitBlock.amount * drl.stat.returnNumber(6)) + (drl.electricitycurrent + (1 * drl.stat.returnNumber(24)) * 10));
 
                             if (drl.stat.returnNumber(29) > 0)
                             {
                                 // Stat 29 acts as a percent chance: compared against Range(0f,
                                 // 101f), a stat of 25 succeeds about a quarter of the time.
                                 if (Random.Range(0f, 101f) <= drl.stat.returnNumber(29))
                                 {
                                     hitBlock.health -= drl.returnDamage(true);
                                     // Resource 17 pays stat 30 times actualprestige cubed. With
                                     // prestige 2 and stat 30 of 5, that is 40.
                                     drl.res.AddValue(17, drl.stat.returnNumber(30) * Mathf.Pow(drl.man.actualprestige, 3f));
                                 }
                             }
 
                             if (drl.stat.returnNumber(38) > 0)
                             {
                                 farm.CheckChance(hitBlock.type, hitBlock.transform);
                             }
 
                             // Destroy takes effect at the end of the frame, so the sphere pass
                             // below still sees this block in hitColliders; disabled, it is not
                             // paid again.
                             hitBlock.enabled = false;
                             Destroy(hitBlock.gameObject);
                         }
                     }
                 }
            }
        

        
        
        for (int i = 0; i < hitCount; i++)
        {
            if (hitColliders[i].transform.TryGetComponent(out blockdata hitBlock))
            {
                // Both branches subtract the same damage; only the actuallyhit branch adds poison.
                if(!actuallyhit) { 
                hitBlock.health -= damage; } else { 
                hitBlock.health -= damage; 
                if (drl.stat.returnNumber(28) > 0) {
                    
                if (hitColliders[i].transform.TryGetComponent(out PoisonThing poisonBlock))
                {
                    poisonBlock.dps += damage/5;
                }
                else { hitColliders[i].transform.gameObject.AddComponent<PoisonThing>(); hitColliders[i].transform.gameObject.GetComponent<PoisonThing>().dps += damage/5; byte gr = (byte)Mathf.Clamp((hitColliders[i].transform.GetComponent<SpriteRenderer>().color.g * 255) + 20, 0, 255); byte rr = (byte)((hitColliders[i].transform.GetComponent<SpriteRenderer>().color.r * 255)); byte br = (byte)((hitColliders[i].transform.GetComponent<SpriteRenderer>().color.b * 255)); hitColliders[i].transform.GetComponent<SpriteRenderer>().color = new Color32(rr, gr, br, 255); }
                }

                }
                    // Here the cracked sprite is chosen after the damage is applied, so a block
                    // brought to a quarter of maxhealth shows broken1 at once.
                    if (hitBlock.name != "core" && hitBlock.name != "enemy")
                    {
                        if (hitBlock.health <= hitBlock.maxhealth / 4)
                        {
                            hitColliders[i].GetComponent<SpriteRenderer>().sprite = drl.man.broken1;
                        }
                        else
                        {
                            hitColliders[i].GetComponent<SpriteRenderer>().sprite = drl.man.broken2;
                        }
                    }
                    

                // The enemy reward and the particle roll run for any killed block still enabled,
                // the core included. The payout and destruction below skip the core.
                if (hitBlock.health <= 0 && hitBlock.enabled) {
                    if (hitBlock.name == "enemy") { drl.res.AddValue(22, Mathf.Pow(drl.Gen.prestige, 2.6f)); }
                    if (Random.Range(0, 15) == 1 && settymetty.particals == 1) { GameObject fx = Instantiate(particals, hitColliders[i].transform.position, hitColliders[i].transform.rotation); var main = fx.transform.GetComponent<ParticleSystem>().main; main.startColor = new ParticleSystem.MinMaxGradient(hitColliders[i].transform.GetComponent<SpriteRenderer>().color); Destroy(fx, 2); }
                    
                if (hitBlock.name != "core")
                {
                    if (drl.stat.returnNumber(54) >= 1) { mile.blocksbroken += 1; }
                    drl.res.AddValue(hitBlock.type, (hitBlock.amount * drl.stat.returnNumber(6)) + (drl.electricitycurrent + (1 * drl.stat.returnNumber(24)) * 10));

                    if (drl.stat.returnNumber(29) > 0)
                    {
                        if (Random.Range(0f, 101f) <= drl.stat.returnNumber(29))
                        {
                            // Unlike the ray pass, the sphere pass grants the resource 17 bonus
                            // without dealing extra damage.
                            drl.res.AddValue(17, drl.stat.returnNumber(30) * Mathf.Pow(drl.man.actualprestige, 3f));
                        }
                    }

                    if (drl.stat.returnNumber(38) > 0)
                    {
                        farm.CheckChance(hitBlock.type, hitBlock.transform);
                    }

                    // As in the ray pass, disabling the block marks it as paid for any later pass
                    // before the Destroy takes effect.
                    hitBlock.enabled = false;
                    Destroy(hitBlock.gameObject);
                }
                    
                
                }
            }
        }
    }
}
