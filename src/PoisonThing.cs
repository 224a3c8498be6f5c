/*
 * Drains the health of the block on this object once per second while the player's Drill exists,
 * and has the Drill destroy the block once its health is at zero or below.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoisonThing : MonoBehaviour
{
    public float dps;
    float delay;
    public Drill drl;
    public void Awake()
    {
        drl = GameObject.FindGameObjectWithTag("Player").GetComponent<Drill>();
        StartCoroutine(Damage());
    }
    IEnumerator Damage()
    {
        while(drl != null)
        {
        blockdata blck = GetComponent<blockdata>();
        // With dps 5, each tick removes 0.5; the first tick runs during Awake, so a health of 2
        // reaches 0 about 3 seconds later.
        blck.health = blck.health - (dps/10);
        if(blck.health <= 0)
        {
            drl.DestroyBlock(blck, transform);
        }
        yield return new WaitForSeconds(1f);
        }
    }
}
