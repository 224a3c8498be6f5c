/*
 * Makes an object follow the Drill with SmoothDamp and spin at a rate taken from the drill's
 * stats, but only while stat 80 is positive. It looks the Drill up each tick until one is found.
 */
using UnityEngine;

public class enerballrot : MonoBehaviour
{
    public Transform drillpos;
    public float smoothTime = 0.5f;
    private Vector3 velocity = Vector3.zero;
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if (drillpos != null)
        {
            if (drillpos.GetComponent<Drill>().stat.returnNumber(80) > 0)
            {
                transform.position = Vector3.SmoothDamp(transform.position, drillpos.position, ref velocity, smoothTime);
                // The spin per physics tick is three times stat 82, in degrees.
                transform.Rotate(0, 0, drillpos.GetComponent<Drill>().stat.returnNumber(82) * 3);
            }
        }
        else
        {
            drillpos = FindObjectOfType<Drill>()?.transform;
        }
    }
}
