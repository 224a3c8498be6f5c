/*
 * Makes a pet follow the drill and shows its name, level and progress. Each physics step it works
 * out two level goals from the PetData and scales two bars by how far each resource is toward its
 * goal. It also eases toward the drill with SmoothDamp and copies the drill's rotation, turned 90
 * degrees. Nothing updates until drillpos is set.
 */
using UnityEngine;
using TMPro;
public class petfly : MonoBehaviour
{
    public Transform drillpos; // The position of the drill
    public float smoothTime = 0.5f; // The time taken to smooth the movement
    public int id;
    public PetManager pete;
    public PetData pett;
    public TextMeshPro nameT;
    public GameObject level1;
    public GameObject level2;
    public Rigidbody fly;
    public Transform lookie;
    public float rotdel;
    public float turne;
    private Vector3 velocity = Vector3.zero;

    // Start is called before the first frame update
    void Start()
    {
        transform.GetComponent<SpriteRenderer>().sprite = pett.icon;
    }

    void FixedUpdate()
    {
        // Each goal is starting * (level - 1) ^ increase. With starting1 at 10, level 3 and
        // increase1 at 2, goal1 is 40.
        float goal1 = pett.starting1 * Mathf.Pow(pett.level - 1, pett.increase1);
        float goal2 = pett.starting2 * Mathf.Pow(pett.level - 1, pett.increase2);
        if (drillpos != null)
        {
            nameT.text = pett.name + " [" + pett.level.ToString() + "]";          
            if (pett.resource1 <= goal1)
            {
                // Bars fill along x only and stay full once a resource passes its goal. A
                // resource1 of 20 against a goal of 40 gives a scale of 0.5.
                float rescale1 = Mathf.InverseLerp(0, goal1, pett.resource1);
                level1.transform.localScale = new Vector3(rescale1, 1, 1);
            }
            else { level1.transform.localScale = new Vector3(1, 1, 1); }
            if (pett.resource2 <= goal2)
            {
                float rescale2 = Mathf.InverseLerp(0, goal2, pett.resource2);
                level2.transform.localScale = new Vector3(rescale2, 1, 1);
            }
            else { level2.transform.localScale = new Vector3(1, 1, 1); }
            transform.position = Vector3.SmoothDamp(transform.position, drillpos.position, ref velocity, smoothTime); // Use SmoothDamp to smoothly move the pet towards the drill position
            transform.rotation = drillpos.rotation;
            transform.Rotate(0, 0, 90);
        }
    }
}
