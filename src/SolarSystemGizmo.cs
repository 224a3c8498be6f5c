/*
 * Smoothly moves cam toward the selected object at z -10 and lets a left click drop the selection.
 */
using UnityEngine;


public class SolarSystemGizmo : MonoBehaviour
{
    public Transform selected;
    public Transform selectedReal;
    public Transform cam;
    public float delay;
     public float smoothTime = 0.3f;

    private Vector3 velocity = Vector3.zero;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(selected != null)
        {
            cam.position = Vector3.SmoothDamp(cam.position, new Vector3(selected.position.x, selected.position.y, -10), ref velocity, smoothTime);
            delay += Time.deltaTime;
            // delay resets only on the clearing click, so after a cleared selection a new one
            // ignores clicks for its first 0.2 s.
            if(delay >= 0.2f)
            {
                if(Input.GetKeyDown(KeyCode.Mouse0))
                {
                    selected = null;
                    delay = 0;
                }
            }
        }
    }
}
