/*
 * Calls doee on the assigned diss once, during Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroG : MonoBehaviour
{
    public disssabkle diss;
    private void Awake()
    {
        diss.doee();
    }
    void Update()
    {
        
    }
}
