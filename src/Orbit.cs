/*
 * Each physics step while orbitG is set, spins the object about its own z axis and moves it in an
 * orbit around the world origin.
 */
using UnityEngine;

public class Orbit : MonoBehaviour
{
    public float OrbitSpeed;
    public float rotateSpeed;
    public Transform orbitG;
    public PlanetInfo plan;
    private void FixedUpdate()
    {
        if(orbitG != null)
        {
            transform.Rotate(0, 0, rotateSpeed / 10);
            transform.RotateAround(Vector3.zero, Vector3.forward, OrbitSpeed / 10 * Time.deltaTime);
        }

    }
}
