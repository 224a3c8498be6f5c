/*
 * Scales a core sprite to its remaining health and handles what happens once that health drops
 * below -1. In normal play, FixedUpdate finds the Drill once and shrinks the object to its health
 * fraction. On death it records the current prestige into PlayerPrefs for each selected challenge
 * slot. It then opens the drill's prestige screen at slow time if prestige has reached realpres,
 * and destroys itself. When the Generation object reports blackhole, the scale is left alone and
 * the object collapses instead: it disables its collider and the "turnoff" objects, then grows
 * each tick until the credits are shown.
 */
using UnityEngine;

public class coresizee : MonoBehaviour
{
    public blockdata blocke;
    public Drill drl;
    public SpriteRenderer spr;
    /// <summary>
    /// collapsing and collapseTime are only set inside FixedUpdate. toab must start above zero, or
    /// the multiplication keeps it at zero and the collapse never grows.
    /// </summary>
    public Sprite set; private bool collapsing; private float collapseTime; public float toab; public AudioSource pressy;
    private void Start() {
        
    }
    void FixedUpdate()
    {
        // While collapsing is set, toab grows 0.1% per tick, so the growth speeds up. After
        // collapseTime reaches 5 seconds the credits child is shown and the main object is hidden.
        if (collapsing) { collapseTime += Time.deltaTime; toab *= 1.001f; transform.localScale += new Vector3(toab/3f, toab/3f, toab/3f); GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 255); if (collapseTime >= 5) { Debug.Log("AAA"); GameObject.FindGameObjectWithTag("creddies").transform.GetChild(0).gameObject.SetActive(true); GameObject.FindGameObjectWithTag("maine").SetActive(false); } }
        // The sprite is reassigned every tick, so set overrides any sprite change made elsewhere.
        spr.sprite = set;
        if (drl == null) { drl = FindObjectOfType<Drill>(); } else
        {
            // InverseLerp clamps to 0..1, so a health of 50 against a maxhealth of 200 gives a
            // scale of 0.25, and any negative health gives 0.
            float healthFraction = Mathf.InverseLerp(0, blocke.maxhealth, blocke.health);
            if (!FindObjectOfType<Generation>().blackhole) { transform.localScale = new Vector3(healthFraction, healthFraction, 1); }
            if (blocke.health < -1) { 
                if (!FindObjectOfType<Generation>().blackhole) { Debug.Log("TEST");
                    for (int i = 0; i < drl.IDC.Length; i++)
                    {
                        if (drl.selected[i])
                        {
                            // The key joins the IDC entry, the slot index i and the generator ID.
                            // The stored value only rises, because it is overwritten only when the
                            // saved float is at or below the current prestige.
                            if (PlayerPrefs.HasKey("Challenge" + drl.IDC[i] + i.ToString() + GameObject.FindGameObjectWithTag("generator").GetComponent<Generation>().ID))
                            {
                                if (PlayerPrefs.GetFloat("Challenge" + drl.IDC[i] + i.ToString() + GameObject.FindGameObjectWithTag("generator").GetComponent<Generation>().ID) <= GameObject.FindGameObjectWithTag("generator").GetComponent<Generation>().prestige)
                                {
                                    PlayerPrefs.SetFloat("Challenge" + drl.IDC[i] + i.ToString() + GameObject.FindGameObjectWithTag("generator").GetComponent<Generation>().ID, GameObject.FindGameObjectWithTag("generator").GetComponent<Generation>().prestige);
                                }
                            }
                            else
                            {
                                PlayerPrefs.SetFloat("Challenge" + drl.IDC[i] + i.ToString() + GameObject.FindGameObjectWithTag("generator").GetComponent<Generation>().ID, GameObject.FindGameObjectWithTag("generator").GetComponent<Generation>().prestige);
                            }
                        }
                    }
                    if (GameObject.FindGameObjectWithTag("generator").GetComponent<Generation>().prestige >= GameObject.FindGameObjectWithTag("generator").GetComponent<Generation>().realpres)
                    {
                        drl.presScreen.SetActive(true);
                        Time.timeScale = 0.2f;
                        Destroy(gameObject);
                    } else { Destroy(gameObject); }
                } else
                {
                    // On the black-hole path pressy plays only on the first tick, because collapsing
                    // is set right after.
                    GetComponent<SphereCollider>().enabled = false; foreach (GameObject obj in GameObject.FindGameObjectsWithTag("turnoff")) { obj.SetActive(false); }
                    if (!collapsing) { pressy.Play(); }
                    collapsing = true;
                }
            }
        }
    }
}
