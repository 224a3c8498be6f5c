/*
 * Each physics step, turns the camera to the player's z angle plus 90 degrees and eases it toward
 * the player's position, at a depth the scroll wheel sets between -10 and -25.
 */
using UnityEngine;

public class CamMove : MonoBehaviour
{
    public Transform player;
    public Transform focuspoint;
    public float smoothTime = 0.3f;

    float zoom;
    public float delay;

    private Vector3 velocity = Vector3.zero;

    private void Awake()
    {
        zoom = -10;
     
    }

    void AnchorRotate()
    {
        transform.eulerAngles = new Vector3(0, 0, player.eulerAngles.z + 90);
    }

    private void FixedUpdate()
    {
        AnchorRotate();
        transform.position = Vector3.SmoothDamp(transform.position, new Vector3(player.position.x, player.position.y, zoom), ref velocity, smoothTime);

        // The clamp runs after the move, so a scroll step past the range is used as the target for
        // one step before being pulled back.
        zoom = Mathf.Clamp(zoom, -25, -10);
    }

    private void Update()
    {
        if (Input.GetAxis("Mouse ScrollWheel") > 0f) // forward
        {
            zoom += 1;
        }

        if (Input.GetAxis("Mouse ScrollWheel") < 0f) // backwards
        {
            zoom -= 1;
        }
    }
}
