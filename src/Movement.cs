/*
 * Steers a physics body toward the mouse: each physics step it turns the object to face the
 * cursor, turns anchor to point at rotat, and pushes the body with constant forces plus
 * keybind-driven forces along anchor's axes. Keybind forces use stat 2 as their strength, divided
 * by a frost factor read from the Drill component.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public Transform anchor;
    public Transform rotat;
    public Rigidbody rb;
    public Camera ram;
    public float speed;
    public Stats stat;
    public SettingsManager setty;
    private void Awake()
    {
        stat = GameObject.FindGameObjectWithTag("stats").GetComponent<Stats>();
    }

    private void Update()
    {


        if (Input.GetKeyDown(KeyCode.L))
        {
            FindObjectOfType<Generation>().plubo();
        }
    }

    void RotateToMouse()
    {



        var mousePosition = Input.mousePosition;
        mousePosition.z = 10f;

        // The angle is taken in screen space from the object to the cursor, then the camera's z
        // rotation is added so the facing stays correct when the camera is rolled.
        var objectPos = ram.WorldToScreenPoint(transform.position);
        mousePosition.x = mousePosition.x - objectPos.x;
        mousePosition.y = mousePosition.y - objectPos.y;


        float angle = Mathf.Atan2(mousePosition.y, mousePosition.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle + ram.transform.eulerAngles.z));
    }
    void AnchorRotate()
    {
        var targetPos = rotat.transform.position;
        targetPos.z = 0;

        var anchorPos = anchor.position;
        targetPos.x = targetPos.x - anchorPos.x;
        targetPos.y = targetPos.y - anchorPos.y;

        float angle = Mathf.Atan2(targetPos.y, targetPos.x) * Mathf.Rad2Deg;
        anchor.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }


    private void FixedUpdate()
    {
        RotateToMouse();
        
        AnchorRotate();

        rb.AddForce(anchor.right * 10);

        rb.AddForce(transform.right * 5);
        if (Input.GetKey((KeyCode)setty.keybinds[1]))
        {
            // The frost factor is frostmeter/50 clamped to 1..100: a frostmeter of 0 to 50 gives
            // full force, 150 gives a third, and 5000 or more gives a hundredth.
            rb.AddForce(anchor.up * -stat.returnNumber(2) / Mathf.Clamp(transform.GetComponent<Drill>().frostmeter / 50, 1, 100));
        }

        if (Input.GetKey((KeyCode)setty.keybinds[3]))
        {
            rb.AddForce(anchor.up * stat.returnNumber(2) / Mathf.Clamp(transform.GetComponent<Drill>().frostmeter / 50, 1, 100));
        }
        // Movement along anchor.right, at 1.5 times strength, needs stat 8 above zero.
        if (stat.returnNumber(8) > 0)
        {
            if (Input.GetKey((KeyCode)setty.keybinds[0]))
            {
                rb.AddForce(anchor.right * (-stat.returnNumber(2) * 1.5f) / Mathf.Clamp(transform.GetComponent<Drill>().frostmeter / 50, 1, 100));
            }
            if (Input.GetKey((KeyCode)setty.keybinds[2]))
            {
                rb.AddForce(anchor.right * (stat.returnNumber(2) * 1.5f) / Mathf.Clamp(transform.GetComponent<Drill>().frostmeter / 50, 1, 100));
            }
        }
    }
}
