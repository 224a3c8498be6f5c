/*
 * Lets the player zoom and drag a camera with the mouse, in one of two modes. Normally scrolling
 * changes the orthographic size. On the upgrade screen scrolling moves the camera along z instead,
 * and any movement happens only while upgradesss is active. In both modes, holding the left button
 * drags the view.
 */
using UnityEngine;

public class SolarSystemCamController : MonoBehaviour
{
    private float dist;
    private Vector3 MouseStart;
    public float zoomspeed;
    public bool upgradescreen;
    public GameObject upgradesss;
    void Start()
    {
        // The starting z is used as the depth for every screen-to-world conversion.
        dist = transform.position.z;
    }

    // Update is called once per frame
    void Update()
    {
        if(!upgradescreen)
        {
            MoveCamera();
        }
        else
        {
            if(upgradesss.active == true)
            {
                MoveCamera();
            }
        }

    }
    void MoveCamera()
    {
        if (!upgradescreen)
        {
            if (Input.mouseScrollDelta.y > 0)
            {
                // Zooming in shrinks the size by zoomspeed percent of itself, while zooming out
                // adds a fixed zoomspeed/10. With zoomspeed 10 and size 20, one notch in gives 18
                // and one notch out gives 21.
                transform.GetComponent<Camera>().orthographicSize -= zoomspeed * transform.GetComponent<Camera>().orthographicSize / 100;
            }
            if (Input.mouseScrollDelta.y < 0)
            {
                transform.GetComponent<Camera>().orthographicSize += zoomspeed / 10;
            }
            transform.GetComponent<Camera>().orthographicSize = Mathf.Clamp(transform.GetComponent<Camera>().orthographicSize, 0, 25);
        }
        else
        {
            if (Input.mouseScrollDelta.y > 0)
            {
                transform.position += new Vector3(0,0,zoomspeed);
            }
            if (Input.mouseScrollDelta.y < 0)
            {
                transform.position -= new Vector3(0, 0, zoomspeed);
            }
            transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Clamp(transform.position.z, -30, 92));

        }

        if (Input.GetMouseButtonDown(0))
        {
            MouseStart = new Vector3(Input.mousePosition.x, Input.mousePosition.y, dist);
            MouseStart = transform.GetComponent<Camera>().ScreenToWorldPoint(MouseStart);
            MouseStart.z = transform.position.z;
        }
        else if (Input.GetMouseButton(0))
        {
            Vector3 MouseWorldPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, dist);
            MouseWorldPos = transform.GetComponent<Camera>().ScreenToWorldPoint(MouseWorldPos);
            MouseWorldPos.z = transform.position.z;
            // Moving by the offset from the press point keeps the grabbed world point under the
            // cursor. Both points take the camera's own z, so dragging never changes depth.
            transform.position = transform.position - (MouseWorldPos - MouseStart);
        }
    }
}
