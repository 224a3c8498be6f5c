/*
 * On Awake, turns every child tagged "block" into a meteorite block of type 28 with 1/200 of the
 * core's maxhealth, and picks a random spin. It then drifts toward the Generation object while
 * spinning. On contact with a "block" trigger, it hands its block children to its own parent and
 * destroys the rest of itself.
 */
using System.Linq;
using UnityEngine;

public class meteorite : MonoBehaviour
{
    public Transform gotoa; public Transform anchor;
    public float smoothTime = 2f;
    private Vector3 velocity = Vector3.zero; public float rotato;
    void Awake()
    {
        // The spin is a fixed random value between -2 and 2 degrees per physics tick.
        rotato = Random.Range(-2f, 2f);
        gotoa = FindObjectOfType<Generation>().transform;
        foreach (Transform child in transform)
        {
            if (child.tag == "block")
            {
                child.GetComponent<blockdata>().type = 28;
                child.GetComponent<blockdata>().name = "meteorite";
                child.GetComponent<blockdata>().maxhealth = FindObjectOfType<Generation>().core.maxhealth/200;
                // Health starts full, at the scaled maxhealth just set.
                child.GetComponent<blockdata>().health = child.GetComponent<blockdata>().maxhealth;
            }
        }
    }

    void FixedUpdate()
    {
        transform.Rotate(0,0,rotato);
        transform.position = Vector3.SmoothDamp(transform.position, gotoa.position, ref velocity, smoothTime);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("block"))
        {
            // The children are copied into an array first, because reparenting them during a live
            // foreach over the transform would change the list being walked.
            foreach (Transform child in transform.Cast<Transform>().ToArray())
            {
                if (child.tag == "block") {
                    child.parent = transform.parent;
                }
                else
                {
                    Destroy(child.gameObject);
                }
            }
            Destroy(gameObject);
        }
    }
}
