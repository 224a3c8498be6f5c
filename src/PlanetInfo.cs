/*
 * Represents one planet on the map: it stores that planet's generation settings, fills the shared
 * info panel when clicked and copies its settings into the PlanetGeneratorManager. Prestige and
 * bought state are kept in PlayerPrefs under keys built from ID. FixedUpdate re-reads them every
 * step and compares Stats.returnNumber(7) with level to decide whether the planet is hidden, shown
 * as unknown or selectable. BigChungus marks the planet bought and then repeats the click's panel
 * and generator setup along the bought path.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlanetInfo : MonoBehaviour
{
    public string name;
    public string description;
    public int size;
    public float strength;
    public float scale;
    public int seed;
    public int amount;
    public int deepness;
    public float oremultiplier;
    /// <summary>
    /// Multiplied by prestige for the fuel cost shown in the panel; for example, 2 with prestige 3
    /// shows 6.
    /// </summary>
    public float fuelpersecond = 1;
    /// <summary>
    /// Starts at 1, and a saved value above 1 replaces it.
    /// </summary>
    public float prestige = 1;
    public string ID;
    public bool visible;
    public bool bought;
    public bool selectable;
    public float sell;
    /// <summary>
    /// Threshold for Stats.returnNumber(7): at one below this value the sprite becomes visible, and
    /// at this value the planet becomes selectable.
    /// </summary>
    public float level;
    public TravelUI trav;
    public bool frost;
    public bool radiation;
    public bool enemiesB;
    public bool meteors;
    public bool movewave;
    public bool blackhole;
    public GameObject questionarl;
    public GameObject[] enemies;
    public int[] changes;
    public Color32[] colore;
    public string[] resources;
    public int[] resourcesreal;
    public Sprite[] blocksprites;
    public Sprite broken1;
    public Sprite broken2;
    public float[] healthmultiplier;
    public Vector3 sizee;
    public Challenges thischal;
    public GameObject challengeshow;
    public Color32 atmosphere;
    public TextMeshProUGUI nameT;
    public TextMeshProUGUI desT;
    public TextMeshProUGUI sizeT;
    public TextMeshProUGUI deformationT;
    public TextMeshProUGUI buyortravT;
    public TextMeshProUGUI fuelcostT;

    /// <summary>
    /// numberT, resourceT and layercolors are indexed 0 to 2, so each needs at least three entries,
    /// as do changes, colore and resources.
    /// </summary>
    public TextMeshProUGUI[] numberT;
    public TextMeshProUGUI[] resourceT;
    public TextMeshProUGUI boost;
    public Image[] layercolors;
    public bool doe;
    public Image planetI;
    public GameObject set;
    public AudioSource theme;
    public bool caveon;
    public float cavescale;
    public float cavefreg;
    public float spinny;
    public Stats stats;
    public Toggle challeg1;
    public Toggle challeg2;
    public Toggle challeg3;
    public MyUIHoverListener uiListener;
    public GameObject circleshow;
    public void Awake()
    {
        // Only a saved prestige above 1 is loaded, and the current value is always written back,
        // so a planet with nothing saved stores its default on first load. ID must be set before
        // Awake because it forms the key.
        if(PlayerPrefs.GetFloat(ID + "prestige") > 1){
        prestige = PlayerPrefs.GetFloat(ID + "prestige");
        }
         PlayerPrefs.SetFloat(ID + "prestige", prestige);
        sizee = transform.localScale;
        stats = GameObject.FindGameObjectWithTag("stats").GetComponent<Stats>();
    }
    public void OnMouseDown()
    {
        // Clicks over UI are ignored through the hover listener, and only selectable planets
        // respond.
        if (!uiListener.isUIOverride)
        {
            if (selectable)
            {
            ResourceManager res = GameObject.FindGameObjectWithTag("resourceman").GetComponent<ResourceManager>();
            set.SetActive(true);
            nameT.text = name+ "[" + prestige +"]";
            desT.text = description;
            sizeT.text = "Size: " + size;
            deformationT.text = "Terrain Roughness: " + strength;
            fuelcostT.text = "fuel per second: " + fuelpersecond*prestige;
            planetI.color = colore[0];
            layercolors[0].color = colore[0];
            layercolors[1].color = colore[1];
            layercolors[2].color = colore[2];
            numberT[0].text = changes[0] + "";
            numberT[1].text = changes[1] + "";
            numberT[2].text = changes[2] + "";
            resourceT[0].text = resources[0];
            resourceT[1].text = resources[1];
            resourceT[2].text = resources[2];
            // The three challenge toggles are cleared on every selection.
            challeg1.isOn = false;
            challeg2.isOn = false;
            challeg3.isOn = false;
            // planetPwithoutthing, bought and cost are set on every selection, bought or not,
            // while the full settings further down are copied only for bought planets.
            // actualprestige is forced to 1 only when prestige is at most 1 and is otherwise left
            // unchanged.
            PlanetGeneratorManager gen = GameObject.FindGameObjectWithTag("planetgen").GetComponent<PlanetGeneratorManager>();
            gen.planetPwithoutthing = transform;
            gen.bought = bought;
            gen.cost = sell;
            if(prestige <= 1){
                gen.actualprestige = 1;
            }
            if(prestige > 1)
            {
                // The challenge panel is shown only for planets with prestige above 1.
                challengeshow.SetActive(true);
            }else{
                challengeshow.SetActive(false);
            }
            if (bought == false)
            {
                buyortravT.text = "buy: $" + res.numberconverter(sell);
            }
            else
            {
                buyortravT.text = "travel";
                // The FindGameObjectWithTag above already needs a "planetgen" object, so this check
                // does not prevent an earlier failure.
                if (GameObject.FindGameObjectsWithTag("planetgen").Length >= 1)
                {

                    GameObject.FindGameObjectWithTag("planetgengiz").GetComponent<SolarSystemGizmo>().selected = transform;
                    GameObject.FindGameObjectWithTag("planetgengiz").GetComponent<SolarSystemGizmo>().selectedReal = transform;
                    GameObject.FindGameObjectWithTag("planetgengiz").GetComponent<SolarSystemGizmo>().delay = 0;
                    // Arrays such as changes, colore and resources are reference types, so the
                    // generator shares these arrays with this planet instead of holding copies.
                    gen.changes = changes;
                    gen.colore = colore;
                    gen.resources = resources;
                    gen.size = size;
                    gen.strength = strength;
                    gen.scale = scale;
                    gen.amount = amount;
                    gen.deepness = deepness;
                    gen.blocksprites = blocksprites;
                    gen.healthmultiplier = healthmultiplier;
                    gen.atmosphere = atmosphere;
                    gen.oremultiplier = oremultiplier;
                    gen.fuelpersecond = fuelpersecond;
                    gen.prestige = prestige;
                    gen.ID = ID;
                    gen.frost = frost;
                    gen.enemiesB = enemiesB;
                    gen.enemies = enemies;
                    gen.radiation = radiation;
                    gen.resourcesreal = resourcesreal;
                    gen.meteors = meteors;
                    gen.movewave = movewave;
                    gen.broken1 = broken1;
                    gen.broken2 = broken2;
                    gen.cavescale = cavescale;
                    gen.cavefreg = cavefreg;
                    gen.caveon = caveon;
                    gen.spinny = spinny;
                    gen.blackhole = blackhole;
                    // The generator's AudioSource receives this planet's theme clip, so theme must
                    // not be null at this point.
                    gen.GetComponent<AudioSource>().clip = theme.clip;
                    if(bought)
                    {
                        gen.planetP = transform;
                    }
                }
            }
            // Runs for every click on a selectable planet, whether it is bought or not.
            trav.prestigechose();
            }
            
        }
    }
    /// <summary>
    /// Saves 1 under ID + "bought", sets bought and fills the panel as OnMouseDown does. Because
    /// bought is now true, the travel branch always runs, so the gizmo selection and the
    /// generator's settings switch to this planet straight away. Here the name is shown without the
    /// prestige suffix.
    /// </summary>
    public void BigChungus()
    {
        ResourceManager res = GameObject.FindGameObjectWithTag("resourceman").GetComponent<ResourceManager>();
        PlayerPrefs.SetFloat(ID + "bought", 1);
        bought = true;
        set.SetActive(true);
        nameT.text = name;
        desT.text = description;
        sizeT.text = "Size: " + size;
        deformationT.text = "Terrain Roughness: " + strength;
        fuelcostT.text = "fuel per second: " + fuelpersecond*prestige;
        planetI.color = colore[0];
        layercolors[0].color = colore[0];
        layercolors[1].color = colore[1];
        layercolors[2].color = colore[2];
        numberT[0].text = changes[0] + "";
        numberT[1].text = changes[1] + "";
        numberT[2].text = changes[2] + "";
        resourceT[0].text = resources[0];
        resourceT[1].text = resources[1];
        resourceT[2].text = resources[2];
        PlanetGeneratorManager gen = GameObject.FindGameObjectWithTag("planetgen").GetComponent<PlanetGeneratorManager>();
            gen.planetPwithoutthing = transform;
            gen.bought = bought;
            gen.cost = sell;
            if(prestige <= 1){
                gen.actualprestige = 1;
            }
            if(prestige > 1)
            {
                challengeshow.SetActive(true);
            }else{
                challengeshow.SetActive(false);
            }
        if (bought == false)
        {
            buyortravT.text = "buy: $" + res.numberconverter(sell);
        }
        else
        {
            buyortravT.text = "travel";
            if (GameObject.FindGameObjectsWithTag("planetgen").Length >= 1)
            {

                GameObject.FindGameObjectWithTag("planetgengiz").GetComponent<SolarSystemGizmo>().selected = transform;
                GameObject.FindGameObjectWithTag("planetgengiz").GetComponent<SolarSystemGizmo>().selectedReal = transform;
                GameObject.FindGameObjectWithTag("planetgengiz").GetComponent<SolarSystemGizmo>().delay = 0;
                gen.changes = changes;
                gen.colore = colore;
                gen.resources = resources;
                gen.size = size;
                gen.strength = strength;
                gen.scale = scale;
                gen.amount = amount;
                gen.deepness = deepness;
                gen.blocksprites = blocksprites;
                gen.healthmultiplier = healthmultiplier;
                gen.atmosphere = atmosphere;
                gen.oremultiplier = oremultiplier;
                gen.fuelpersecond = fuelpersecond;
                gen.prestige = prestige;
                gen.ID = ID;
                gen.frost = frost;
                gen.enemiesB = enemiesB;
                gen.enemies = enemies;
                gen.radiation = radiation;
                gen.resourcesreal = resourcesreal;
                gen.meteors = meteors;
                gen.movewave = movewave;
                gen.broken1 = broken1;
                gen.broken2 = broken2;
                gen.cavescale = cavescale;
                gen.cavefreg = cavefreg;
                gen.caveon = caveon;
                gen.spinny = spinny;
                gen.blackhole = blackhole;
                gen.GetComponent<AudioSource>().clip = theme.clip;
                     if(bought)
                    {
                        gen.planetP = transform;
                    }
            }
        }
    }
    private void OnMouseOver()
    {
         doe = true;
    }
    private void OnMouseExit()
    {
        doe = false;
    }
    private void FixedUpdate()
    {
        // Re-reading on every fixed step picks up any later change to a saved prestige above 1.
        if (PlayerPrefs.GetFloat(ID + "prestige") > 1)
        {
            prestige = PlayerPrefs.GetFloat(ID + "prestige");
        }
        // Example with level 5: a progress of 3 or less hides the sprite and disables the
        // collider. A progress of 4 shows the sprite, and the question mark if the planet is
        // unbought, but leaves selectable and the collider unchanged. A progress of 5 or more sets
        // selectable, enables the collider and tints the sprite.
        if (stats.returnNumber(7) >= level)
        {
            selectable = true;
            GetComponent<BoxCollider>().enabled = true;
            if(circleshow != null){

                circleshow.SetActive(true);
                // The circle uses the planet's first layer colour at alpha 5 out of 255, so it is
                // almost transparent.
                circleshow.GetComponent<SpriteRenderer>().color = new Color32(colore[0].r,colore[0].g,colore[0].b,5);
            }
            // Planets with ID "Supernova" or "Blackhole" keep their own sprite colour and enabled
            // state; in this method only their collider, circle and flags follow the progress
            // rules.
            if (ID != "Supernova" && ID != "Blackhole")
            {
                GetComponent<SpriteRenderer>().color = colore[0];
            }
        }

        if (stats.returnNumber(7) < level - 1)
        {
            if(ID != "Supernova" && ID != "Blackhole")
            {
                GetComponent<SpriteRenderer>().enabled = false;
            }
            GetComponent<BoxCollider>().enabled = false;
        }
        if (stats.returnNumber(7) >= level - 1 && ID != "Supernova" && ID != "Blackhole")
        {
            GetComponent<SpriteRenderer>().enabled = true;
        }
        // A bought planet, whether from the field or from a saved flag of 1, gets visible and
        // selectable set, its question mark hidden and its layer colour applied.
        if (PlayerPrefs.GetFloat(ID + "bought") == 1 || bought)
        {
            bought = true;
            visible = true;
            selectable = true;
            questionarl.SetActive(false);
            if(ID != "Supernova" && ID != "Blackhole")
            {
                GetComponent<SpriteRenderer>().color = colore[0];
            }
        }
        else
        {
            if (stats.returnNumber(7) >= level - 1)
            {
                questionarl.SetActive(true);
            }
            else if (stats.returnNumber(7) >= level)
            {
                questionarl.SetActive(true);
            }
        }
    }
}
