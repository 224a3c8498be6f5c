/*
 * Moves the object back and forth along its right axis by 0.2 units per physics step, reversing
 * every 0.4 s. A random start delay of up to 1 s puts copies out of step with each other.
 */
using UnityEngine;

public class wavemovert : MonoBehaviour
{
    float delay;
    float step = 0.2f;
    bool turn;
    void Awake()
    {
        delay = Random.Range(-1f,0f);
    }

    void FixedUpdate()
    {
        transform.position += transform.right * step;
        delay += Time.deltaTime;
        if (delay >= 0.4f)
        {
            if(turn == false)
            {
                step = -0.2f;
                turn = true;
                delay = 0;
            }
            else
            {
                step = 0.2f;
                turn = false;
                delay = 0;
            }
        }
    }
}
