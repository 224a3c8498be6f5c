using UnityEngine;

public class sacrificemanager : MonoBehaviour
{
    public float[] cost;
    public int[] unlocked;
    public ResourceManager res;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Stores 1 as the unlocked flag; bought must be a valid index into unlocked.
    /// </summary>
    void Buy(int bought)
    {
        unlocked[bought] = 1;
    }
}
