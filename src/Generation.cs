/*
 * Builds a round planet ring by ring from the settings on the object tagged planetgen, and runs
 * the planet's hazards each physics step. plubo copies those settings and clears the old blocks,
 * core, player and spawned objects. It then computes the core's health and the boost values, picks
 * a new noise seed and spawns the player. It must run before rings spawn, because
 * InstantiateCircle reads layers, boost, healthboostM and dropboostM. FixedUpdate lays one ring at
 * a time from radius size inward through InstantiateCircle, and also drives radiation effects,
 * enemy waves and meteors. Prestige raises the counts and regenerates.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

public class Generation : MonoBehaviour
{
    public GameObject block;
    public Vector3 centerPos;
    public string ID;
    public int size;
    public float strength;
    public float scale;
    public int seed;
    public int amount;
    public int deepness;
    public float oremultiplier;
    public float threashhold;
    public float caveStength;
    public float caveScale;

    public float veinthreashhold;
    public float veinStrength;
    public float veinScale;

    public bool frost;
    public bool enemiesB;
    public bool meteors;
    public GameObject[] enemies;
    public blockdata core;
    public GameObject bl;
    public GameObject plaer;
    public int[] changes;
    public Color32[] colore;
    public string[] resources;
    public int[] resourcesreal;
    public Sprite[] blocksprites;
    public Sprite broken1;
    public Sprite broken2;

    public float[] healthmultiplier;
    public float fuelpersecond;
    public float prestige;

    public AudioSource music;
    public TextMeshPro nameT;
    public float boost;
    public float realpres;
    public Color32 atmosphere;
    public int er;
    /// <summary>
    /// Time collected toward the next ring spawn; it is reset each time it reaches 0.01 s.
    /// </summary>
    private float delay;
    public float dropboostM = 1;
    /// <summary>
    /// Seconds since the last enemy wave; a wave fires when this reaches 10.
    /// </summary>
    private float wavedelay;
    public float waveseconds;
    public float waveminutes;
    public TextMeshProUGUI waveT;
    public bool radiation;
    public bool movewave;
    public PostProcessVolume pp;
    public Grain gran;
    public ChromaticAberration crom;
    /// <summary>
    /// Current strength of the radiation grain and chromatic aberration, grown in FixedUpdate.
    /// </summary>
    float increaserad = 0;

    public bool healthboostC;
    public float healthboostM;

    public bool dropboostC;

    //boosts

    public string[] IDC;
    public float[] multiplier;
    public bool[] selected;

    public string[] boostID;
    public float[] boostmultiplier;

    public float[]  completed;

    public Transform spawen;
    public Transform spawenmain;

    public GameObject[] meteorsG;
    public float meteorsF;


    public Stats stat;
    public GameObject statspam;

    public bool shinyblocks;
    public GameObject puttogeth;
    public GameObject[] layers;
    public bool caveon;
    public float cavescale;
    public float cavefreg;

    public float spinny;

    public AudioSource pressyy;
    public GameObject prestigemenu;
    public Transform spawnables;

    public GameObject current;
    public GameObject coreGG;
    public GameObject currelr;
    public Transform corepar;
    public bool blackhole;
    public AudioSource check;

    public TravelUI travis;
    public Transform dier;

    public void Awake()
    {
        plubo();
    }

    public void plubo()
    {
        #region stating planet
        // Settings are copied only when a planetgen object exists; otherwise the values already on
        // this component are used.
        if (GameObject.FindGameObjectsWithTag("planetgen").Length >= 1)
        {
            PlanetGeneratorManager plat = GameObject.FindGameObjectWithTag("planetgen").GetComponent<PlanetGeneratorManager>();
            changes = plat.changes;
            colore = plat.colore;
            resources = plat.resources;
            size = plat.size;
            strength = plat.strength;
            scale = plat.scale;
            amount = plat.amount;
            deepness = plat.deepness;
            blocksprites = plat.blocksprites;
            healthmultiplier = plat.healthmultiplier;
            atmosphere = plat.atmosphere;
            oremultiplier = plat.oremultiplier;
            fuelpersecond = plat.fuelpersecond;
            prestige = plat.actualprestige;
            frost = plat.frost;
            enemiesB = plat.enemiesB;
            enemies = plat.enemies;
            realpres = plat.prestige;
            radiation = plat.radiation;

            IDC = plat.IDC;
            multiplier = plat.multiplier;
            selected = plat.selected;
            boostID = plat.boostID;
            boostmultiplier = plat.boostmultiplier;
            completed = plat.completed;
            resourcesreal = plat.resourcesreal;
            meteors = plat.meteors;
            shinyblocks = plat.shinyblock;
            movewave = plat.movewave;
            broken1 = plat.broken1;
            broken2 = plat.broken2;

            cavescale = plat.cavescale;
            cavefreg = plat.cavefreg;
            caveon = plat.caveon;
            spinny=plat.spinny;
            blackhole = plat.blackhole;
            // The clip is swapped and restarted only when it differs, so regenerating the same
            // planet keeps its music playing.
            if (GetComponent<AudioSource>().clip != plat.transform.GetComponent<AudioSource>().clip)
            {
                GetComponent<AudioSource>().clip = plat.GetComponent<AudioSource>().clip;
                GetComponent<AudioSource>().Play();
            }
            pp.profile.TryGetSettings(out gran);
            pp.profile.TryGetSettings(out crom);
            ID = plat.ID;
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().backgroundColor = atmosphere;
        }
        #endregion




        Time.timeScale = 1;
        // Children of dier are the previous planet's blocks, wave holders and core; Destroy takes
        // effect at the end of the frame, so they disappear after this call returns.
        foreach (Transform t in dier)
        {
            Destroy(t.gameObject);
        }
        // Both branches end with a new core at the origin under dier; when a reference exists, the
        // old core is destroyed first.
        if (currelr == null)
        {
            currelr = Instantiate(coreGG, new Vector3(0, 0, 0), coreGG.transform.rotation);
            currelr.transform.parent = dier;
        }
        else
        {
            Destroy(currelr);
            currelr = Instantiate(coreGG, new Vector3(0, 0, 0), coreGG.transform.rotation);
            currelr.transform.parent = dier;
        }
        core = currelr.GetComponent<blockdata>();




        // current is the player from the previous call, removed before a new one is made below.
        if (current != null)
        {
            Destroy(current);
        }


        // boost is prestige cubed, e.g. prestige 2 gives 8; it scales health and drops only where
        // prestige > 1.
        boost = Mathf.Pow(prestige,3);

        nameT.text = ID + "[" + prestige.ToString()+"]";
        // The label sits just above the highest point the surface can reach: radius size plus the
        // noise height strength.
        nameT.transform.position = new Vector3(0, size + strength+1, 1);

        #region healthcalculation
        // One slot per angular piece of a ring, rebuilt empty so holders from the previous planet
        // are not reused.
        layers = new GameObject[amount];



        // dropboostM is later used as dropboostM + 1, so 0 leaves drops unchanged when no block
        // drops boost is found.
        dropboostM = 0;
        healthboostC = false;
        healthboostM = 1;
        // The loop indexes selected, multiplier, boostID and completed with the same i, so each
        // needs at least as many entries as IDC. For blockhealth the last selected entry wins;
        // frozen overrides the planet's frost either way.
        for (int i = 0;i< IDC.Length;i++)
        {
            if (IDC[i]=="blockhealth")
            {
                if (selected[i])
                {
                    healthboostC = true;
                    healthboostM = multiplier[i];
                }
                
            }
            if (IDC[i] == "frozen")
            {
                if (selected[i])
                {
                    frost = true;
                }
                else
                {
                    frost = false;
                }

            }
            if(boostID[i] == "block drops")
            {
                // Example: completed 4 with boostmultiplier 0.5 gives 4^0.5 = 2, so blocks drop
                // x 3.
                dropboostM = Mathf.Pow(completed[i], boostmultiplier[i]);
            }
        }



        // er is the radius of the next ring to spawn; starting at size makes the first ring the
        // surface.
        er = size;
        // Core health example: size 20, deepness 10, last health multiplier 3 and prestige 2
        // (boost 8) give 30 * 3 * 5 * 8 = 3600. That is then multiplied by 100 on Blackhole, and
        // by healthboostM when that boost is selected.
        float health = size + deepness;
        int deepest = healthmultiplier.Length - 1;
        if (enemiesB)
        {
            waveT.gameObject.SetActive(true);
        }
        waveseconds = 0;
        waveminutes = 0;
        if (prestige > 1)
        {
            health *= healthmultiplier[deepest]*5 * boost;
        }
        else
        {
            health *= healthmultiplier[deepest]*5;
        }
        if (ID == "Blackhole")
        {
            health *= 100;
        }
        if (healthboostC)
        {
            health *= healthboostM;
        }
        // Post-processing goes back to the non-radiation values; FixedUpdate takes over from here.
        increaserad = 0;
        gran.intensity.value = 1;
        crom.intensity.value = 0.2f;
        core.health = health;
        core.maxhealth = health;
        #endregion



        // spawnables holds the player, enemies and meteors of the previous run.
        foreach (Transform t in spawnables)
        {
            Destroy(t.gameObject);
        }


        #region terrain gen
        // A fresh seed per call gives each generated planet a different outline and cave pattern.
        seed = UnityEngine.Random.Range(-100000, 100000);
        centerPos = transform.position;
        
        #endregion
        
        #region player gen
        GameObject player = Instantiate(plaer, plaer.transform.position,plaer.transform.rotation);
        // The camera follows the player's first child, so the prefab needs at least one child.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CamMove>().player = player.transform.GetChild(0);
        player.transform.tag = "Player";
        // Parented under spawnables so the next plubo clears it along with enemies and meteors.
        player.transform.parent = spawnables;
        player.SetActive(true);
        // Drill.plubo is called only after the player object is active.
        player.transform.GetComponent<Drill>().plubo();
        current = player;
        #endregion
    }
    /// <summary>
    /// Saves the prestige count under a key built from the planet ID, raises the manager's count
    /// and generates the next planet at it.
    /// </summary>
    public void Prestige()
    {
        GameObject.FindGameObjectWithTag("resourceman").GetComponent<ResourceManager>().cores += 1;
        GameObject.FindGameObjectWithTag("resourceman").GetComponent<ResourceManager>().corestotal += 1;
        PlayerPrefs.SetFloat(ID + "prestige", PlayerPrefs.GetFloat(ID+ "prestige") + 1f);
        PlanetGeneratorManager planetGM = GameObject.FindGameObjectWithTag("planetgen").GetComponent<PlanetGeneratorManager>();
        pressyy.Play();
        Time.timeScale = 1;
        prestigemenu.SetActive(false);
        // plubo copies actualprestige into prestige, so this increment must come before the call
        // for boost and the label to use the new count.
        planetGM.actualprestige = planetGM.actualprestige + 1;
        plubo();
    }




    private void FixedUpdate()
    {

        // Rewritten every step so the label follows any change to prestige.
        nameT.text = ID + "[" + prestige.ToString() + "]";
        if (spinny > 0f)
        {
            // spinny is in degrees per physics step, so the spin speed depends on the fixed
            // timestep.
            transform.Rotate(0,0,spinny);
        }
        #region radiation world

        if (radiation)
        {
            // increaserad grows by a tenth of elapsed time, reaching 1 after about 10 seconds, and
            // drives grain and chromatic aberration together. The else branch holds the same
            // defaults that plubo sets.
            increaserad += Time.deltaTime / 10;
            gran.intensity.value = increaserad;
            crom.intensity.value = increaserad;
        }
        else
        {
            increaserad = 0;
            gran.intensity.value = 1;
            crom.intensity.value = 0.2f;
        }

        #endregion
        // delay keeps counting after the last ring, but is reset below each time it passes 0.01.
        delay += Time.deltaTime;
        if (enemiesB)
        {
            // Minutes and rounded seconds are shown without padding, so 1 minute 5 seconds reads
            // 1:5.
            waveT.text = waveminutes.ToString() + ":" + Mathf.Round(waveseconds).ToString();
            waveseconds += Time.deltaTime;
            if (waveseconds >= 60)
            {
                waveminutes += 1;
                waveseconds = 0;
            }
            wavedelay += Time.deltaTime;
            // Every 10 seconds a wave of (1 + waveminutes) * 8 enemies spawns: 8 in the first
            // minute, 24 in the third.
            if (wavedelay >= 10)
            {
                for (int i = 0; i < (1 + waveminutes) *8; i++)
                {
                    GameObject enemy = Instantiate(enemies[UnityEngine.Random.Range(0, enemies.Length)], spawen.position, enemies[0].transform.rotation);
                    // spawen.position is read before this random turn, so each enemy appears where
                    // the previous turn left the spawn point.
                    spawenmain.Rotate(0, 0, UnityEngine.Random.Range(-360, 360));
                    enemy.transform.parent = spawnables;
                    // Health scale is (boost + 1) times elapsed minutes. At prestige 1 (boost 1),
                    // the first wave at 0:10 gets 2 * 0.167, about a third of prefab health; a
                    // wave at 2:30 gets 2 * 2.5 = 5 times.
                    enemy.GetComponent<blockdata>().maxhealth *= (boost + 1)* (waveminutes + waveseconds / 60);
                    enemy.GetComponent<blockdata>().health = enemy.GetComponent<blockdata>().maxhealth;
                }
                wavedelay = 0;
            }
        }
        else
        {
            // Switching waves off resets the clock, so a later wave run starts again at 0:00.
            waveT.text = "";
            wavedelay = 0;
            waveminutes = 0;
            waveseconds = 0;
        }




        #region Meteors 
        if (meteors)
        {
            meteorsF += Time.deltaTime;
            // One meteor every half second, from the same rotating spawn point the enemies use.
            if (meteorsF >= 0.5f)
            {
                GameObject meteor = Instantiate(meteorsG[UnityEngine.Random.Range(0, meteorsG.Length)], spawen.position, meteorsG[0].transform.rotation);
                meteor.transform.parent = spawnables;
                spawenmain.Rotate(0, 0, UnityEngine.Random.Range(-360, 360));
                meteorsF = 0;
            }
        }
        else
        {
            meteorsF = 0;
        }
        #endregion






        #region Spawnify of planetary blocks
        // delay is checked once per physics step, so at most one ring spawns per step.
        if (delay >= 0.01f)
        {
            // Rings continue down to radius 3 - deepness; e.g. deepness 0 stops at radius 3.
            if (er > 2 - deepness)
            {
                int color = 0;
                // color becomes the last index whose threshold is above er. With changes {30, 15,
                // 8} and er 12, indexes 0 and 1 match, so color is 1.
                for (int i = 0; i < changes.Length; i++)
                {
                    
                    if (er < changes[i])
                    {
                        color = i;
                    }

                }
                // Only the first ring, at radius size, is the surface.
                if (er != size)
                {
                    InstantiateCircle(er, amount, color, false);
                }
                else
                {
                    InstantiateCircle(er, amount, color, true);
                }
                er -= 1;

            }
            delay = 0;
        }
        #endregion
    }

    /// <summary>
    /// Places pieceCount blocks evenly around a circle at radius plus noise, and sets each block's
    /// look, layer, type, health and drops. It reads the field er, which still equals radius
    /// because FixedUpdate lowers er only after this call.
    /// </summary>
    void InstantiateCircle(float radius, float pieceCount, int color, bool surface)
    {
        stat = FindObjectOfType<Stats>();
        // e.g. 120 pieces are 3 degrees apart.
        float angle = 360f / pieceCount;
        int number = 0;
        bool nowGrowing = false;
        for (int i = 0; i < pieceCount; i++)
        {
            // Integer Range excludes its top, so random is 0, 1 or 2, and random == 1 is the 1 in
            // 3 chance used at layer borders.
            int random = UnityEngine.Random.Range(0, 3);
            Quaternion rot = Quaternion.AngleAxis(i * angle, Vector3.forward);
            Vector3 dir = rot * Vector3.right;
            float distToCen = radius;
            // number rises to pieceCount / 2 and back down, so the noise around the ring is
            // mirrored and its ends meet without a jump at 0 degrees. It depends only on i, so
            // every ring gets the same offset at the same angle and inner layers follow the
            // surface shape. The seed shifts x and sets y, so each planet samples different noise.
            float noise = Mathf.PerlinNoise(number / scale + seed, seed);
            noise *= strength;
            distToCen += noise;
            Vector3 pos = centerPos + dir * distToCen;

            MasteryManager mastery = GameObject.FindGameObjectWithTag("mastery").GetComponent<MasteryManager>();

            GameObject g = null;




            if (caveon)
            {
                // With caves on, a block is placed only where world-position noise times cavefreg
                // reaches 1. e.g. cavefreg 1.5 keeps points whose noise is at least 0.667;
                // elsewhere the slot stays empty.
                if (Mathf.PerlinNoise(pos.x * cavescale + 0.001f + seed, pos.y * cavescale + 0.001f + seed)* cavefreg >=1)
                {
                    g = Instantiate(block,pos,rot);
                }
            }
            else
            {
                g= Instantiate(block,pos,rot);
            }
            if (g != null)
            {
                #region wave layers
                // With movewave, each surface block gets a holder in layers[i] and every deeper
                // block in the same slot i is parented to it; this works because the surface ring
                // is spawned first. A slot whose surface is a cave gets its holder at its first
                // block.
                if (surface || layers[i] == null)
                {
                    if (movewave)
                    {
                        layers[i] = Instantiate(puttogeth, g.transform.position, g.transform.rotation);
                        layers[i].transform.parent = dier;
                    }
                    
                }
                #endregion
                if (movewave)
                {
                    g.transform.parent = layers[i].transform;

                }
                else
                {
                    // Without wave motion, blocks sit directly under dier, which plubo clears.
                    g.transform.parent = dier;

                }

                    blockdata blk= g.GetComponent<blockdata>();
                g.GetComponent<SpriteRenderer>().color = colore[color];
                // Health grows with depth: (radius - 1 - size) * -m equals (size + 1 - radius) *
                // m, so the surface ring gets 1 * m and a ring 10 deeper gets 11 * m.
                blk.health = ((radius - 1 - size) * -healthmultiplier[color]);
                // durable is a percent cut; e.g. 20 leaves 80 percent of that health.
                blk.health -= blk.health / 100 * mastery.durable[resourcesreal[color]];
                if (healthboostC)
                {
                    blk.health *= healthboostM;
                    
                }
                if (prestige > 1)
                {
                    blk.health *= boost;
                    // Drops grow with depth the same way. oremultiplier 0.5, depth factor 11,
                    // doubledrop 0 and boost 8 give 1 + 5.5 * 8 = 45; the leading 1 is not
                    // boosted.
                    blk.amount = 1+((oremultiplier * -(radius - 1 - size))*(1+mastery.doubledrop[resourcesreal[color]]/100))*boost;
                }
                else
                {
                    blk.amount = 1+((oremultiplier * -(radius - 1 - size)) * (1 + mastery.doubledrop[resourcesreal[color]] / 100));
                }
                blk.maxhealth = blk.health;

                #region type of block calculation
                float nextLayer = 0;
                // Only the first two layers can mix. er - 1 below the next threshold means the
                // following ring already belongs to the next layer. In this border ring about a
                // third of the pieces take the next layer's type, color and health, with boosts
                // reapplied from scratch, while drops keep the current layer's value. changes must
                // have an entry at color + 1.
                if (color < 2)
                {
                    if (er-1 < changes[color + 1])
                    {
                        if (random == 1)
                        {
                            blk.type = resourcesreal[color + 1];
                            g.GetComponent<SpriteRenderer>().color = colore[color + 1];
                            blk.health = ((radius - 1 - size) * -healthmultiplier[color + 1]);
                            blk.health -= (blk.health / 100)*mastery.durable[resourcesreal[color+1]];
                            nextLayer = 1;

                        }
                        else
                        {
                            blk.type = resourcesreal[color];
                            g.GetComponent<SpriteRenderer>().color = colore[color];
                            blk.health = ((radius - 1 - size) * -healthmultiplier[color]);
                            blk.health -= (blk.health / 100) * mastery.durable[resourcesreal[color]];
                        }
                        if (healthboostC)
                        {
                            blk.health *= healthboostM;
                        }
                        if (prestige > 1)
                        {
                            blk.health *= boost;
                        }
                        blk.maxhealth = blk.health;
                    }
                    else
                    {
                        blk.type = resourcesreal[color];
                    }
                }
                else
                {
                    blk.type = resourcesreal[color];
                }
                #endregion 
                blk.amount *= dropboostM+1;
                #region rotation of blocks
                if (surface)
                {
                    
                    // Surface pieces use the first sprite turned a quarter turn. Inner pieces use
                    // the second sprite with a random turn of -180, -90, 0 or 90 degrees, since
                    // Range(-2, 2) excludes 2.
                    g.GetComponent<SpriteRenderer>().sprite = blocksprites[0];
                    
                    g.transform.Rotate(0,0,-90);
                }
                else
                {
                    
                    g.transform.Rotate(0, 0, UnityEngine.Random.Range(-2,2)*90);
                    g.GetComponent<SpriteRenderer>().sprite = blocksprites[1];
                }
                #endregion

                #region layer depth
                // color + nextLayer sets the block's depth in z, so later layers are drawn over
                // earlier ones.
                if (color+nextLayer == 1)
                {
                    g.transform.position = new Vector3(g.transform.position.x, g.transform.position.y, -0.1f);
                }
                if (color + nextLayer >= 2)
                {
                    g.transform.position = new Vector3(g.transform.position.x, g.transform.position.y, -0.2f);
                }
                #endregion
                #region shiny blocks

                // Shiny blocks need the stat read with 57 to be at least 0.1. A roll of 1 to 100
                // at or below the value read with 59 makes the block shiny, so that value acts as
                // a percent chance. A shiny block multiplies its drops by the value read with 58
                // and gets 100 times its health.
                if (shinyblocks && stat.returnNumber(57)>= 0.1f && UnityEngine.Random.Range(1, 101) <= stat.returnNumber(59))
                {
                    blk.amount *= stat.returnNumber(58);
                    blk.health *= 100;
                    blk.maxhealth = blk.health;
                    // Adding the Color32 brightens red, green and blue by about 0.39 each and
                    // leaves alpha unchanged.
                    blk.GetComponent<SpriteRenderer>().color += new Color32(100, 100, 100, 0);

                    // The statspam copy is parented to the block, so it moves and is destroyed
                    // with it.
                    GameObject shine = Instantiate(statspam, blk.transform.position, blk.transform.rotation);
                    shine.transform.parent = blk.transform;
                    shine.transform.localScale = new Vector3(1, 1, 1);
                }

                #endregion
            }

            // Trace for 4 pieces: number is 0, 1, 2, 1 at the four placements, the mirrored
            // pattern the noise above relies on.
            if (number < pieceCount / 2 && !nowGrowing)
            {
                number++;
            }
            else
            {
                nowGrowing = true;
            }
            if (nowGrowing)
            {
                number--;
            }
        }
    }
}
