/*
 * Keeps the game's audio, frame-rate, vsync, particle, camera-shake, window-style, resolution and
 * keybind settings in sync between UI controls, engine settings and PlayerPrefs, and runs the
 * pause menu. The stored float INTROISDONE picks the mode: while it is not 1, the end-screen
 * sliders and dropdown lead and Save writes only the two volumes; once it is 1, the main controls
 * drive everything. Awake restores saved values or applies first-run defaults. Update copies
 * control values into fields and engine settings and saves every frame, and FixedUpdate saves
 * again every half second of fixed time. Window style and resolution are written only by
 * ChangeResStyle, SetResolution and LoadResolution.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
    public float musicvolume;
    public Slider SFXS;
    public Slider MUSICS;
    public Slider FrameRateS;
    public Slider camshakeS;
    public TMP_Dropdown RES;
    /// <summary>
    /// Window-style buttons in the order fullscreen, windowed, borderless; ChangeResStyle shows or
    /// hides the first child of each one's first child as the selection marker.
    /// </summary>
    public GameObject[] RESOPTIONS;
    public TextMeshProUGUI framerateT;
    public Toggle particalsT;
    public Toggle vsyncT;
    bool go;
    bool paused;
    public GameObject menu;
    public GameObject settingse;
    public GameObject deleteasva;

    //endscreen
    public Slider SFXE;
    public Slider MUSICE;
    public TMP_Dropdown RESE;
    /// <summary>
    /// End-screen copy of RESOPTIONS, in the same order, touched only while introG is active.
    /// </summary>
    public GameObject[] RESOPTIONSE;

    public Vector2 currentRes;
    public int framerate;
    /// <summary>
    /// Pause-key gate: Update adds 0.1 to it every frame, so after any reset it reaches the 0.1
    /// threshold on the next frame.
    /// </summary>
    float delay;


    public int currentres;
    public float sfxvolume = -1f;
    public float particals;
    public float camshake;
    public GameObject introG;
    public GameObject solarG;
    public GameObject shopG;
    public GameObject mainG;
    public Transform dier;
    public string[] keybindsS;
    /// <summary>
    /// KeyCode values stored as ints; index 9 is read as the pause key.
    /// </summary>
    public int[] keybinds;
    /// <summary>
    /// Seconds of fixed time since the last periodic Save.
    /// </summary>
    public float savedele;
    /// <summary>
    /// Writes each binding under "settingkeybind" plus its index, and its name under
    /// "settingkeybindS" plus its index. keybindsS must be at least as long as keybinds, or the
    /// second loop throws.
    /// </summary>
    public void updatekeybinds()
    {
        for (int i = 0; i < keybinds.Length; i++)
        {
            PlayerPrefs.SetInt("settingkeybind" + i, keybinds[i]);
        }
        for (int i = 0; i < keybinds.Length; i++)
        {
            PlayerPrefs.SetString("settingkeybindS" + i, keybindsS[i]);
        }
    }
    private void Awake()
    {
        Debug.Log(PlayerPrefs.GetFloat("SFXVOLUMEE"));
            if (PlayerPrefs.GetFloat("INTROISDONE") == 1)
        {
            FrameRateS.value = (int)PlayerPrefs.GetFloat("FRAMERATE");
            framerate = (int)PlayerPrefs.GetFloat("FRAMERATE");
            Application.targetFrameRate = (int)PlayerPrefs.GetFloat("FRAMERATE");
            SFXS.value = PlayerPrefs.GetFloat("SFXVOLUMEE");
            MUSICS.value = PlayerPrefs.GetFloat("MUSICVOLUMEE");
            SFXE.value = PlayerPrefs.GetFloat("SFXVOLUMEE");
            MUSICE.value = PlayerPrefs.GetFloat("MUSICVOLUMEE");
            sfxvolume = PlayerPrefs.GetFloat("SFXVOLUMEE");
            musicvolume = PlayerPrefs.GetFloat("MUSICVOLUMEE");

            vsyncT.isOn = floattobool(PlayerPrefs.GetFloat("settingsVsync"));
            particalsT.isOn = floattobool(PlayerPrefs.GetFloat("settingsparticals"));
            camshakeS.value = PlayerPrefs.GetFloat("settingscameshake");
            PlayerPrefs.GetFloat("settingsresolution");
            Debug.Log((int)PlayerPrefs.GetFloat("settingsresolution"));
            // The style is applied before the resolution because LoadResolution reads the saved
            // style to choose the fullscreen mode.
            ChangeResStyle(PlayerPrefs.GetString("settingswindowstyle"));
                LoadResolution((int)PlayerPrefs.GetFloat("settingsresolution"));
        }
        // PlayerPrefs returns 0 for an absent key. When the key without an index suffix reads 0,
        // the inspector bindings are written out as the saved ones instead of being loaded.
        if (PlayerPrefs.GetInt("settingkeybind") != 0)
        {
            for (int i = 0; i < keybinds.Length; i++)
            {
                keybinds[i] = PlayerPrefs.GetInt("settingkeybind" + i);

            }
            // Binding names are re-saved from keybindsS rather than read back.
            for (int i = 0; i < keybinds.Length; i++)
            {
                PlayerPrefs.SetString("settingkeybindS" + i, keybindsS[i]);
                
            }
        }else
        {
            for (int i = 0; i < keybinds.Length; i++)
            {
                PlayerPrefs.SetInt("settingkeybind" + i, keybinds[i]);
                
            }
        }
        // First-run defaults are 120 FPS, both volumes at 0.2, particles on, vsync off and camera
        // shake at 1. Outside the intro they also mark the intro done, so the main controls are
        // the source from then on.
        if (PlayerPrefs.GetFloat("INTROISDONE") == 0)
        {
            Application.targetFrameRate = 120;
            framerate = 120;
            FrameRateS.value = 120;
            sfxvolume = 0.2f;
            musicvolume = 0.2f;
            SFXS.value = sfxvolume;
            MUSICS.value = musicvolume;
            vsyncT.isOn = false;
            particalsT.isOn = true;
            camshakeS.value = 1;
            camshake = 1;
            go = true;
            if (!introG.activeSelf)
            {
                PlayerPrefs.SetFloat("INTROISDONE", 1);
            }
        }
    }
    /// <summary>
    /// Only exactly 1 maps to true, so an absent key (read as 0) or any other value gives false.
    /// </summary>
    public bool floattobool(float input)
    {
        if(input == 1)
        {
            return (true);
        }
        return (false);
    }
    public float booltofloat(bool input)
    {
        if (input == true)
        {
            return (1);
        }
        return (0);
    }
    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so with a 0.02 s step Save runs
    /// every 25 steps. At a time scale of 0 FixedUpdate stops, so this periodic save halts while
    /// paused, though Update keeps saving.
    /// </summary>
    private void FixedUpdate()
    {
        savedele += Time.deltaTime;
        if(savedele >= 0.5)
        {
            Save();
            savedele = 0;
        }

    }
    
    void Update()
    {
        // While mainG exists but is inactive, every child of dier is destroyed each frame.
        if(mainG != null && !mainG.activeSelf)
        {
            foreach(Transform child in dier)
            {
                Destroy(child.gameObject);
            }
        }
        if (PlayerPrefs.GetFloat("INTROISDONE") == 1)
        {
            sfxvolume = SFXS.value;
            musicvolume = MUSICS.value;
            framerateT.text = "FPS: " + FrameRateS.value;
            framerate = (int)FrameRateS.value;
            particals = booltofloat(particalsT.isOn);
            camshake = camshakeS.value;
            Application.targetFrameRate = framerate;
            // vsyncT on gives a vSyncCount of 1, off gives 0.
            QualitySettings.vSyncCount = (int)booltofloat(vsyncT.isOn);
            delay += 0.1f;
            if(delay >= 0.1f)
            {
                // keybinds[9] is the pause key, so keybinds needs at least ten entries. paused
                // records whether the game is currently paused.
                if (Input.GetKeyDown((KeyCode)keybinds[9]))
                {
                    // Unpause leaves delay alone, so it is zeroed here; Pause zeroes it itself.
                    if (paused)
                    {
                        Unpause();             
                        delay = 0;
                    }
                    else
                    {
                        Pause();
                    }
                }
            }
        }else
        {
            // During the intro the end-screen controls lead and are mirrored into the main ones,
            // so both sets show the same volumes and resolution index.
            Application.targetFrameRate = framerate;
            QualitySettings.vSyncCount = (int)booltofloat(vsyncT.isOn);
            MUSICS.value = MUSICE.value;
            SFXS.value = SFXE.value;
            RES.value = RESE.value;
            sfxvolume = SFXE.value;
            musicvolume = MUSICE.value;
        }
        // Save's own branch on INTROISDONE decides whether the main or end-screen controls are
        // written.
        Save();

    }
    public void Pause()
    {
        // Time scale 0 stops physics and scaled time, which also halts the periodic save in
        // FixedUpdate.
        Time.timeScale = 0f;
        menu.SetActive(true);          
        delay = 0f;
        paused = true;         
    }
    public void Unpause()
    {
        // Hides both the pause menu and the settings panel, so closing from either panel returns
        // straight to play.
        menu.SetActive(false);
        settingse.SetActive(false);
        Time.timeScale = 1f;
        paused = false;

    }
    public Vector2[] resoptions;
    /// <summary>
    /// Recognizes fullscreen, windowed and borderless. It marks the button at index 0, 1 or 2 and
    /// hides the other two markers, updating the end-screen set too only while introG is active.
    /// Any other string changes nothing but still saves. The stored style string is what returnFull
    /// later maps back to a mode.
    /// </summary>
    public void ChangeResStyle(string change)
    {
        if(change == "fullscreen")
        {

            if (introG.activeSelf)
            {

                RESOPTIONSE[1].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                RESOPTIONSE[2].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                RESOPTIONSE[0].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                RESOPTIONS[1].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                RESOPTIONS[2].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                RESOPTIONS[0].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                RESOPTIONS[1].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                RESOPTIONS[2].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                RESOPTIONS[0].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            }
            PlayerPrefs.SetString("settingswindowstyle", "fullscreen");
            Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
        }
        if (change == "windowed")
        {
                if (introG.activeSelf)
                {
                    RESOPTIONSE[0].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                    RESOPTIONSE[2].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                    RESOPTIONSE[1].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                    RESOPTIONS[0].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                    RESOPTIONS[2].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                    RESOPTIONS[1].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                }
            else
            {
                RESOPTIONS[0].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                RESOPTIONS[2].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                RESOPTIONS[1].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            }
            PlayerPrefs.SetString("settingswindowstyle", "windowed");
            Screen.fullScreenMode = FullScreenMode.Windowed;
        }
        if (change == "borderless")
        {
                if (introG.activeSelf)
                {
                    RESOPTIONSE[0].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                    RESOPTIONSE[1].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                    RESOPTIONSE[2].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                    RESOPTIONS[0].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                    RESOPTIONS[1].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                    RESOPTIONS[2].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                }
            else
            {
                RESOPTIONS[0].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                RESOPTIONS[1].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                RESOPTIONS[2].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            }
            PlayerPrefs.SetString("settingswindowstyle", "borderless");
            // Borderless maps to MaximizedWindow, the same mode returnFull gives for it.
            Screen.fullScreenMode = FullScreenMode.MaximizedWindow;
        }
        Save();
    }
    /// <summary>
    /// Reads the end-screen dropdown while introG is active and the main one otherwise. It applies
    /// the matching resoptions entry with the saved window style and stores the index as a float.
    /// Unlike LoadResolution, it leaves the other dropdown unchanged.
    /// </summary>
    public void SetResolution()
    {
        if (introG.activeSelf)
        {
            Screen.SetResolution((int)resoptions[RESE.value].x, (int)resoptions[RESE.value].y, returnFull(PlayerPrefs.GetString("settingswindowstyle")));
            PlayerPrefs.SetFloat("settingsresolution", RESE.value);
            currentres = RESE.value;
        }
        else
        {
            Screen.SetResolution((int)resoptions[RES.value].x, (int)resoptions[RES.value].y, returnFull(PlayerPrefs.GetString("settingswindowstyle")));
            PlayerPrefs.SetFloat("settingsresolution", RES.value);
            currentres = RES.value;
        }
            Save();
    }
    /// <summary>
    /// Applies a stored index and pushes it into both dropdowns; the index must lie within
    /// resoptions or the lookup throws.
    /// </summary>
    public void LoadResolution(int index)
    {
        Screen.SetResolution((int)resoptions[index].x, (int)resoptions[index].y, returnFull(PlayerPrefs.GetString("settingswindowstyle")));
        PlayerPrefs.SetFloat("settingsresolution", index);
        RES.value = index;
        RESE.value = index;
        currentres = index;
    }

    /// <summary>
    /// Asks the PlanetGeneratorManager found in the scene for the new scene, then clears the pause
    /// state the same way Unpause does.
    /// </summary>
    public void changescene(string scene)
    {

        FindObjectOfType<PlanetGeneratorManager>().ChangeScene(scene);
        menu.SetActive(false);
        settingse.SetActive(false);
        Time.timeScale = 1f;
        delay = 0.1f;
        paused = false;

    }
    /// <summary>
    /// After the intro it writes camera shake, frame rate, volumes, particles and vsync from the
    /// main controls; before it, only the two volumes, taken from the end-screen sliders. Toggles
    /// are stored as 1 or 0 through booltofloat.
    /// </summary>
    public void Save()
    {
        if (PlayerPrefs.GetFloat("INTROISDONE") == 1)
        {
            PlayerPrefs.SetFloat("settingscameshake", camshakeS.value);
            PlayerPrefs.SetFloat("FRAMERATE", framerate);
            PlayerPrefs.SetFloat("SFXVOLUMEE", SFXS.value);
            PlayerPrefs.SetFloat("MUSICVOLUMEE", MUSICS.value);
            PlayerPrefs.SetFloat("settingsparticals", booltofloat(particalsT.isOn));
            PlayerPrefs.SetFloat("settingsVsync", booltofloat(vsyncT.isOn));
        }
        else
        {
            PlayerPrefs.SetFloat("SFXVOLUMEE", SFXE.value);
            PlayerPrefs.SetFloat("MUSICVOLUMEE", MUSICE.value);
        }
    }



    /// <summary>
    /// Same mapping as ChangeResStyle; any unrecognized style falls through to MaximizedWindow.
    /// </summary>
    private FullScreenMode returnFull(string style)
    {
        if(style == "fullscreen")
        {
            return FullScreenMode.FullScreenWindow;
        }
        if (style == "windowed")
        {
            return FullScreenMode.Windowed;
        }
        return FullScreenMode.MaximizedWindow;
    }
    /// <summary>
    /// Destroys the tagged and typed manager objects, clears PlayerPrefs, loads SolarSystem and
    /// unpauses. Each FindObjectOfType call needs a live instance, otherwise reading gameObject
    /// throws before the prefs are cleared.
    /// </summary>
    public void DeleteSave()
    {
        Destroy(GameObject.FindGameObjectWithTag("resourceman"));
        Destroy(GameObject.FindGameObjectWithTag("stats"));
        Destroy(GameObject.FindGameObjectWithTag("craft"));
        Destroy(GameObject.FindGameObjectWithTag("mastery"));
        Destroy(FindObjectOfType<FarmingSystem>().gameObject);
        Destroy(FindObjectOfType<PetManager>().gameObject);
        Destroy(FindObjectOfType<MilestoneManager>().gameObject);
        // This also erases INTROISDONE and every setting, so the next Awake applies first-run
        // defaults.
        PlayerPrefs.DeleteAll();
        FindObjectOfType<PlanetGeneratorManager>().ChangeScene("SolarSystem");
        Unpause();
    }
}
