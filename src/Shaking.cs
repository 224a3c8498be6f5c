/*
 * Jitters an object around its starting position for destroyDelay seconds, then puts it back and
 * removes only this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shaking : MonoBehaviour
{
    public Vector3 originalpos;
    public Vector3 newpos;
    Vector3 velocity = Vector3.zero;
    public float smoothTime = 0.3f;
    public float maxdelay;
    float delay;
    public float strength;
    public float ze;
    public float destroyDelay;
    float destroydel;

    void Awake()
    {
    }

    void FixedUpdate()
    {
        // A zero position counts as unset, so an object placed at the origin recaptures its
        // position every step.
        if(originalpos == Vector3.zero)
        {
            originalpos = transform.position;
        }
        delay += Time.deltaTime;
        if(delay >= maxdelay)
        {
            // Every maxdelay seconds a new target is picked within ±strength on x and y, with z
            // set to ze rather than the original z.
            newpos = new Vector3(originalpos.x + Random.Range(-strength, strength), originalpos.y + Random.Range(-strength, strength), ze);
            delay = 0;
        }   
        if(newpos != Vector3.zero)
        {
            transform.position = Vector3.SmoothDamp(transform.position, newpos, ref velocity, smoothTime);
        }
        destroydel += Time.deltaTime;
        if(destroydel >= destroyDelay)
        {
            transform.position = originalpos;
            Destroy(this);
        }
       
    }
}
