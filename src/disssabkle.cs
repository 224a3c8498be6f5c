/*
 * Shows or hides every object in UI. F2 toggles them, with switche holding the state, and doee and
 * doeee hide or show them all without changing switche.
 */
using UnityEngine;

public class disssabkle : MonoBehaviour
{
    public bool switche;
    public GameObject[] UI;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.F2))
        {
            // When switche is false, this press hides the objects and switche flips to true, so
            // the next press shows them again.
            if(switche == false)
            {
                foreach (GameObject go in UI)
                {
                    go.SetActive(false);
                }
            }
            else
            {
                foreach (GameObject go in UI)
                {
                    go.SetActive(true);
                }
            }
            if(switche == false)
            {
                switche = true;
            }
            else
            {
                switche = false; 
            }
        }
    }
    public void doee()
    {
        foreach (GameObject go in UI)
        {
            go.SetActive(false);
        }
    }
    public void doeee()
    {
        foreach (GameObject go in UI)
        {
            go.SetActive(true);
        }
    }
}
