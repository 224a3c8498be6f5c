/*
 * Drives a gas cloud that grows, then shrinks, while drifting toward the world origin and getting
 * random shoves. Every 0.3 seconds it finds blocks inside its radius and, through the player's
 * Drill, applies poison, swaps damage sprites, pays resources and removes blocks at zero health or
 * less. DOIT loads size, speed and lifetime from Stats; until it runs they keep their Inspector
 * values.
 */
using UnityEngine;

public class causticgas : MonoBehaviour
{
    public Transform core;
    public Rigidbody rb;
    public Stats stat;
    private float delay;
    public float size;
    public float speed;
    public float lifetime;
    private bool shrinking;
    private float currentsize;
    public float smoothTime = 0.1f;
    private float damagedel;
    public Drill drl;
    public MilestoneManager mile;
    public FarmingSystem farm;
    public GameObject particals;
    public PlanetGeneratorManager Gen;

    public void DOIT()
    {
        size = stat.returnNumber(71);
        speed = stat.returnNumber(72);
        lifetime = stat.returnNumber(73);
        core = GameObject.FindGameObjectWithTag("generator").transform;
    }

    private void FixedUpdate()
    {
        // delay grows at speed per second, so a shove fires every 5/speed seconds; with speed 2
        // that is every 2.5 seconds, each axis getting a random force up to 100.
        delay += Time.deltaTime * speed;
        damagedel += Time.deltaTime;

        transform.localScale = new Vector3(currentsize, currentsize, currentsize);
        // Moves a fixed fraction of the remaining distance to the origin each step, so it slows as
        // it gets close.
        transform.position = Vector3.Lerp(transform.position, new Vector3(0f, 0f, 0f), Time.deltaTime * 0.2f);

        //the scaling thing
        if(!shrinking)
        {
            // Growth and shrinking run at size/lifetime per second, so a full cycle takes twice
            // lifetime; with size 4 and lifetime 2 the cloud peaks at 2 seconds and is destroyed
            // at 4.
            currentsize += (Time.deltaTime / lifetime) * size;
            if (currentsize >= size) shrinking = true;
        }
        else
        {
            currentsize -= (Time.deltaTime / lifetime) * size;
            if (currentsize <= 0) Destroy(gameObject);
        }

        if (delay >= 5)
        {
            rb.AddForce(transform.up * Random.Range(-1f, 1f) * (speed * 50f));
            rb.AddForce(transform.right * Random.Range(-1f, 1f) * (speed * 50f));
            delay = 0f;
        }

        if (damagedel >= 0.3f)
        {
            // The radius is half the uniform scale, matching a sphere whose diameter equals
            // currentsize.
            Collider[] hitColliders = Physics.OverlapSphere(transform.position, currentsize / 2f);
            for (int i = 0; i < hitColliders.Length; i++)
            {
                if (hitColliders[i].transform.TryGetComponent(out blockdata hitBlock))
                {
                    drl.returnDamage(true);
                    if (drl.stat.returnNumber(28) > 0)
                    {
                        if (hitColliders[i].transform.TryGetComponent(out PoisonThing poisonBlock))
                        {
                            // An existing poison stacks damage times the stat; a new one also gets
                            // the bare stat added, and only new poisoning tints the sprite.
                            poisonBlock.dps += drl.returnDamage(false) * drl.stat.returnNumber(28);
                        }
                        else
                        {
                            hitColliders[i].transform.gameObject.AddComponent<PoisonThing>();
                            hitColliders[i].transform.gameObject.GetComponent<PoisonThing>().dps += (drl.stat.returnNumber(28) + drl.returnDamage(false) * drl.stat.returnNumber(28));
                            if (hitBlock.name != "core" && hitBlock.name != "enemy")
                            {
                                // Green is raised by 20 out of 255 and capped; a green of 0.5
                                // becomes 147.5, stored as 147.
                                byte cgreen = (byte)Mathf.Min((hitColliders[i].transform.GetComponent<SpriteRenderer>().color.g * 255) + 20, 255f);
                                byte cred = (byte)(hitColliders[i].transform.GetComponent<SpriteRenderer>().color.r * 255);
                                byte cblue = (byte)(hitColliders[i].transform.GetComponent<SpriteRenderer>().color.b * 255);
                                hitColliders[i].transform.GetComponent<SpriteRenderer>().color = new Color32(cred, cgreen, cblue, 255);
                            }
                        }
                    }
                    if (hitBlock.name != "core" && hitBlock.name != "enemy")
                    {
                        // A quarter of max health or less gets the first broken sprite, anything
                        // above gets the second.
                        if (hitBlock.health <= (hitBlock.maxhealth / 4))
                        {
                            hitBlock.GetComponent<SpriteRenderer>().sprite = drl.man.broken1;
                        }
                        else
                        {
                            hitBlock.GetComponent<SpriteRenderer>().sprite = drl.man.broken2;
                        }
                    }
                    if (hitBlock.name == "enemy")
                    {
                        drl.res.AddValue(22, Mathf.Pow(drl.Gen.prestige, 2.6f), true, true);
                    }
                    if (hitBlock.health <= 0)
                    {
                        // The integer Range excludes 15, so this is a 1 in 15 chance of a particle
                        // burst tinted with the block's colour.
                        if (Random.Range(0, 15) == 1)
                        {
                            GameObject particle = Instantiate(particals, hitColliders[i].transform.position, hitColliders[i].transform.rotation);
                            ParticleSystem.MainModule main = particle.transform.GetComponent<ParticleSystem>().main;
                            main.startColor = new ParticleSystem.MinMaxGradient(hitColliders[i].transform.GetComponent<SpriteRenderer>().color);
                            Destroy(particle, 2);
                        }

                        if (hitBlock.name == "core")
                        {
                            drl.DestroyBlock(hitBlock, hitColliders[i].transform);
                        }
                        else
                        {
                            if (drl.stat.returnNumber(54) >= 1) mile.blocksbroken += 1;
                            // Multiplication binds first, so the bonus is electricitycurrent plus
                            // stat 24 times 10; electricitycurrent 3 and a stat of 2 add 23.
                            drl.res.AddValue(hitBlock.type, (hitBlock.amount * drl.stat.returnNumber(6)) + (drl.electricitycurrent + 1f * drl.stat.returnNumber(24) * 10), true, true);
                            // The float Range includes 101, so a stat of 50 gives about a 50 in
                            // 101 chance.
                            if (drl.stat.returnNumber(29) > 0 && Random.Range(0f, 101f) <= drl.stat.returnNumber(29))
                            {
                                hitBlock.health -= drl.returnDamage(true);
                                drl.res.AddValue(17, drl.stat.returnNumber(30) * Mathf.Pow(drl.man.actualprestige, 3), true, true);
                            }
                            if (drl.stat.returnNumber(38) > 0)
                            {
                                farm.CheckChance(hitBlock.type, hitBlock.transform);
                            }
                            Destroy(hitBlock.gameObject);
                        }
                    }
                }
            }
            // Resetting after the loop keeps the scan to one pass per 0.3 seconds of game time.
            damagedel = 0;
        }
    }
}
