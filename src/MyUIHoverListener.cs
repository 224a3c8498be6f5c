/*
 * Each frame caches whether the pointer is over a UI element of the current EventSystem in
 * isUIOverride, which only this class can set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MyUIHoverListener : MonoBehaviour
{
    public bool isUIOverride { get; private set; }


    void Start()
    {

    }

    void Update()
    {
        isUIOverride = EventSystem.current.IsPointerOverGameObject();
        
    }
}
