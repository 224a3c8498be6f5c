/*
 * Draws a decorative planet for the menu. On Awake it copies the chosen planet's shape, colors and
 * sprites from the planetgen object, sets the camera background and picks a noise seed.
 * FixedUpdate then lays one ring at a time from the outside inward. Blocks get only color, sprite
 * and rotation; there is no health, no drops, no caves and no parent.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuGen : MonoBehaviour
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
    public int[] changes;
    public Color32[] colore;
    public string[] resources;
    public Sprite[] blocksprites;

    public float[] healthmultiplier;
    public float fuelpersecond;
    public float prestige;

    public AudioSource music;
    public Color32 atmosphere;
    public int er;
    private float delay;


    private void Awake()
    {
        #region stating planet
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
            prestige = plat.prestige;
            // Only the reference is stored; nothing here plays it.
            music = plat.theme;
            ID = plat.ID;
            Camera.main.backgroundColor = atmosphere;
        }
        #endregion

        // Starting at size makes the first ring the surface.
        er = size;

        seed = UnityEngine.Random.Range(-100000, 100000);
        centerPos = transform.position;
    }

    private void FixedUpdate()
    {
        delay += Time.deltaTime;
        #region Spawnify of planetary blocks
        // With a 0.02 s physics step, delay passes 0.05 on every third step (0.02, 0.04, 0.06), so
        // rings appear more slowly than in the game.
        if (delay >= 0.05f)
        {
            if (er > 2 - deepness)
            {
                int color = 0;
                // The same rule as the game: color is the last index whose threshold is above er.
                for (int i = 0; i < changes.Length; i++)
                {
                    if (er < changes[i])
                    {
                        color = i;
                    }

                }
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

    void InstantiateCircle(float radius, float pieceCount, int color, bool surface)
    {
        float angle = 360f / pieceCount;
        int number = 0;
        bool nowGrowing = false;
        for (int i = 0; i < pieceCount; i++)
        {
            Quaternion rot = Quaternion.AngleAxis(i * angle, Vector3.forward);
            Vector3 dir = rot * Vector3.right;
            float distToCen = radius;

            // This position ignores noise and is replaced below once the noise offset is added.
            Vector3 pos = centerPos + dir * radius;
            


            // number rises and falls symmetrically, so the ring closes smoothly and every ring has
            // the same offset at the same angle.
            float noise = Mathf.PerlinNoise(number / scale + seed, seed);
            noise *= strength;
            distToCen += noise;
            pos = centerPos + dir * distToCen;

            // Not parented, so these blocks stay at the scene root.
            GameObject g = Instantiate(block,pos,rot);
            g.GetComponent<SpriteRenderer>().color = colore[color];
            if (surface)
            {
                g.GetComponent<SpriteRenderer>().sprite = blocksprites[0];
                g.transform.Rotate(0,0,-90);
            }
            else
            {
                g.transform.Rotate(0, 0, UnityEngine.Random.Range(-2,2)*90);
                g.GetComponent<SpriteRenderer>().sprite = blocksprites[1];
            }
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
