using UnityEngine;

/// <summary>
/// Has no behaviour; Drill only holds a reference to it.
/// </summary>
public class SoundMan : MonoBehaviour
{
}
