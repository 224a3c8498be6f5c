/*
 * Steers a companion toward the object tagged "generator" each physics step, turning its anchor to
 * face it and pushing along that line. On touching a "block" it deals a fifth of the player's
 * Drill damage through that Drill, recoils, and shows the second animation frame for about 0.2
 * seconds.
 */
using UnityEngine;

public class buddy : MonoBehaviour
{
    public Transform anchor;
    public Transform rotat;

    public Rigidbody rb;
    public Drill drl;
    public bool lilmunch;
    private float turn;
    public GameObject[] anim;

    private void Awake() {
        rotat = GameObject.FindGameObjectWithTag("generator").transform;
        drl = GameObject.FindGameObjectWithTag("Player").GetComponent<Drill>();
    }

    private void AnchorRotate() { 
        Vector3 offset = rotat.transform.position;

        // Gets the angle between teh 2 objects
        offset.z = 0f;
        offset.x = offset.x - anchor.position.x;
        offset.y = offset.y - anchor.position.y;

        // Atan2 of the offset gives the z angle that makes anchor.right point at the target; an
        // offset of (0, 5) gives 90 degrees, straight up.
        float angle = Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg;
        anchor.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }

    private void FixedUpdate()
    {
        AnchorRotate();
        rb.AddForce(anchor.right * 60f);

        if(lilmunch)
        {
            anim[1].SetActive(true);
            anim[0].SetActive(false);
            turn += Time.deltaTime;
        if(turn >= 0.2f)
            {
                turn = 0;
                lilmunch = false;
            }
        }
        else
        {
            anim[0].SetActive(true);
            anim[1].SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "block")
        {
            // Predicts the kill before HitBlock applies the same damage, so the 0.1 growth and the
            // large -300 recoil happen only on a finishing bite.
            if(other.transform.GetComponent<blockdata>().health - (drl.returnDamage(false) / 5f) <= 0)
            {
                transform.localScale += new Vector3(0.1f, 0.1f, 0f);
                rb.AddForce(anchor.right * -300f);
                drl.DestroyBlock(other.transform.GetComponent<blockdata>(), other.transform);
            }
            drl.HitBlock(other.transform.GetComponent<blockdata>(), other.transform, drl.returnDamage(false) / 5f);
            rb.AddForce(anchor.right * -60f);
            lilmunch = true;
        }
    }
}
