/*
 * Runs the end-of-game screen. It unlocks the "beat the game" achievement on Awake, ties the music
 * volume to a slider each frame, and offers buttons to skip to the credits, reload the SolarSystem
 * scene or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class credits : MonoBehaviour
{
    public Slider musicV;
    public AudioSource musicA;
    public GameObject end; public GameObject creditsG; public steamachievementmanager steamy;
    
    private void Awake()
    {
        steamy.SetAchievement("beat the game");
    }
    void Update()
    {
        musicA.volume = musicV.value;
    }
            /// <summary>
            /// Setting the slider to 0 also mutes the music on the next Update.
            /// </summary>
            public void Skip() {end.SetActive(false); creditsG.SetActive(true); musicV.value = 0; }
            public void Resset() { SceneManager.LoadScene("SolarSystem"); }
            public void Quirty() { 
                Application.Quit();
            }
}
