/*
 * Runs the drill through one session: plubo prepares it, then Update and FixedUpdate drive it
 * until fuel runs out. plubo finds the shared managers and shares the boost arrays of
 * PlanetGeneratorManager. It sums the selected multipliers, places the drill above the planet and
 * spawns pets, drones and energy balls. Update handles key input and recomputes the electricity,
 * depth and core boost fields that returnDamage, DestroyBlock and the fuel cap read. Each physics
 * step FixedUpdate runs timers and drains and calls CheckHit, which damages the block ahead and
 * passes on to HitBlock and DestroyBlock for payouts; FixedUpdate then clamps fuel and ends the
 * run at zero.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Rendering.PostProcessing;

public class Drill : MonoBehaviour
{
    /// <summary>
    /// Layer filter for the sphere cast, the lightning raycast and the laser raycast. Every
    /// collider on these layers needs a blockdata component, because it is read without a check.
    /// </summary>
    public LayerMask lay;
    public Transform rotat;
    public GameObject hitpart;
    public GameObject brokenpart;
    public GameObject deathScreen;
    public GameObject grenade;
    public GameObject grenadeUI;
    public GameObject presScreen;
    public GameObject snow;
    public Transform cam;
    public Slider healthS;
    public Slider healthdel;
    /// <summary>
    /// Trailing copy of fuelS.value that Update eases toward the slider and shows on healthdel.
    /// </summary>
    public float healthdublo;
    public Slider ProtectionS;
    public Slider ElectricityS;
    public TextMeshProUGUI minedT;
    public TextMeshProUGUI grenadeT;
    public TextMeshProUGUI electricityT;
    public TextMeshProUGUI electricitydamT;
    public TextMeshProUGUI electricitydropT;
    public Transform spawnables;
    float collectdelay;
    public float currentblockhealth;
    public bool frost;
    /// <summary>
    /// Grows by deltaTime each physics step while the generator reports frost and drops to 0
    /// otherwise. Under frost, hull loss and fuel drain are scaled by frostmeter / 10.
    /// </summary>
    public float frostmeter = 1f;
    public Image frostdo;
    [Header("Stats")]
    public Stats stat;
    /// <summary>
    /// Fuel is the drill's life: FixedUpdate ends the run at or below 0. While proteccurrent is
    /// above 0, passive drain and contact hull loss are skipped.
    /// </summary>
    public float fuelcurrent;
    public float proteccurrent;
    public float explosioncurrent;
    public float electricitycurrent;
    public float fuelC = 1f;
    public float damageC = 1f;
    public Slider fuelS;
    public TextMeshProUGUI fuelT;
    public ResourceManager res;
    public PlanetGeneratorManager man;
    public GameObject damageShow;
    public AudioSource[] breake;
    public AudioSource[] destroye;
    public GameObject splosion;
    public GameObject criticalshwo;
    public GameObject criticalshwocoin;
    public Slider FrostG;
    public GameObject lightningCircle;
    public Material littyinthecitymyguy;
    public GameObject drone;
    public GameObject misslese;
    public float lightningspeed;
    public float misslespeed;
    /// <summary>
    /// fueldivision divides the fuel cap and fueltakeC multiplies the passive fuel and protection
    /// drains. plubo resets both to 1 and then adds the selected entries.
    /// </summary>
    public float fueldivision = 1f;
    public float fueltakeC = 1f;
    public Material littyinthecitymyguy2;
    public float radeath;
    /// <summary>
    /// Parallel arrays shared with PlanetGeneratorManager; one index describes one entry across all
    /// of them.
    /// </summary>
    public string[] IDC;
    public float[] multiplier;
    public bool[] selected;
    public string[] boostID;
    public float[] boostmultiplier;
    public float[] completed;
    public float hitcountC;
    public float currentbeacons;
    public TextMeshProUGUI currentbeaconsT;
    public TextMeshProUGUI hitcountT;
    public float timelimitC;
    public TextMeshProUGUI timelimitT;
    public bool hitcountB;
    public bool timelimitB;
    public GameObject orbitalG;
    public Transform anchor;
    public float[] collecte;
    public CollectionUI1 coll2;
    public GameObject microdrill;
    public SpriteRenderer drillsprite;
    public GameObject petUI;
    public GameObject petUIsmall;
    public PetManager pets;
    public Transform petsUIspawn;
    MasteryManager mas;
    MilestoneManager mile;
    FarmingSystem farm;
    public TextMeshProUGUI depthmeterT;
    public TextMeshProUGUI depthdamageT;
    public TextMeshProUGUI depthfuelT;
    public GameObject depthG;
    Transform core;
    /// <summary>
    /// Largest value of 100 / distance to the core reached so far. It only rises as the drill gets
    /// nearer, and nothing here lowers it.
    /// </summary>
    public float maxdistance;
    /// <summary>
    /// Recomputed in Update from electricitycurrent. Damage, fuel and drop are used as one plus the
    /// boost, while hull is added to returnNumber(4).
    /// </summary>
    public float elecdam;
    public float elecfuel;
    public float elecdrop;
    public float elechull;
    public float coredam = 1f;
    public float corefuel = 1f;
    public float coresiphon = 1f;
    public TextMeshProUGUI coredamT;
    public TextMeshProUGUI corefuelT;
    public TextMeshProUGUI coresiphonT;
    public GameObject coreG;
    public GameObject causticgas;
    float causticdel;
    public GameObject diepart;
    public SoundMan neardeath;
    public float fuelenardeath;
    public Generation Gen;
    public TextMeshProUGUI elechullT;
    public float grenaderegdel;
    public GameObject petfle;
    public SettingsManager settymetty;
    public float currefluel;
    /// <summary>
    /// Gates Update and FixedUpdate. Only plubo sets it in this file, so neither loop acts before
    /// setup.
    /// </summary>
    public bool dier;

    public GameObject energyball;
    public Transform energyspin;

    public bool switche;
    public SpriteRenderer drillS;
    public void plubo()
    {
        deathScreen.SetActive(false);
        presScreen.SetActive(false);
        // The lookups run only while man is null, and the private mas, mile, farm and core are set
        // nowhere else here. So the first call relies on man being unassigned, and later calls
        // reuse what it found.
        if(man == null)
        {
            man = GameObject.FindGameObjectWithTag("planetgen").GetComponent<PlanetGeneratorManager>();
            res = GameObject.FindGameObjectWithTag("resourceman").GetComponent<ResourceManager>();
            stat = GameObject.FindGameObjectWithTag("stats").GetComponent<Stats>();
            settymetty = FindObjectOfType<SettingsManager>();
            mas = FindObjectOfType<MasteryManager>();
            mile = FindObjectOfType<MilestoneManager>();
            pets = FindObjectOfType<PetManager>();
            farm = FindObjectOfType<FarmingSystem>();
            core = GameObject.FindGameObjectWithTag("generator").transform;
            Gen = GameObject.FindGameObjectWithTag("generator").GetComponent<Generation>();
        }
        drillsprite.sprite = mile.skins[mile.skinselected];
        res.drl = this;
        // These assignments share man's arrays rather than copying them, so later changes to
        // selected and the rest are seen here.
        IDC = man.IDC;
        multiplier = man.multiplier;
        selected = man.selected;
        boostID = man.boostID;
        boostmultiplier = man.boostmultiplier;
        completed = man.completed;
        frost = Gen.frost;
        proteccurrent = stat.returnNumber(17);
        explosioncurrent = stat.returnNumber(12);
        ProtectionS.maxValue = stat.returnNumber(17);
        fuelenardeath = stat.returnNumber(3) / 4;
        // The electricity bar appears only when returnNumber(22) is positive. Its maxValue also
        // caps electricitycurrent in Update.
        if (stat.returnNumber(22)>0)
        {
            ElectricityS.transform.gameObject.SetActive(true);
            ElectricityS.maxValue = stat.returnNumber(22);
        }
        // One follower spawns for each index whose pets.enabled value is exactly 1, and it takes
        // the pet at the same index in pets.pets.
        for (int i = 0; i<pets.enabled.Length; i++)
        {
            if (pets.enabled[i] == 1)
            {
                petfly petfly = Instantiate(petfle, transform.position, transform.rotation).GetComponent<petfly>();
                petfly.transform.parent = spawnables;
                petfly.pett = pets.pets[i];
                petfly.drillpos = transform;
            }
        }

        currentbeacons = stat.returnNumber(41);
        if (stat.returnNumber(41)>=1)
        {
            currentbeaconsT.transform.parent.gameObject.SetActive(true);
        }

        // With lightning on, the circle is scaled by returnNumber(33) and any LineRenderer on the
        // drill is removed. FixedUpdate adds one for each strike it draws.
        if(stat.returnNumber(31)>0)
        {
            lightningCircle.SetActive(true);
            lightningCircle.transform.localScale = new Vector3(stat.returnNumber(33), stat.returnNumber(33),1);
            Destroy(transform.GetComponent<LineRenderer>());
        }

        if(explosioncurrent>0)
        {
            grenadeUI.SetActive(true);
        }

        if (stat.returnNumber(17)>=1)
        {
            ProtectionS.gameObject.SetActive(true);
        }

        // Spawn height is man.size + man.strength + 5 above the origin, so size 40 and strength 8
        // give y = 53. The camera sits straight over the drill at z = -100.
        transform.position = new Vector3(0, man.size + man.strength + 5, 0);
        cam.position = new Vector3(transform.position.x, transform.position.y, -100);

        // The drone count is the integer part of returnNumber(34), so 2.7 gives two drones; each
        // is lifted 5 units above the drill.
        for (int i = 0; i < (int)stat.returnNumber(34); i++)
        {
            GameObject spawnedDrone = Instantiate(drone, transform.position, transform.rotation);
            spawnedDrone.transform.GetComponent<Drones>().spawnables = spawnables;
            spawnedDrone.transform.parent = spawnables;
            spawnedDrone.transform.Rotate(0f, 0f, 90f);
            spawnedDrone.transform.position += new Vector3(0f, 5f, 0);
        }
        // The totals are reset so that a second plubo does not stack the previous run's bonuses.
        damageC = 1f;
        fuelC = 1f;
        fueldivision = 1;
        hitcountC = 0;
        timelimitC = 0;
        fueltakeC = 1;
        // Each selected index may feed several totals: boostID is matched for drill damage and
        // drill fuel, and IDC for the rest. So selected, boostID, boostmultiplier and multiplier
        // must each be at least IDC.Length long. Two selected drill damage boosts of 0.5 and 0.25
        // give damageC = 1.75. hitcountB and timelimitB are only set, never cleared, in this file.
        for (int i = 0; i < IDC.Length; i++)
        {
            if (selected[i] == true && boostID[i] == "drill damage")
            {
                damageC += boostmultiplier[i];
            }
            if (selected[i] == true && boostID[i] == "drill fuel")
            {
                fuelC += boostmultiplier[i];
            }
            if (selected[i]==true && IDC[i]=="fueldivision")
            {
                fueldivision += multiplier[i];
            }
            if (selected[i] == true && IDC[i] == "hitcount")
            {
                hitcountC += multiplier[i];
                hitcountB = true;
            }
            if (selected[i] == true && IDC[i] == "timelimit")
            {
                timelimitC += multiplier[i];
                timelimitB = true;
            }
            if (selected[i] == true && IDC[i] == "fueltake")
            {
                fueltakeC += multiplier[i];
            }
        }
        // Starting fuel uses the boost multiplier fuelC, and so does the cap in FixedUpdate.
        fuelcurrent = stat.returnNumber(3)*fuelC;
        // healthdublo starts level with the fuel slider so the trailing bar does not sweep in from
        // an older value. dier is set last, once every field is ready.
        frostmeter = 1f;
        electricitycurrent = 0;
        hitcountT.text = "";
        collecte = new float[res.resources.Length];
        healthdublo = fuelS.value;
        dier = true;

        // Old balls under energyspin are destroyed first so that repeated setup does not pile them
        // up. New ones sit evenly on a circle of radius 5, so returnNumber(80) = 4 puts them 90
        // degrees apart.
        if(stat.returnNumber(80)>0)
        {
            foreach(Transform child in energyspin)
            {
                Destroy(child.gameObject);
            }
            float angleBetweenBalls = 360f / stat.returnNumber(80);
            for (int i = 0; i < stat.returnNumber(80); i++)
            {
                Vector3 dir = Quaternion.AngleAxis(i * angleBetweenBalls, Vector3.forward) * Vector3.right;
                float distanceFromCenter = 5f;
                Vector3 position = energyspin.transform.position + dir * distanceFromCenter;
                energyball spawnedBall = Instantiate(energyball, position, energyball.transform.rotation).GetComponent<energyball>();
                spawnedBall.currentsize = stat.returnNumber(81);
                spawnedBall.transform.localScale = new Vector3(stat.returnNumber(81), stat.returnNumber(81), stat.returnNumber(81));
                spawnedBall.damagedevide = stat.returnNumber(83);
                spawnedBall.mile = mile;
                spawnedBall.farm = farm;
                spawnedBall.drl = this;
                spawnedBall.transform.parent = energyspin;
            }
        }
    }
    /// <summary>
    /// Per-frame work: eases the trailing bar, reads the beacon, grenade and switche keys, and
    /// recomputes the boost fields that returnDamage, HitBlock, DestroyBlock and the fuel cap read.
    /// </summary>
    void Update()
    {
        if(dier)
        {
            // healthdel closes 7 * deltaTime of the gap each frame. With fuelS at 100, healthdublo
            // at 50 and deltaTime 1/60, it moves to about 55.8.
            healthdel.maxValue = fuelS.maxValue;
            float difference = fuelS.value - healthdublo;
            difference *= Time.deltaTime * 7;
            healthdublo += difference;
            healthdel.value = healthdublo;
            // Keybinds are stored as numbers and cast to KeyCode. A beacon needs returnNumber(41)
            // to be positive and one beacon left, and it takes anchor's rotation turned 90
            // degrees.
            if (Input.GetKeyDown((KeyCode)settymetty.keybinds[7]) && stat.returnNumber(41)>0 && currentbeacons >= 1)
            {
                GameObject beacon = Instantiate(orbitalG, transform.position, anchor.rotation);
                beacon.transform.Rotate(0f, 0f, 90f);
                beacon.transform.parent = spawnables;
                currentbeacons--;
            }
            // With returnNumber(84) nonzero, the text leads with the number of full batches held:
            // 84 = 3 and 10 grenades show (3) 10.
            if (stat.returnNumber(84)==0)
            {
                grenadeT.text = explosioncurrent.ToString();
            } else
            {
                grenadeT.text = "(" + Mathf.Floor(explosioncurrent/stat.returnNumber(84)).ToString() + ") " + explosioncurrent.ToString();
            }
            // When batching is on and enough grenades are held, a throw spends a whole batch of
            // returnNumber(84) and multiexplo becomes the batch size. Otherwise one grenade is
            // spent and multiexplo stays 1.
            if (explosioncurrent > 0 && Input.GetKeyDown((KeyCode)settymetty.keybinds[5]))
            {
                float multiexplo = 1;
                if (stat.returnNumber(84)>0)
                {
                    if (explosioncurrent >= stat.returnNumber(84))
                    {
                        multiexplo = stat.returnNumber(84);
                        explosioncurrent -= stat.returnNumber(84);
                    } else
                    {
                        explosioncurrent -= 1;
                    }
                }
                else
                {
                    explosioncurrent -= 1;
                }

                GameObject spawnedGrenade = Instantiate(grenade, transform.position, transform.rotation);
                spawnedGrenade.transform.parent= spawnables;
                spawnedGrenade.GetComponent<Rigidbody>().AddForce(transform.right * 400);
                // Grenade damage is returnNumber(13) plus returnNumber(77) percent of normal drill
                // damage, times the batch. With 13 = 20, returnDamage 50 and 77 = 10 this gives
                // 25, or 75 for a batch of three. Size grows by multiexplo / 8.
                spawnedGrenade.GetComponent<Grenade>().damage = ((stat.returnNumber(13)) + returnDamage(false) / 100*stat.returnNumber(77))*multiexplo;
                if (stat.returnNumber(76)>0)
                {
                    spawnedGrenade.GetComponent<Grenade>().yep = true;
                }
                spawnedGrenade.GetComponent<Grenade>().size = stat.returnNumber(14) + multiexplo / 8;
                spawnedGrenade.GetComponent<Grenade>().shake = true;
                spawnedGrenade.GetComponent<Grenade>().mile= mile;
                spawnedGrenade.GetComponent<Grenade>().drl = this;
                spawnedGrenade.GetComponent<Grenade>().farm = farm;
                spawnedGrenade.GetComponent<Grenade>().settymetty = settymetty;
            }
            // Each electricity boost is linear and is recomputed only while its stat is positive;
            // otherwise it keeps its last value. electricitycurrent 60 with returnNumber(23) = 5
            // gives elecdam = 60 / 100 * 5 / 3 = 1, shown as x 2.
            if (stat.returnNumber(22)>0)
            {
                ElectricityS.value = electricitycurrent;
                electricityT.text = res.numberconverter(electricitycurrent) + "/" + res.numberconverter(ElectricityS.maxValue);
                if (stat.returnNumber(23)>0)
                {
                    elecdam = electricitycurrent / 100*stat.returnNumber(23)/3;
                    electricitydamT.text = "damage boost: x " + (Mathf.Round((elecdam + 1) * 10)/10).ToString();
                }
                if (stat.returnNumber(24) > 0)
                {
                    elecdrop = electricitycurrent / 100 * stat.returnNumber(24) / 3;
                    electricitydropT.text = "drop boost: x " + (Mathf.Round((elecdrop + 1) * 10) / 10).ToString();
                }
                if (stat.returnNumber(75) >0)
                {
                    elechull = electricitycurrent / 160 * stat.returnNumber(75)/4;
                    elechullT.text = "hull boost: x " + (Mathf.Round((elechull + 1) * 10) / 10).ToString();
                }
                // The clamp follows the damage, drop and hull boosts, so those use this frame's
                // unclamped value, while elecfuel uses the clamped one.
                electricitycurrent = Mathf.Clamp(electricitycurrent, 0, ElectricityS.maxValue);
                elecfuel = electricitycurrent / 100 * stat.returnNumber(25)/3;
            }
            // Distances of 1 or less are skipped, which keeps the depth value below 100 and avoids
            // dividing by zero at the core.
            if (stat.returnNumber(61)>0)
            {
                depthG.SetActive(true);
                if (Vector3.Distance(core.position, transform.position)>1)
                {
                    float currentdistance = 100 / Vector3.Distance(core.position, transform.position);
                    if (currentdistance > maxdistance)
                    {
                        maxdistance = currentdistance;
                    }
                }
                // At distance 25 maxdistance is 4, so returnNumber(63) = 50 gives a damage factor
                // of 50 * 0.04 + 1 = 3. The text then shows lowest depth 100 / 4 + 1 = 26.
                // returnDamage and FixedUpdate recompute these factors themselves.
                float actualdam = stat.returnNumber(63) * ((maxdistance) / 100) + 1;
                float actuafuel = stat.returnNumber(62) * ((maxdistance) / 100) + 1;
                depthmeterT.text = "lowest depth: " + res.numberconverter(100/maxdistance+1);
                depthdamageT.text = "boosting damage: x" + (Mathf.Round(actualdam*100)/100).ToString();
                depthfuelT.text = "boosting fuel: x" + (Mathf.Round(actuafuel*100)/100).ToString();
            }

            // Core boosts grow linearly with res.corestotal: corestotal 200 and returnNumber(66) =
            // 10 give coredam = 200 / 100 * 10 + 1 = 21.
            if (stat.returnNumber(64)>0)
            {
                coreG.SetActive(true);
                corefuel = res.corestotal / 100 * (stat.returnNumber(65)) + 1;
                coredam = res.corestotal / 100* (stat.returnNumber(66)) + 1;
                coresiphon = res.corestotal / 100* (stat.returnNumber(67)) + 1;
                corefuelT.text = "boosting fuel: x " + (Mathf.Round(corefuel * 100) / 100).ToString();
                coredamT.text = "boosting damage: x " + (Mathf.Round(coredam * 100) / 100).ToString();
                coresiphonT.text = "boosting siphon: x " + (Mathf.Round(coresiphon * 100) / 100).ToString();
            }

            // switche tints the drill blue-grey while on. While it is on, breaking a block gives
            // no push back, but hitting one that survives still does.
            if (stat.returnNumber(60)>=1 && Input.GetKeyDown((KeyCode)settymetty.keybinds[8]))
            {
                if (switche==false)
                {
                    switche = true;
                    drillS.color = new Color32(160, 180, 200, 255);
                } else
                {
                    switche = false;
                    drillS.color = new Color32(255, 255, 255, 255);
                }
            }
        }
    }
    /// <summary>
    /// Handles the drill's contact for one physics step. A sphere cast of radius 0.2 and length 0.5
    /// along rotat.right finds at most one block. The steps run in this order: base damage and
    /// feedback, hit count, hull loss, fuel penalties, speed explosion, critical roll, sprite,
    /// break or bounce, then HitBlock.
    /// </summary>
    void CheckHit()
    {
        RaycastHit hit;
        if(Physics.SphereCast(transform.position,0.2f,rotat.right,out hit,0.5f,lay))
        {
            blockdata block = hit.transform.GetComponent<blockdata>();
            // One contact can lower block health several times: here, again on a critical, and
            // again inside HitBlock at the end. Each path checks for health <= 0 and may call
            // DestroyBlock, which pays a block only once.
            block.health -= returnDamage(false);

            // The popup shows normal damage, drifts back along -right, sits 1 unit nearer the
            // camera and is removed after a second.
            GameObject show = Instantiate(damageShow, transform.position, transform.rotation);
            show.transform.SetParent(spawnables);
            show.transform.Rotate(0f, 0f, 90f);
            show.GetComponent<TextMeshPro>().text = res.numberconverter(returnDamage(false));
            show.GetComponent<Rigidbody>().AddForce(transform.right * -120);
            show.transform.position -= new Vector3(0, 0, 1);
            Destroy(show.gameObject, 1);
            GameObject partSpawn = Instantiate(hitpart, rotat.position, rotat.rotation);
            partSpawn.transform.SetParent(spawnables);

            Destroy(partSpawn, 2.5f);

            // The bar shows health after the first damage only; later damage in this step does not
            // update it.
            healthS.maxValue = block.maxhealth;
            healthS.value = block.health;
            currentblockhealth = block.health;

            Shaking shakeme = hit.transform.gameObject.AddComponent<Shaking>();
            shakeme.originalpos = hit.transform.position;
            shakeme.destroyDelay = 0.4f;
            shakeme.maxdelay = 0.02f;
            shakeme.strength = 0.15f;
            shakeme.smoothTime = 0.03f;
            // The counter drops once per physics step in contact, so pressing into one block for
            // ten steps uses ten hits.
            if (hitcountB)
            {
                hitcountC -= 1;
            }
            minedT.text = res.resources[block.type];

            // Example: maxhealth 100, returnNumber(4) = 20 and elechull 0 leave 100 - 30 = 70.
            // With returnNumber(74) = 0 that costs 70 fuel, or 35 under frost at frostmeter 5.
            // With 74 = 25 the plain loss is 52.5.
            if (proteccurrent<=0f && (block.maxhealth - (stat.returnNumber(4)+elechull)*1.5f) > 0)
            {
                if (frost)
                {
                    // Hull loss only applies when protection is used up and the block's max health
                    // beats 1.5 times the hull stat plus elechull. Frost scales the loss by
                    // frostmeter / 10. Both branches are then reduced by the percentage in
                    // returnNumber(74).
                    fuelcurrent -= (block.maxhealth - (stat.returnNumber(4)+elechull)*1.5f) * frostmeter / 10 / 100 * (100 - stat.returnNumber(74));
                }
                else
                {
                    fuelcurrent -= (block.maxhealth - (stat.returnNumber(4) + elechull) * 1.5f) / 100 * (100 - stat.returnNumber(74));
                }
            }
            // Each selected fueldamagepercent entry takes multiplier percent of current fuel per
            // contact. Fuel 200, multiplier 5 and returnNumber(74) = 20 lose 200 / 100 * 5 / 100 *
            // 80 = 8.
            for (int i = 0; i < IDC.Length; i++)
            {
                if (IDC[i] == "fueldamagepercent" && selected[i] == true)
                {
                    fuelcurrent -= fuelcurrent / 100 * multiplier[i] / 100 * (100 - stat.returnNumber(74));
                }
            }

            // With returnNumber(27) positive, each contact at speed 15 or more sets off an
            // explosion sized by speed, with its own roll against returnNumber(18). Speed 30 gives
            // size 5 with critical damage, or size 3 with normal damage.
            if(stat.returnNumber(27)>0)
            {
                if (GetComponent<Rigidbody>().velocity.magnitude >= 15)
                {
                    if (Random.Range(1,101)<=stat.returnNumber(18))
                    {
                        GameObject show2 = Instantiate(damageShow, transform.position, transform.rotation);
                        show2.transform.parent = spawnables;
                        show2.transform.Rotate(0f, 0f, 90f);
                        show2.GetComponent<TextMeshPro>().text = "CRITICAL STRIKE X" + stat.returnNumber(19).ToString();
                        show2.GetComponent<Rigidbody>().AddForce(transform.right * -220);
                        show2.transform.position -= new Vector3(0, 0, 1);

                        drillexplodes(returnDamage(true),block.transform,GetComponent<Rigidbody>().velocity.magnitude/6);

                        cam.gameObject.AddComponent<Shaking>();
                        Shaking shakeme2 = cam.GetComponent<Shaking>();
                        cam.GetComponent<CamMove>().delay = 0.6f;
                        shakeme2.originalpos = cam.position;
                        shakeme2.ze = cam.transform.position.z;
                        shakeme2.destroyDelay = 0.2f;
                        shakeme2.maxdelay = 0.02f;
                        shakeme2.strength = 2f*settymetty.camshake;
                        shakeme2.smoothTime = 0.03f;
                    }
                    else
                    {
                        cam.gameObject.AddComponent<Shaking>();
                        Shaking shakeme2 = cam.GetComponent<Shaking>();
                        cam.GetComponent<CamMove>().delay = 0.5f;
                        shakeme2.originalpos = cam.position;
                        shakeme2.ze = cam.transform.position.z;
                        shakeme2.destroyDelay = 0.1f;
                        shakeme2.maxdelay = 0.02f;
                        shakeme2.strength = 1f * settymetty.camshake;
                        shakeme2.smoothTime = 0.03f;
                        drillexplodes(returnDamage(false), block.transform, GetComponent<Rigidbody>().velocity.magnitude / 10);
                    }
                }
            }


            // Integer Random.Range excludes its upper bound, so the roll runs from 1 to 100 and
            // returnNumber(18) is a percent chance. A critical deals returnDamage(true) on top of
            // the base damage already taken.
            if (stat.returnNumber(18)>=1)
            {
                if (Random.Range(1,101)<= stat.returnNumber(18))
                {
                    GameObject show2 = Instantiate(damageShow, transform.position, transform.rotation);
                    show2.transform.parent = spawnables;
                    show2.transform.Rotate(0f, 0f, 90f);
                    show2.GetComponent<TextMeshPro>().text = "CRITICAL STRIKE X"+ stat.returnNumber(19).ToString();
                    show2.GetComponent<Rigidbody>().AddForce(transform.right * -220);
                    show2.transform.position -= new Vector3(0, 0, 1);

                   block.health -= returnDamage(true);

                    // Ordinary blocks show broken2 at or below half health and broken1 at or below
                    // a quarter. For maxhealth 80 that means broken2 at 30 and broken1 at 15.
                    if (block.name != "core" && block.name != "enemy")
                    {
                        if (block.health <= block.maxhealth / 2)
                        {
                            if (block.health <= block.maxhealth/4)
                            {
                                block.GetComponent<SpriteRenderer>().sprite = man.broken1;
                            }
                            else
                            {
                                block.GetComponent<SpriteRenderer>().sprite = man.broken2;
                            }
                        }

                    }

                    // A breaking critical pushes back by returnNumber(1) unless returnNumber(60)
                    // is at least 1 and switche is on. It may chain an explosion when
                    // returnNumber(15) is at least 1, and it pays out through DestroyBlock.
                    if (block.health <= 0f)
                    {
                        if (stat.returnNumber(60) >= 1)
                        {
                            if (switche == false)
                            {
                                GetComponent<Rigidbody>().AddForce(transform.right * -stat.returnNumber(1));
                            }
                        } else { GetComponent<Rigidbody>().AddForce(transform.right * -stat.returnNumber(1)); } 
                        if (stat.returnNumber(15) >= 1)
                        {
                            drillexplodes(returnDamage(true)/10, hit.transform, stat.returnNumber(16) * 2);
                        }
                        DestroyBlock(block,hit.transform);
                    }
                    else
                    {
                        GetComponent<Rigidbody>().AddForce(transform.right * -stat.returnNumber(1));
                    }

                    
                } else
                {
                    // On a failed critical roll the returnNumber(15) explosion still fires, even
                    // if the block survives.
                    if (stat.returnNumber(15) >= 1)
                    {
                        drillexplodes(returnDamage(false)/10, hit.transform, stat.returnNumber(16));
                    }
                }
            }

            if (block.name != "core" && block.name != "enemy")
            {
                if (block.health <= block.maxhealth / 2)
                {
                    if (block.health <= block.maxhealth / 4)
                    {
                        block.GetComponent<SpriteRenderer>().sprite = man.broken1;
                    }
                    else
                    {
                        block.GetComponent<SpriteRenderer>().sprite = man.broken2;
                    }
                }
            }

            // Breaking with returnNumber(15) adds an explosion and a 0.45 camera shake instead of
            // 0.3, both scaled by settymetty.camshake. Push back follows the same switche rule as
            // the critical branch.
            if (block.health <= 0f)
            {
                if (stat.returnNumber(15) >= 1)
                  {
                    drillexplodes(returnDamage(false)/10, hit.transform, stat.returnNumber(16));
                        cam.gameObject.AddComponent<Shaking>();
                        Shaking shakeme2 = cam.GetComponent<Shaking>();
                        cam.GetComponent<CamMove>().delay = 0.2f;
                        shakeme2.originalpos = cam.position;
                        shakeme2.ze = cam.transform.position.z;
                        shakeme2.destroyDelay = 0.1f;
                        shakeme2.maxdelay = 0.02f;
                        shakeme2.strength = 0.45f * settymetty.camshake;
                        shakeme2.smoothTime = 0.03f;
                    if (stat.returnNumber(60) >= 1)
                    {
                        if (switche == false)
                        {
                            GetComponent<Rigidbody>().AddForce(transform.right * -stat.returnNumber(1));
                        }
                    }
                    else { GetComponent<Rigidbody>().AddForce(transform.right * -stat.returnNumber(1)); } 
                    } else
                    {
                        cam.gameObject.AddComponent<Shaking>();
                    Shaking shakeme2 = cam.GetComponent<Shaking>();
                        cam.GetComponent<CamMove>().delay = 0.2f;
                        shakeme2.originalpos = cam.position;
                        shakeme2.ze = cam.transform.position.z;
                        shakeme2.destroyDelay = 0.1f;
                        shakeme2.maxdelay = 0.02f;
                        shakeme2.strength = 0.3f * settymetty.camshake;
                        shakeme2.smoothTime = 0.03f;

                    if (stat.returnNumber(60) >= 1)
                    {
                        if (switche == false)
                        {
                            GetComponent<Rigidbody>().AddForce(transform.right * -stat.returnNumber(1));
                        }
                    }
                    else { GetComponent<Rigidbody>().AddForce(transform.right * -stat.returnNumber(1)); }
                }
               
                DestroyBlock(block, hit.transform);
            }
            else
            {
                // A surviving block plays a random hit sound and always pushes the drill back,
                // whatever switche is.
                breake[Random.Range(0, breake.Length)].Play();
                GetComponent<Rigidbody>().AddForce(transform.right * -stat.returnNumber(1));
            }
            // HitBlock runs after every contact, even one that broke the block. Unity's Destroy
            // takes effect after the current frame, so the block can still be read here.
            HitBlock(block, hit.transform,returnDamage(false));
        }
    }
    /// <summary>
    /// Spawns an explosion at the target and calls relly only after every field is set. Damage is
    /// divided by 10 here, so CheckHit's calls that already pass a tenth deliver a hundredth:
    /// returnDamage 500 becomes 5.
    /// </summary>
    private void drillexplodes(float damage, Transform hit, float size)
    {
        GameObject explode = Instantiate(splosion, hit.transform.position, hit.transform.rotation);
        explode.transform.parent = spawnables;

        explode.GetComponent<explosion>().size = size;
        explode.GetComponent<explosion>().damage = damage / 10;
        explode.GetComponent<explosion>().actuallyhit = true;
        explode.GetComponent<explosion>().shake = true;
        explode.GetComponent<explosion>().mile = mile;
        explode.GetComponent<explosion>().drl = this;
        explode.GetComponent<explosion>().farm = farm;
        explode.GetComponent<explosion>().settymetty = settymetty;
        explode.GetComponent<explosion>().relly();
    }
    /// <summary>
    /// Adds a hit's side effects to the damage: siphon income, poison, a critical roll that can
    /// only refresh the sprite or break the block early, and the final break check.
    /// </summary>
    public void HitBlock(blockdata block, Transform hit, float damage)
    {
        ResourceManager rs  = GameObject.FindGameObjectWithTag("resourceman").GetComponent<ResourceManager>();
        block.health -= damage;

        if (stat.returnNumber(26) > 0)
        {
            // Siphon drops resources on every hit, not only when a block breaks. As with the drop
            // on a break, electricity adds on top of 1.
            rs.AddValue(block.type, (block.amount*stat.returnNumber(6)*(elecdrop + 1)) * stat.returnNumber(26),true,true);
        }
        // amount 2, returnNumber(6) = 3, elecdrop 0.5 and returnNumber(26) = 0.1 add 2 * 3 * 1.5 *
        // 0.1 = 0.9 of the block's resource per hit.
        if (stat.returnNumber(28)>0)
        {
            PoisonThing poison;
            if (hit.transform.TryGetComponent<PoisonThing>(out poison))
            {
                // An already poisoned block gains damage times returnNumber(28) in dps. A fresh
                // one starts at returnNumber(28) plus returnDamage(false) times returnNumber(28),
                // and it is tinted only then.
                poison.dps = poison.dps + damage * stat.returnNumber(28);
            }
            else
            {
                hit.transform.gameObject.AddComponent<PoisonThing>();
                hit.transform.gameObject.GetComponent<PoisonThing>().dps += stat.returnNumber(28) + returnDamage(false) * stat.returnNumber(28);
                if (block.name != "core" && block.name != "enemy")
                {
                    // Green rises by 20 and stops at 255.
                    byte green = (byte)Mathf.Clamp((hit.transform.gameObject.GetComponent<SpriteRenderer>().color.g * 255) + 20, 0, 255);
                    byte red = (byte)(hit.transform.gameObject.GetComponent<SpriteRenderer>().color.r * 255);
                    byte blue = (byte)(hit.transform.gameObject.GetComponent<SpriteRenderer>().color.b * 255);
                    hit.transform.gameObject.GetComponent<SpriteRenderer>().color = new Color32(red, green, blue, 255);
                }
            }
        }

        if (stat.returnNumber(18) >= 1)
        {
            if (Random.Range(1, 101) <= stat.returnNumber(18))
            {
                if (block.name != "core" && block.name != "enemy")
                {
                    if (block.health <= block.maxhealth / 2)
                    {
                        if (block.health <= block.maxhealth / 4)
                        {
                            block.GetComponent<SpriteRenderer>().sprite = man.broken1;
                        }
                        else
                        {
                            block.GetComponent<SpriteRenderer>().sprite = man.broken2;
                        }
                    }

                }

                if (block.health <= 0f)
                {
                    DestroyBlock(block,hit);
                }
            }
        }

        if (block.health <= 0f)
        {
            DestroyBlock(block,hit);
        }
    }
    /// <summary>
    /// In this file it is called from CheckHit, HitBlock, the lightning and the laser. It pays
    /// coins, resources, fuel and electricity plus chance extras, then disables and destroys the
    /// block.
    /// </summary>
    public void DestroyBlock(blockdata block, Transform hit)
    {
        // Core blocks are never destroyed or rewarded through this path. Enemy blocks give bonus
        // resource 22, scaled by prestige to the power 2.6. A block already handed to Destroy is
        // disabled, so it is not paid again before it is gone.
        if (block.name != "core" && block.enabled)
        {
            if (stat.returnNumber(54) >= 1)
            {
                mile.blocksbroken += 1;
            }
            destroye[Random.Range(0, destroye.Length)].Play();
            ResourceManager resmanager = GameObject.FindGameObjectWithTag("resourceman").GetComponent<ResourceManager>();
            if (block.name == "enemy")
            {
                resmanager.AddValue(22, Mathf.Pow(Gen.prestige, 2.6f), true, true);
            }
            // price 4, amount 2, returnNumber(10) = 1.5, returnNumber(6) = 2, elecdrop 0.5 and
            // coresiphon 1 give 4 * 2 * 1.5 * 2 * 1.5 = 36 coins.
            resmanager.coins += resmanager.returnPrice(block.type) * block.amount * stat.returnNumber(10) * stat.returnNumber(6) * (elecdrop + 1) * coresiphon;

            if (stat.returnNumber(38)>0)
            {
                farm.CheckChance(block.type, block.transform);
            }

            // This chance uses a float roll from 0 to 101 and grants resource 17 equal to
            // returnNumber(30) times actualprestige cubed: 30 = 5 at prestige 2 gives 40.
            if (stat.returnNumber(29)>0)
            {
                if (Random.Range(0f,101f)<=stat.returnNumber(29))
                {
                    block.health -= returnDamage(true);
                    resmanager.AddValue(17, stat.returnNumber(30) * Mathf.Pow(man.actualprestige, 3), true, true);
                }
            }
            // The fuel refund is maxhealth times returnNumber(9), so 100 * 0.05 = 5. The cap clamp
            // in FixedUpdate trims any excess.
            fuelcurrent += block.maxhealth * stat.returnNumber(9) * 1;
            resmanager.AddValue(block.type, block.amount*stat.returnNumber(6)*(elecdrop + 1),true,true);
            // Particles take the block's current sprite color, so poisoned or lasered blocks burst
            // in their tint.
            if (settymetty.particals == 1)
            {
                GameObject partSpawn = Instantiate(brokenpart, hit.transform.position, brokenpart.transform.rotation);
                partSpawn.transform.parent = spawnables;
                ParticleSystem.MainModule psMain = partSpawn.GetComponent<ParticleSystem>().main;
                psMain.startColor = new ParticleSystem.MinMaxGradient(hit.transform.GetComponent<SpriteRenderer>().color);
                Destroy(partSpawn, 2.5f);
            }
            // A block with 500 max health adds 5 electricity; Update clamps the total to the bar's
            // maximum.
            if (stat.returnNumber(22)>0)
            {
                electricitycurrent += block.maxhealth / 100;
            }

            // The bonus pays resources times returnNumber(21), plus coins at 1 percent of the base
            // formula times returnNumber(21). coresiphon is not applied to this bonus.
            if (stat.returnNumber(20)>=1)
            {
                if (Random.Range(1, 101) <= stat.returnNumber(20))
                {
                    resmanager.coins += resmanager.returnPrice(block.type) * block.amount * 0.01f * stat.returnNumber(10) * stat.returnNumber(6) * stat.returnNumber(21) * 1f * 1f * (elecdrop + 1);
                    resmanager.AddValue(block.type, block.amount*stat.returnNumber(6) * stat.returnNumber(21) * 1f * 1f * (elecdrop + 1),true,true);
                }
            }

            if (stat.returnNumber(51)>0)
            {
                if (Random.Range(0f,100f)<=stat.returnNumber(51))
                {
                    GameObject spawnedMicrodrill = Instantiate(microdrill, hit.position, hit.rotation);
                    spawnedMicrodrill.transform.parent = spawnables;
                    SmallGuy smallGuy = spawnedMicrodrill.GetComponent<SmallGuy>();
                    smallGuy.stat = stat;
                    smallGuy.drl = this;
                    smallGuy.mile = mile;
                    smallGuy.farm = farm;
                    smallGuy.core = GameObject.FindGameObjectWithTag("generator").transform;
                    smallGuy.enabled = true;
                }
            }
            
            block.enabled = false;
            Destroy(block.gameObject);
        }
    }
    /// <summary>
    /// Sums returnNumber(0), returnNumber(5), elecdam + 1 and coredam, then multiplies by damageC
    /// and the depth factor; a critical adds returnNumber(5) again before the depth factor. With 0
    /// = 10, 5 = 4, elecdam 0, coredam 1 and damageC 1.5 this gives 24, or 28 as a critical. A
    /// depth factor of 2 makes these 48 and 56.
    /// </summary>
    public float returnDamage(bool critical)
    {
        float depthfactor = 1;
        float damage = (stat.returnNumber(0) + stat.returnNumber(5) + (elecdam + 1) + coredam)* damageC;
        if(stat.returnNumber(61)>0)
        {
            depthfactor = stat.returnNumber(63) * ((maxdistance) / 100) + 1;
        }
        if(critical)
        {
            return depthfactor * (damage + stat.returnNumber(5));
        }
        else
        {
            return depthfactor*damage;
        }
    }

    /// <summary>
    /// Physics-step work, where Time.deltaTime is the fixed step. CheckHit runs after the timers
    /// and the frost update and before the fuel clamp, so contact gains and losses are clamped in
    /// the same step. The death check follows the drains.
    /// </summary>
    private void FixedUpdate()
    {
        if(dier)
        {
            // The timer resets to zero and drops any leftover, so returnNumber(78) = 3 at a 0.02
            // step adds a grenade every 150 steps.
            if (stat.returnNumber(79)>0)
            {
                grenaderegdel += Time.deltaTime;
                if (grenaderegdel >= stat.returnNumber(78))
                {
                    explosioncurrent += 1;
                    grenaderegdel = 0;
                } 
            }

            // Caustic gas spawns every returnNumber(70) seconds, and DOIT is called only after its
            // fields are set.
            if (stat.returnNumber(69)>0)
            {
                causticdel += Time.deltaTime;
                if (causticdel >= stat.returnNumber(70))
                {
                    causticgas causticG = Instantiate(causticgas, transform.position, transform.rotation).GetComponent<causticgas>();
                    causticG.transform.parent = spawnables;
                    causticG.stat = stat;
                    causticG.drl = this;
                    causticG.farm = farm;
                    causticG.mile = mile;
                    causticG.DOIT();
                    causticdel = 0;
                }
            }

            float depthfactor = 1;
            if (stat.returnNumber(61)>0)
            {
                depthfactor = stat.returnNumber(62) * ((maxdistance) / 100) + 1;
            }
            // Once the limit passes below zero, fuel is set to 0 each step, and the death check
            // further down ends the run in that same step.
            if (timelimitB)
            {
                if (timelimitC >= 0)
                {
                    timelimitC -= Time.deltaTime;
                    timelimitT.text = Mathf.Round(timelimitC).ToString();
                } else
                {
                    fuelcurrent = 0;
                }
            } else
            {
                timelimitT.text = "";
            }
            if (man.radiation)
            {
                radeath += Time.deltaTime;
                if (radeath >= 2){
                    // Each 2 seconds of radiation take a fifth of current fuel, reduced by
                    // returnNumber(74) percent: 100 fuel with 74 = 25 loses 15.
                    fuelcurrent -= fuelcurrent / 5 / 100 * (100 - stat.returnNumber(74));
                    Shaking shakem = 
                        cam.gameObject.AddComponent<Shaking>();
                    shakem.originalpos = cam.position;
                    shakem.destroyDelay = 0.2f;
                    shakem.maxdelay = 0.02f;
                    shakem.strength = 0.8f * settymetty.camshake;
                    shakem.smoothTime = 0.03f;
                    shakem.ze = cam.transform.position.z;
                    radeath = 0;
                }
            }
            // Frost is read live here, while the drain scaling uses the flag copied in plubo.
            // Overlay alpha follows frostmeter, capped at 70 of 255, so it rises by one unit per
            // second.
            if(GameObject.FindGameObjectWithTag("generator").GetComponent<Generation>().frost)
            {
                frostmeter += Time.deltaTime;
                FrostG.value = frostmeter;
                frostdo.color = new Color32(54, 191, 255, (byte)Mathf.Clamp(frostmeter,0f,70f));
                FrostG.gameObject.SetActive(true); 
                snow.SetActive(true);
            } else
            {
                frostdo.color = new Color32(54, 191, 255, 0);
                frostmeter = 0;
                FrostG.gameObject.SetActive(false);
                snow.SetActive(false);
            }
            CheckHit();
            // Fuel is clamped between -1 and the same cap that fuelS.maxValue is given two lines
            // below, so the fuel boost, electricity, fuel division, depth and core boosts all raise
            // or lower the ceiling together. Example: returnNumber(3)=100, fuelC=1, elecfuel=0.5,
            // fueldivision=2, depthfactor=1.2, corefuel=1 gives a cap of 100*1.5/2*1.2 = 90. The
            // floor of -1 keeps the value at or below zero, so the death check further down still
            // fires.
            fuelcurrent = Mathf.Clamp(fuelcurrent,-1f,stat.returnNumber(3)*fuelC*(elecfuel+1)/fueldivision*depthfactor*corefuel);
            // The text reads fuelS.maxValue before the next line updates it, so it shows the
            // previous step's cap.
            fuelT.text = "fuel: " + res.numberconverter(fuelcurrent) + "/" + res.numberconverter(fuelS.maxValue);
            fuelS.maxValue = stat.returnNumber(3)*fuelC*(elecfuel + 1) / fueldivision * depthfactor * corefuel;
            // The slider ends the step at currefluel, which closes 12 * deltaTime of the gap each
            // step, or 24 percent at a 0.02 step.
            fuelS.value = fuelcurrent * fuelC;

            float difference = fuelcurrent - currefluel;
            difference *= Time.deltaTime * 12;
            currefluel += difference;
            fuelS.value = currefluel;

            // Passive drain is deltaTime * fuelpersecond / 2 * actualprestige^1.2 * fueltakeC,
            // reduced by returnNumber(74) percent. fuelpersecond 10, prestige 1 and fueltakeC 1
            // drain 5 fuel per second, doubled under frost at frostmeter 20.
            if (proteccurrent<=0)
            {
                if (frost)
                {
                    fuelcurrent -= (Time.deltaTime * (man.fuelpersecond / 2) * Mathf.Pow(man.actualprestige, 1.2f) * fueltakeC) * frostmeter / 10 /100 * (100 - stat.returnNumber(74));
                } else
                {
                    fuelcurrent -= (Time.deltaTime * (man.fuelpersecond / 2) * Mathf.Pow(man.actualprestige, 1.2f) * fueltakeC)/100*(100 - stat.returnNumber(74));
                }
            }
            // Protection drains every step at the full fuelpersecond times actualprestige cubed,
            // eight times as fast at prestige 2, with no lower bound.
            proteccurrent -= (Time.deltaTime * (man.fuelpersecond) * Mathf.Pow(man.actualprestige, 3f) * fueltakeC);
            ProtectionS.value = proteccurrent;
            // At zero fuel the totals go to coll2, the movement and the sprite are removed, and
            // this component is destroyed. The rest of this step still runs, and both loops stop
            // from the next frame.
            if (fuelcurrent <= 0)
            {
                coll2.allcollected = collecte;
                coll2.SpawnAll();
                Destroy(transform.GetComponent<Movement>());
                Destroy(drillsprite.gameObject);
                diepart.SetActive(true);
                Destroy(this);
                deathScreen.SetActive(true);
            }

            // A strike fires every 1 / returnNumber(32) seconds, or 0.25 for 32 = 4. It goes in a
            // random direction, reaches returnNumber(33) * 5 units and deals a fifth of normal
            // damage.
            if (stat.returnNumber(31)>0)
            {
                lightningCircle.SetActive(true);
                lightningspeed += Time.deltaTime;
                lightningCircle.transform.localScale = new Vector3(stat.returnNumber(33), stat.returnNumber(33),1);
                if (lightningspeed >= 1/stat.returnNumber(32))
                {
                    Destroy(transform.GetComponent<LineRenderer>());
                    lightningCircle.transform.Rotate(0f, 0f, Random.Range(0f,360f));
                    RaycastHit strikeHit;
                    if (Physics.Raycast(transform.position, lightningCircle.transform.right, out strikeHit, stat.returnNumber(33)*5, lay))
                    {
                        blockdata struck = strikeHit.transform.GetComponent<blockdata>();
                        struck.health -= returnDamage(false)/5;
                        Shaking shakeme = strikeHit.transform.gameObject.AddComponent<Shaking>();
                        shakeme.originalpos = strikeHit.transform.position;
                        shakeme.destroyDelay = 0.4f;
                        shakeme.maxdelay = 0.02f;
                        shakeme.strength = 0.15f;
                        shakeme.smoothTime = 0.03f;

                        if (struck.name != "core" && struck.name != "enemy")
                        {
                            if (struck.health <= struck.maxhealth / 2)
                            {
                                if (struck.health <= struck.maxhealth / 4)
                                {
                                    struck.GetComponent<SpriteRenderer>().sprite = man.broken1;
                                }
                                else
                                {
                                    struck.GetComponent<SpriteRenderer>().sprite = man.broken2;
                                }
                            }
                        }
                        // This explosion divides damage by 10 once, not twice as drillexplodes
                        // does, before DestroyBlock pays out.
                        if (struck.health <= 0)
                        {
                            if (stat.returnNumber(40)>0)
                            {
                                GameObject explode = Instantiate(splosion, strikeHit.transform.position, strikeHit.transform.rotation);
                                explosion explosion = explode.GetComponent<explosion>();
                                explosion.size = stat.returnNumber(40);
                                explosion.damage = returnDamage(false) / 10;
                                explosion.actuallyhit = true;
                                explosion.shake = true;
                                explosion.mile = mile;
                                explosion.drl = this;
                                explosion.farm = farm;
                                explosion.transform.parent = spawnables;
                            }
                            DestroyBlock(struck, struck.transform);
                        }
                        // Each strike is drawn as a line tapering from 0.1 to 0 width between the
                        // drill and the hit point, and it is removed after 0.2 seconds.
                        if (transform.TryGetComponent<LineRenderer>(out LineRenderer lineRenderer))
                        {
                            transform.GetComponent<LineRenderer>().SetPosition(0, transform.position);
                            transform.GetComponent<LineRenderer>().SetPosition(1, strikeHit.point);
                            transform.GetComponent<LineRenderer>().material = littyinthecitymyguy;
                            transform.GetComponent<LineRenderer>().startWidth = 0.1f;
                            transform.GetComponent<LineRenderer>().endWidth = 0f;
                            Destroy(transform.GetComponent<LineRenderer>(), 0.2f);
                        } else
                        {
                            transform.gameObject.AddComponent<LineRenderer>();
                            transform.GetComponent<LineRenderer>().SetPosition(0, transform.position);
                            transform.GetComponent<LineRenderer>().SetPosition(1, strikeHit.point);
                            transform.GetComponent<LineRenderer>().startWidth = 0.1f;
                            transform.GetComponent<LineRenderer>().material = littyinthecitymyguy;
                            transform.GetComponent<LineRenderer>().endWidth = 0f;
                            Destroy(transform.GetComponent<LineRenderer>(), 0.2f);
                        }
                    }
                    lightningspeed = 0;
                }
            }

            // The laser draws on the drill's first child, which must exist. While protection is
            // below zero, each step costs 0.5 percent of current fuel, so 200 fuel loses 1.
            if (Input.GetKey((KeyCode)settymetty.keybinds[6]))
            {
                if (stat.returnNumber(39) !=0)
                {
                    if (proteccurrent<0)
                    {
                        fuelcurrent -= (fuelcurrent / 200);
                    }
                    RaycastHit laserHit;
                    if (Physics.Raycast(transform.position, transform.right, out laserHit, float.PositiveInfinity, lay))
                    {
                        if (transform.GetChild(0).TryGetComponent<LineRenderer>(out LineRenderer lineRenderer))
                        {
                            transform.GetChild(0).GetComponent<LineRenderer>().SetPosition(0, transform.GetChild(0).position);
                            transform.GetChild(0).GetComponent<LineRenderer>().SetPosition(1, laserHit.point);
                            transform.GetChild(0).GetComponent<LineRenderer>().material = littyinthecitymyguy2;
                            transform.GetChild(0).GetComponent<LineRenderer>().startWidth = 0.1f;
                            transform.GetChild(0).GetComponent<LineRenderer>().endWidth = 0.1f;
                        }
                        else
                        {
                            transform.GetChild(0).gameObject.AddComponent<LineRenderer>();
                            transform.GetChild(0).GetComponent<LineRenderer>().SetPosition(0, transform.GetChild(0).position);
                            transform.GetChild(0).GetComponent<LineRenderer>().SetPosition(1, laserHit.point);
                            transform.GetChild(0).GetComponent<LineRenderer>().startWidth = 0.1f;
                            transform.GetChild(0).GetComponent<LineRenderer>().material = littyinthecitymyguy2;
                            transform.GetChild(0).GetComponent<LineRenderer>().endWidth = 0.1f;
                        }
                        // The raycast has no length limit; the block hit loses a hundredth of
                        // normal damage each step.
                        laserHit.transform.GetComponent<blockdata>().health -= returnDamage(false) / 100;
                        // The Color32 values convert to 10/255, so each step moves red up and
                        // green and blue down by that much.
                        laserHit.transform.GetComponent<SpriteRenderer>().color += new Color32(10, 0, 0, 0);
                        laserHit.transform.GetComponent<SpriteRenderer>().color -= new Color32(0, 10, 10, 0);
                        if (laserHit.transform.GetComponent<blockdata>().health <=0)
                        {
                            DestroyBlock(laserHit.transform.GetComponent<blockdata>(), laserHit.transform);
                        }
                    }
                    else
                    {
                        // The laser line is removed when nothing is in line, and below when the
                        // key is released.
                        Destroy(transform.GetChild(0).GetComponent<LineRenderer>());
                    }
                }
            }
            else
            {
                Destroy(transform.GetChild(0).GetComponent<LineRenderer>());
            }

            // The timer runs even without the upgrade and resets only when missiles fire. Each
            // volley turns missiles by up to 5 degrees either way; each missile deals a sixth of
            // normal damage and lasts 5 seconds.
            misslespeed += Time.deltaTime;
            if (misslespeed >= 0.5f && stat.returnNumber(35)>0)
            {
                for (int i = 0; i < stat.returnNumber(35); i++)
                {
                    GameObject miss = Instantiate(misslese, transform.position, transform.rotation);
                    miss.transform.parent = spawnables;
                    miss.transform.GetComponent<missles>().spawnables = spawnables;
                    miss.transform.Rotate(0f, 0f, Random.Range(-5f,5f));
                    miss.transform.GetComponent<missles>().damage = returnDamage(false)/6;
                    miss.transform.GetComponent<missles>().size = stat.returnNumber(36);
                    miss.transform.GetComponent<missles>().drl = this;
                    miss.transform.GetComponent<missles>().mile = mile;
                    miss.transform.GetComponent<missles>().farm = farm;
                    Destroy(miss, 5);
                }
                misslespeed = 0;
            }

            currentbeaconsT.text = currentbeacons.ToString();

            // Running out of hits sets fuel to 0 after this step's death check, so the run ends on
            // the next physics step.
            if (hitcountB)
            {
                if (hitcountC <= 0)
                {
                    fuelcurrent = 0;
                }
                hitcountT.text = "hits left " + hitcountC;
            } else
            {
                hitcountT.text = "";
            }
        }
    }
}
