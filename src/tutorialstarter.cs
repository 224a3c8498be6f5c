/*
 * Runs a four-step tutorial panel. Update shows the text for the current level and checks that
 * step's goal: being in SampleScene, then 30 of resource 0, then 30 coins, then stat[0] at 2 or
 * more. When a goal is met, Update plays the close animation and sets goalMet, and FixedUpdate
 * advances the level one second later. At level 4 the tutorial is saved as done, the panel is
 * hidden and the tutorial achievement is set. The saved flag makes later runs start at level 4.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using Steamworks;
public class tutorialstarter : MonoBehaviour
{
    public string[] tutorialS;
    public string[] tutorialmainS;
    public TextMeshProUGUI tutorialT;
    public TextMeshProUGUI tutorialmainT;
    public int level;
    public ResourceManager res;
    public Stats stat;
    public GameObject itdo;
    public Animator anim;
    bool goalMet;
    public float dothedee;
    bool finished;
    public steamachievementmanager steamy;
    void Awake()
    {
        // With the saved flag, level starts at 4 and finished is set, so Update's level 4 branch
        // does not play the close animation again.
        if (PlayerPrefs.GetFloat("tutorialdone") == 1)
        {
            level = 4;
            finished = true;
            itdo.SetActive(false);
        }
    }
    /// <summary>
    /// ups completes only step 0, as an alternative to reaching the scene.
    /// </summary>
    public void ups()
    {
        if (level == 0)
        {
            goalMet = true;
            anim.Play("tutorialclose");
        }
    }
    // Update is called once per frame
    void Update()
    {
        // res and stat are looked up once a ResourceManager exists. Steps 1 to 3 read them, so
        // they must be found before those steps run.
        if (FindObjectOfType<ResourceManager>() != null && res == null)
        {
            res = FindObjectOfType<ResourceManager>();
            stat = FindObjectOfType<Stats>();
        }
        if(level == 4)
        {
            // This runs every frame at level 4, and SetAchievement skips names that are already
            // unlocked.
            steamy.SetAchievement("tutorial");
        }
        // The panel is shown in any scene except Intro until the tutorial is done.
        if (level != 4 && SceneManager.GetActiveScene() != SceneManager.GetSceneByName("Intro"))
        {
            itdo.SetActive(true);
        }
        if(level == 0)
        {
            tutorialT.text = tutorialS[level];
            tutorialmainT.text = tutorialmainS[level];
            if(SceneManager.GetActiveScene() == SceneManager.GetSceneByName("SampleScene"))
            {
                goalMet = true;
                anim.Play("tutorialclose");
            }
        }
        if (level == 1)
        {
            tutorialT.text = tutorialS[level];
            tutorialmainT.text = tutorialmainS[level];
            // While goalMet waits for FixedUpdate, this check still passes each frame and calls
            // anim.Play again.
            if (res.resourceamount[0] >= 30)
            {                
                goalMet = true;
                anim.Play("tutorialclose");
            }
        }
        if (level == 2)
        {
            
            tutorialT.text = tutorialS[level];
            tutorialmainT.text = tutorialmainS[level];
            if (res.coins >= 30)
            {
                goalMet = true;
                anim.Play("tutorialclose");
            }
        }
        if (level == 3)
        {
            tutorialT.text = tutorialS[level];
            tutorialmainT.text = tutorialmainS[level];
            if (stat.stat[0] >= 2)
            {
                goalMet = true;
                anim.Play("tutorialclose");
            }

        }
        if(level == 4 && !finished)
        {
            anim.Play("tutorialclose");
            goalMet = true;
        }
    }
    private void FixedUpdate()
    {
        if (goalMet)
        {
            // A met goal sets goalMet. The level then advances one second later, after the close
            // animation, and the next step's animation plays.
            dothedee += Time.deltaTime;
            if (dothedee >= 1)
            {
                Debug.Log("tw");
                level++;
                goalMet = false;
                dothedee = 0;
                anim.Play("tutorialUIT");
                // Reaching 4 saves tutorialdone, so Awake skips the tutorial on later runs.
                if (level == 4)
                {
                    PlayerPrefs.SetFloat("tutorialdone", 1);
                    itdo.SetActive(false);
                    finished = true;
                }
            }
        }
    }
}
