/*
 * Moves a menu rigidbody around an anchor. Each physics tick the anchor is turned to face rotat.
 * Forces then push along the anchor's right and the body's own right, and A/D or the arrow keys
 * add force along the anchor's up. Entering a "block" trigger knocks the body back and adds a
 * short Shaking effect to the block.
 */
using UnityEngine;

public class menumovement : MonoBehaviour
{
    public Transform anchor;
    public Transform rotat;
    public Rigidbody rb;
    public Camera ram;
    public float speed;
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        AnchorRotate();
        rb.AddForce(anchor.right * 40);
        rb.AddForce(transform.right * 5);
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)) { rb.AddForce(anchor.up * -60); }
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)) { rb.AddForce(anchor.up * 60); }
    }

    void AnchorRotate()
    {
        Vector3 targetPos = rotat.transform.position;
        targetPos.z = 0;
        Vector3 pos = anchor.position;
        targetPos.x -= pos.x;
        targetPos.y -= pos.y;
        // Atan2 of the offset gives the angle in degrees, pointing the anchor's right axis at
        // rotat. For example, an offset of (0, 1) gives 90.
        float angle = Mathf.Atan2(targetPos.y, targetPos.x) * Mathf.Rad2Deg;
        anchor.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }

    void OnTriggerEnter(Collider other) {
        if (other.tag == "block") {
            // The pushback is ten times the steady forward push of 40.
            rb.AddForce(anchor.right * -400);
            Shaking shak = other.transform.gameObject.AddComponent<Shaking>();
            shak.originalpos = other.transform.position;
            shak.destroyDelay = 0.4f; shak.maxdelay = 0.02f; shak.strength = 0.15f; shak.smoothTime = 0.03f;
        }
    }
}
