using UnityEngine;

/// <summary>
/// Enemy that is pulled toward the core and periodically pushed along its own right axis.
/// </summary>
public class Enemies : MonoBehaviour
{
    public Transform anchor;
    public Transform rotat;
    public Rigidbody rb;
    public float maxdel;
    public float force;
    float del;
    public bool useGrav;
    public Transform gravT;
    public Transform core;

    /// <summary>
    /// Points the anchor from itself toward the player; only z rotation is set because the game
    /// plays on the xy plane.
    /// </summary>
    void AnchorRotate()
    {
        Vector3 pos = rotat.transform.position;
        pos.z = 0f;
        Vector3 pos2 = anchor.position;
        pos.x = pos.x - pos2.x;
        pos.y = pos.y - pos2.y;
        float angle = Mathf.Atan2(pos.y, pos.x) * Mathf.Rad2Deg;
        anchor.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }
    void AnchorRotateG()
    {
        Vector3 pos = core.transform.position;
        pos.z = 0f;
        Vector3 pos2 = gravT.position;
        pos.x = pos.x - pos2.x;
        pos.y = pos.y - pos2.y;
        float angle = Mathf.Atan2(pos.y, pos.x) * Mathf.Rad2Deg;
        gravT.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
     }
    private void Awake()
    {
        rotat = GameObject.FindGameObjectWithTag("Player").transform;
        core= GameObject.FindGameObjectWithTag("generator").transform;

    }

    // Update is called once per frame
    void Update()
    {
        // Gravity toward the core is scaled by the frame time, so it comes to 10 per physics step
        // at any frame rate and adds nothing while paused.
        if (useGrav) { AnchorRotateG(); rb.AddForce(gravT.right * 10 * Time.deltaTime / Time.fixedDeltaTime) ; }
        del += Time.deltaTime;
        if(del >= maxdel)
        {
            AnchorRotate();
            // Uses this object's right axis, not the anchor's, so the push follows the player only
            // if the anchor is this transform or a parent of it.
            rb.AddForce(transform.right * force);
            del = 0;
        }

    }
}
