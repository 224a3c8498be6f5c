/*
 * Deals area damage around the object each time 0.1 seconds have built up, to every collider in
 * range that carries blockdata. Each hit may add or stack poison and swaps non-core, non-enemy
 * blocks to a cracked sprite. It then subtracts a hundredth of the drill's damage times
 * damagedevide. Blocks that reach zero health pay out through drl.res and are destroyed, except
 * the core, which is handed to drl.DestroyBlock.
 */
using UnityEngine;

public class energyball : MonoBehaviour
{
    public Drill drl; public MilestoneManager mile; public FarmingSystem farm; public float damagedel; public float currentsize; public float damagedevide;
    void Awake()
    {
        
    }

    void FixedUpdate()
    {
        damagedel += Time.deltaTime;
        if (damagedel >= 0.1f) {
            // OverlapSphere takes a radius, so currentsize is treated as a diameter.
            Collider[] hitColliders = Physics.OverlapSphere(transform.position, (currentsize/2));
            for (int l = 0; l < hitColliders.Length; l++)
            {
                if (hitColliders[l].transform.TryGetComponent(out blockdata hitBlock))
                {
                    if (drl.stat.returnNumber(28) > 0) {
                    // A block that is already poisoned gains a fifth of the damage times stat 28.
                    // A fresh block gets a new PoisonThing with stat 28 plus damage times stat 28,
                    // and its green channel rises by 20, clamped at 255.
                    if (hitColliders[l].transform.TryGetComponent(out PoisonThing poisonBlock))
                    { poisonBlock.dps += (drl.returnDamage(false)/5) * drl.stat.returnNumber(28); hitColliders[l].transform.GetComponent<SpriteRenderer>().color += new Color32(0, 50, 0, 0); }
                        else { hitColliders[l].transform.gameObject.AddComponent<PoisonThing>(); hitColliders[l].transform.gameObject.GetComponent<PoisonThing>().dps += (drl.stat.returnNumber(28) + (drl.returnDamage(false) * drl.stat.returnNumber(28))); byte gr = (byte)Mathf.Clamp((hitColliders[l].transform.GetComponent<SpriteRenderer>().color.g * 255) + 20, 0, 255); byte rr = (byte)((hitColliders[l].transform.GetComponent<SpriteRenderer>().color.r * 255)); byte br = (byte)((hitColliders[l].transform.GetComponent<SpriteRenderer>().color.b * 255)); hitColliders[l].transform.GetComponent<SpriteRenderer>().color = new Color32(rr, gr, br, 255); }
                    }
                    
                    if (hitBlock.name != "core" && hitBlock.name != "enemy")
                    {
                        // Blocks at or below a quarter of maxhealth use broken1 and others use
                        // broken2. This check runs before the damage is applied, so the sprite
                        // reflects health from the previous pulse.
                        if (hitBlock.health <= hitBlock.maxhealth / 4)
                        {
                            hitColliders[l].GetComponent<SpriteRenderer>().sprite = drl.man.broken1;
                        }
                        else
                        {
                            hitColliders[l].GetComponent<SpriteRenderer>().sprite = drl.man.broken2;
                        }
                    }

                    // Enemies pay resource 22 on every pulse they are in range, not only when they
                    // die, scaled by prestige to the power 2.6.
                    if (hitBlock.name == "enemy") { drl.res.AddValue(22, Mathf.Pow(drl.Gen.prestige, 2.6f)); }
                    hitBlock.health -= (drl.returnDamage(false)/100) * damagedevide;
                    if (hitBlock.health <= 0)
                    {
                        if (hitBlock.name == "core")
                        {
                            drl.DestroyBlock(hitBlock, hitColliders[l].transform);
                        }
                        else
                        {
                             
                            if (drl.stat.returnNumber(54) >= 1) { mile.blocksbroken += 1; }
                            // Operator precedence makes the payout amount times stat 6, plus
                            // electricitycurrent, plus stat 24 times 10. For amount 3, stat 6 of
                            // 2, electricity 5 and stat 24 of 1, that is 6 + 5 + 10 = 21.
                            drl.res.AddValue(hitBlock.type, (hitBlock.amount * drl.stat.returnNumber(6)) + (drl.electricitycurrent + (1 * drl.stat.returnNumber(24)) * 10));

                            if (drl.stat.returnNumber(38) > 0)
                            {
                                farm.CheckChance(hitBlock.type, hitBlock.transform);
                            }

                            Destroy(hitBlock.gameObject);
                        }
                    }

                }
            }
            // The timer resets to zero instead of subtracting 0.1, so any leftover time is
            // dropped.
            damagedel = 0;
        }
    }
}
