/*
 * Recenter moves the object to the x-y origin but keeps its z depth.
 */
using UnityEngine;

public class recenter : MonoBehaviour
{
    public void Recenter()
    {
        transform.position = new Vector3(0, 0, transform.position.z);
    }
}
