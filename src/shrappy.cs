/*
 * Draws a fading line from point to hit. Doit sets both ends, then Update narrows the start width
 * by 0.2 per second, from 0.1 to zero in 0.5 s.
 */
using UnityEngine;

public class shrappy : MonoBehaviour
{
    public Transform point;
    public Transform hit;
    public LineRenderer rines;
    float width = 0.1f;
    public void Doit()
    {
        rines = GetComponent<LineRenderer>();
        rines.SetPosition(0, point.position);
        rines.SetPosition(1, hit.position);
    }

    private void Update()
    {
        if (rines != null)
        {
            width -= Time.deltaTime * 0.1f * 2;
            rines.startWidth = width;
            rines.endWidth = 0;
        }
    }
}
