/*
 * Handles UI button actions: Click optionally wipes all saved prefs, marks the intro as done and
 * switches scene, either directly or through PlanetGeneratorManager; On swaps which groups of
 * objects are active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonDo : MonoBehaviour
{
    public string scene;
    public GameObject[] on;
    public GameObject[] off;
    public bool save;
    public bool trans;
    public void Click()
    {
        if (save)
        {
            PlayerPrefs.DeleteAll();
        }
        // Written after the optional DeleteAll, so this flag survives a full wipe.
        PlayerPrefs.SetFloat("INTROISDONE", 1);
        if (!trans)
        {
            SceneManager.LoadScene(scene);
        } else
        {
            FindObjectOfType<PlanetGeneratorManager>().ChangeScene(scene);
        }

    }

    public void On()
    {
        for (int i = 0; i < off.Length; i++)
        {
            off[i].SetActive(false);
        }
        // Runs after the off loop, so an object listed in both arrays ends up active.
        for (int i = 0; i < on.Length; i++)
        {
            on[i].SetActive(true);
        }
    }

}
