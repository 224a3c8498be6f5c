/*
 * Holds the settings of the planet chosen on the map, which PlanetInfo fills in, and handles scene
 * changes. Update keeps the circle marker on planetP at one fifth of its scale. ChangeScene starts
 * a loading animation and shows a tip, and FixedUpdate loads the scene after 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;

public class PlanetGeneratorManager : MonoBehaviour
{
    public int size;
    public float strength;
    public float scale;
    public int seed;
    public int amount;
    public int deepness;
    public float oremultiplier;
    public float fuelpersecond;
    public bool bought;
    public float cost;
    public float prestige;
    public float actualprestige;
    public string ID;
    public int[] changes;
    public Color32[] colore;
    public string[] resources;
    public int[] resourcesreal;
    public Sprite[] blocksprites;
    public Sprite broken1;
    public Sprite broken2;
    public float[] healthmultiplier;
    public bool frost;
    public bool enemiesB;
    public bool radiation;
    public bool meteors;
    public bool shinyblock;
    public bool movewave;
    public GameObject[] enemies;
    public string[] IDC;
    public float[] multiplier;
    public bool[] selected;
    public string[] boostID;
    public float[] boostmultiplier;
    public float[] completed;
    public Transform planetP;
    public Transform planetPwithoutthing;
    public Transform circle;
    public Color32 atmosphere;
    Stats stat;
    public AudioSource theme;
    long tier;
    public ResourceManager res;
    public bool chang;
    public string changsrene;
    public float del;
    public GameObject load;
    public Animator anim;
    public string[] tips;
    public TextMeshProUGUI tipsT;
    public bool caveon;
    public float cavescale;
    public float cavefreg;
    public float spinny;
    public bool blackhole;
    void Awake()
    {
        // Needs an object tagged "stats" that carries a Stats component; Awake also reads planetP,
        // so that field must already be assigned.
        stat = GameObject.FindGameObjectWithTag("stats").GetComponent<Stats>();
        res = FindObjectOfType<ResourceManager>();
        circle.localScale = planetP.localScale / 5;
    }
    private void Update()
    {
        if (planetP != null)
        {
            circle.localScale = planetP.localScale / 5;
        }
        if (planetP != null)
        {
            circle.position = planetP.position;
        }
        else
        {
            // With no planet chosen, the circle is moved to a fixed position instead.
            circle.position = new Vector3(-829922, 281984, 0);
        }
    }
    public void ChangeScene(string scene)
    {
        changsrene = scene;
        anim.Play("bloade", 0);
        // Random.Range with int bounds excludes the upper bound, so any tip can be picked; tips
        // needs at least one entry.
        tipsT.text = tips[Random.Range(0, tips.Length)];
        chang = true;
    }
    void FixedUpdate()
    {
        if (chang)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so del adds up elapsed
            // time; with a 0.02 s step the load happens after about 75 steps.
            del += Time.deltaTime;
            if (del >= 1.5f)
            {
                anim.Play("cray", 0);
                SceneManager.LoadScene(changsrene);
                
                    // These are reset after loading so that a later ChangeScene starts a fresh 1.5
                    // second wait.
                    changsrene = null;
                    chang = false;
                    del = 0;
            }
        }
    }
}
